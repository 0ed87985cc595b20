// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>As in Unity, the object goes at the end of the frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			Player.DestroyLater(obj, t);
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		/// <summary>Active objects of the asked type, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Player.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		/// <summary>Copies the whole hierarchy; references inside it point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			Player.Refresh(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) t.Attach(parent);
			foreach (Component c in source.components.Skip(1))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(clone);
				if (c is Behaviour b) ((Behaviour)clone).enabledFlag = b.enabledFlag;
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, t, map);
			return copy;
		}

		/// <summary>Copies what Unity serializes: public fields and [SerializeField] ones.</summary>
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
					// Values that are not Objects are assigned as they are. So a List<T> or an
					// instance of a serializable class stays shared between the original and the
					// copy, and an array of a value type is the very same array. Unity's
					// Instantiate gives the copy its own serialized copies of these.
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		private static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// This uses the short type name, as in "Cube (GameObject)", where Unity prints the
		/// namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool inScene = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Player.Register(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get { return inScene && !destroyed && activeSelfFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Player.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Player.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Player.Send(b, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Only the name is compared, so a path such as "Parent/Child", which Unity's
			// GameObject.Find accepts, matches nothing here.
			return Player.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			return Player.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, where Unity throws a
			// UnityException.
			return Player.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToList()) if (c is MonoBehaviour b) Player.Retire(b);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			transform.Detach();
			Player.Unregister(this);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider collider { get { return go.collider; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		internal override void DestroyNow()
		{
			// Destroying a Transform is ignored without any message, whereas Unity logs an error
			// and keeps the component.
			if (destroyed || this is Transform) return;
			if (this is MonoBehaviour b) Player.Retire(b);
			destroyed = true;
			go.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour) Player.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			var routine = Player.Call(this, methodName, null, out _) as IEnumerator;
			return routine == null ? null : Player.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Player.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvokes(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
}
