// Stand-in for the iTween plug-in: each tween is an iTween component on the tweened object, stepped by its Update.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic, easeOutExpo, easeOutBounce }
	public enum LoopType { none, pingPong }

	private enum Kind { MoveTo, MoveBy, ScaleTo, ScaleFrom, RotateTo, ShakeRotation, PunchRotation }

	private Kind kind;
	private Hashtable args;
	private float time, delay, elapsed;
	private bool isLocal, begun;
	private LoopType loopType;
	private EaseType easeType;
	private Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An odd trailing argument is dropped here without notice; iTween's own Hash logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.ScaleFrom, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakeRotation, Hash("amount", amount, "time", time)); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, Kind.PunchRotation, args); }

	/// <summary>A new tween replaces a running one of the same kind on the object.</summary>
	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween running in target.components.OfType<iTween>().Where(t => Group(t.kind) == Group(kind)).ToList()) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.isLocal = args["islocal"] is bool local && local;
		tween.loopType = args["looptype"] is LoopType loop ? loop : LoopType.none;
		tween.easeType = args["easetype"] is EaseType ease ? ease : EaseType.easeOutExpo;
		if (kind == Kind.ScaleFrom) tween.Begin();
	}

	private static string Group(Kind kind) { return kind.ToString().Replace("To", "").Replace("By", "").Replace("From", ""); }

	private static float Number(Hashtable args, string key, float fallback) { return args[key] == null ? fallback : Convert.ToSingle(args[key]); }

	private Vector3 Current
	{
		get
		{
			if (kind == Kind.ScaleTo || kind == Kind.ScaleFrom) return transform.localScale;
			if (kind == Kind.MoveTo || kind == Kind.MoveBy) return isLocal ? transform.localPosition : transform.position;
			return isLocal || kind != Kind.RotateTo ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	private Vector3 Target(Vector3 current, string whole)
	{
		// A Transform argument gives its position for every tween kind here, so a rotation or
		// scale taken from a Transform reads that object's position; iTween uses the Transform's
		// rotation or scale for those.
		Vector3 v = args[whole] is Transform t ? t.position : args[whole] is Vector3 w ? w : current;
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	private void Begin()
	{
		begun = true;
		from = Current;
		switch (kind)
		{
			case Kind.MoveTo: to = Target(from, "position"); break;
			case Kind.MoveBy: to = from + Target(Vector3.zero, "amount"); break;
			case Kind.ScaleTo: to = Target(from, "scale"); break;
			case Kind.ScaleFrom:
				to = from;
				from = Target(from, "scale");
				transform.localScale = from;
				break;
			case Kind.RotateTo:
				Vector3 r = Target(from, "rotation");
				to = from + new Vector3(Mathf.DeltaAngle(from.x, r.x), Mathf.DeltaAngle(from.y, r.y), Mathf.DeltaAngle(from.z, r.z));
				break;
			default: to = Target(Vector3.zero, "amount"); break;
		}
	}

	void Update()
	{
		if (args == null)
		{
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t);
		if (t < 1) return;
		if (loopType == LoopType.pingPong)
		{
			Vector3 swap = from;
			from = to;
			to = swap;
			elapsed = delay;
		}
		else Destroy(this);
		// Sent as SendMessage sends it, but a target without the method is no error.
		if (args["oncomplete"] is string method)
			foreach (MonoBehaviour receiver in (args["oncompletetarget"] as GameObject ?? gameObject).components.OfType<MonoBehaviour>().ToList())
				Player.Send(receiver, method, args["oncompleteparams"]);
	}

	private void Apply(float t)
	{
		float e = Ease(t);
		switch (kind)
		{
			case Kind.MoveTo:
			case Kind.MoveBy:
				if (isLocal) transform.localPosition = Vector3.Lerp(from, to, e);
				else transform.position = Vector3.Lerp(from, to, e);
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom: transform.localScale = Vector3.Lerp(from, to, e); break;
			case Kind.RotateTo:
				if (isLocal) transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, e));
				else transform.rotation = Quaternion.Euler(Vector3.Lerp(from, to, e));
				break;
			case Kind.ShakeRotation:
				transform.localRotation = Quaternion.Euler(from + to * ((1 - t) * (UnityEngine.Random.value * 2 - 1)));
				break;
			case Kind.PunchRotation:
				transform.localRotation = Quaternion.Euler(from + to * ((1 - t) * Mathf.Sin(t * 2 * Mathf.PI)));
				break;
		}
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}
