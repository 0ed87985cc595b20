// Stand-in for the Unity player (host side): the scene, scene loading, the frame loop, messages, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Timer> invokes = new List<Timer>();
		private static readonly List<Timer> destroys = new List<Timer>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static string pendingLevel;
		private static bool loading, inEndOfFrame;
		internal static int frameCount;

		/// <summary>Every Debug line and every stand-in report, in order.</summary>
		public static List<string> Log { get; } = new List<string>();

		private sealed class Timer
		{
			public MonoBehaviour owner;
			public Object target;
			public string method;
			public float at, repeat;
			public int frame;
		}

		/// <summary>What a scene file would hold, built in code when the scene loads.</summary>
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Keeps the object out of the scene, to be copied by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			foreach (GameObject go in Tree(prefab)) go.inScene = false;
			Refresh(prefab);
			foreach (GameObject go in Tree(prefab)) objects.Remove(go);
			return prefab;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (!go.destroyed) go.DestroyNow();
			objects.Clear();
			scenes.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			GUI.Labels.Clear();
			Application.Reset();
			Social.Active = null;
			Random.Reset();
			Log.Clear();
		}

		public static void Run(float seconds)
		{
			// Every frame is 1/60 s long whatever the wall clock does, and the loop stops early
			// once Application.quitting is set.
			for (float t = 0; t < seconds && !Application.quitting; t += 1f / 60) Frame(1f / 60);
		}

		public static void Frame() { Frame(1f / 60); }

		/// <summary>
		/// No FixedUpdate is sent and nothing is simulated. The order is Start, Update, Invoke
		/// timers, coroutines, LateUpdate, OnGUI and end-of-frame coroutines, then due Destroy
		/// calls and a pending level load.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.Advance(deltaTime);
			foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
			{
				if (!b.live) continue;
				b.started = true;
				Send(b, "Start", null);
			}
			Broadcast("Update");
			foreach (Timer t in invokes.Where(t => t.at <= Time.time && t.frame < frameCount).ToList())
			{
				if (t.repeat >= 0) t.at += Math.Max(t.repeat, 1e-4f); else invokes.Remove(t);
				if (t.owner.live || t.owner.gameObject.activeInHierarchy) Send(t.owner, t.method, null);
			}
			foreach (Coroutine c in coroutines.ToList()) if (!(c.waitFor is WaitForEndOfFrame) && Ready(c)) Step(c);
			Broadcast("LateUpdate");
			// Labels are cleared just before a single OnGUI pass each frame, whereas Unity calls
			// OnGUI several times a frame for its layout and input events.
			GUI.Labels.Clear();
			Broadcast("OnGUI");
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToList()) if (c.waitFor is WaitForEndOfFrame && Ready(c)) Step(c);
			inEndOfFrame = false;
			foreach (Timer t in destroys.Where(t => t.at <= Time.time).ToList())
			{
				destroys.Remove(t);
				t.target.DestroyNow();
			}
			if (pendingLevel != null) LoadNow();
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationPause to every behaviour, as a phone does when the app leaves or comes back.</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		internal static void Report(string line) { Log.Add(line); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Unregister(GameObject go) { objects.Remove(go); }

		internal static void LoadLevel(string name) { pendingLevel = name; }

		private static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) go.DestroyNow();
			Report("Loaded level " + name);
			Application.loadedLevelName = name;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Refresh(go);
		}

		private static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject go in Tree(child.gameObject)) yield return go;
		}

		private static IEnumerable<MonoBehaviour> Live()
		{
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
		}

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Live()) if (b.live) Send(b, message, args.Length == 0 ? null : args[0]);
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to the behaviours under root whose state changed.</summary>
		internal static void Refresh(GameObject root)
		{
			if (loading) return;
			foreach (GameObject go in Tree(root).ToList())
			{
				bool active = go.activeInHierarchy;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (active && !b.awoken)
					{
						b.awoken = true;
						Send(b, "Awake", null);
					}
					bool shouldBeLive = active && b.enabledFlag && !b.destroyed && go.activeInHierarchy;
					if (shouldBeLive && !b.live)
					{
						b.live = true;
						Send(b, "OnEnable", null);
					}
					else if (!shouldBeLive && b.live)
					{
						b.live = false;
						Send(b, "OnDisable", null);
					}
					if (!go.activeInHierarchy) Stop(b);
				}
			}
		}

		/// <summary>OnDisable and OnDestroy for a behaviour that is being destroyed.</summary>
		internal static void Retire(MonoBehaviour b)
		{
			if (b.live)
			{
				b.live = false;
				Send(b, "OnDisable", null);
			}
			if (b.awoken) Send(b, "OnDestroy", null);
			Stop(b);
		}

		private static void Stop(MonoBehaviour b)
		{
			StopCoroutines(b, null);
			CancelInvokes(b, null);
		}

		/// <summary>Calls a message by name, private or not; an exception is logged as Unity logs it.</summary>
		internal static bool Send(MonoBehaviour target, string method, object arg)
		{
			object result = Call(target, method, arg, out bool found);
			if (result is IEnumerator routine) StartCoroutine(target, routine, method);
			return found;
		}

		internal static object Call(MonoBehaviour target, string method, object arg, out bool found)
		{
			MethodInfo info = Find(target.GetType(), method, arg == null ? 0 : 1) ?? Find(target.GetType(), method, arg == null ? 1 : 0);
			found = info != null;
			if (info == null) return null;
			object[] args = info.GetParameters().Length == 0 ? null : new[] { arg };
			try { return info.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		private static MethodInfo Find(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
			return methods[key] = found;
		}

		private static void LogException(Exception e)
		{
			Report(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		private static bool Ready(Coroutine c)
		{
			if (c.done) return false;
			switch (c.waitFor)
			{
				case WaitForSeconds _: return c.frame < frameCount && Time.time >= c.resumeAt;
				case WaitForEndOfFrame _: return c.frame < frameCount || (c.frame == frameCount && inEndOfFrame);
				case Coroutine inner: return inner.done;
				case WWW www: return www.isDone;
				default: return c.frame < frameCount;
			}
		}

		private static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				Finish(c);
				foreach (Coroutine waiting in coroutines.Where(w => w.waitFor == c).ToList()) Step(waiting);
				return;
			}
			c.waitFor = c.routine.Current;
			c.frame = inEndOfFrame && c.waitFor is WaitForEndOfFrame ? frameCount + 1 : frameCount;
			if (c.waitFor is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
		}

		private static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (methodName == null || c.methodName == methodName)).ToList()) Finish(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Timer { owner = owner, method = method, at = Time.time + delay, repeat = repeat, frame = frameCount });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
		}

		internal static void DestroyLater(Object target, float delay)
		{
			destroys.Add(new Timer { target = target, at = Time.time + delay });
		}
	}
}
