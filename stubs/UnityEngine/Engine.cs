// Stand-in for Unity's engine services: Time, Screen, Camera, Input, Application, PlayerPrefs, Debug, GUI, audio, renderers and text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = time = 0;
			timeScale = 1;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;

		/// <summary>
		/// Takes effect at once and ignores fullscreen, while Unity applies the change at the end
		/// of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>An orthographic camera looking along +z; unrotated.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, farClipPlane = 1000;

		public float far { get { return farClipPlane; } }

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x / Screen.width * 2 - 1) * halfWidth, p.y + (screen.y / Screen.height * 2 - 1) * halfHeight, p.z + screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), Vector3.forward);
		}
	}

	/// <summary>Input that the host sets: the pointer, mouse buttons, keys and axes; downs and ups last one frame.</summary>
	public static class Input
	{
		private static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(int button, bool down)
		{
			if (down && buttons.Add(button)) buttonsDown.Add(button);
			if (!down && buttons.Remove(button)) buttonsUp.Add(button);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) keys.Add(key);
			else if (keys.Remove(key)) keysUp.Add(key);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			buttons.Clear();
			keys.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever the host runs on; Unity reports the actual platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";
		internal static bool quitting;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.LoadLevel(name); }

		public static void OpenURL(string url) { Player.Report("Application.OpenURL " + url); }

		public static void Quit()
		{
			if (quitting) return;
			quitting = true;
			Player.Report("Application.Quit");
			Player.Broadcast("OnApplicationQuit");
		}

		internal static void Reset()
		{
			quitting = false;
			loadedLevelName = "";
		}
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Does nothing, since the values are never written anywhere; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Report(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Goes through Log, so errors reach the same report with no mark; Unity logs them as
		/// errors.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>The labels drawn this frame.</summary>
		public static List<string> Labels { get; } = new List<string>();

		/// <summary>
		/// Nothing is drawn, and position and style are ignored; the text is only added to Labels,
		/// where Unity draws it on screen.
		/// </summary>
		public static void Label(Rect position, string text) { Labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material
	{
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color = Color.white;

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
