// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI): it reports each call to the log and does nothing else.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Player.Report("Android: new " + className + Arguments(args));
		}

		protected static string Arguments(object[] args) { return "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")"; }

		public T GetStatic<T>(string fieldName)
		{
			Player.Report("Android: " + className + "." + fieldName);
			// No Java field is read here, unlike Unity: an AndroidJavaObject request gets a new
			// logging object, and any other type gets its default.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Player.Report("Android: " + className + "#" + methodName + Arguments(args)); }

		public void CallStatic(string methodName, params object[] args) { Player.Report("Android: " + className + "." + methodName + Arguments(args)); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			Player.Report("Android: AttachCurrentThread");
			return 0;
		}
	}
}
