// Stands in for Unity's engine, which can't run here: time, input, levels, resources, saved settings,
// and Host, the host's own part, which runs the frames and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Space, Escape, P }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static bool mouseHeld, mouseUp;
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
		public static bool anyKeyDown { get { return keys.Count > 0; } }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown (string name) { return keys.Contains((KeyCode) Enum.Parse(typeof(KeyCode), name, true)); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName = "";
		internal static string levelToLoad;
		public static void LoadLevel (string name) { levelToLoad = name; }
	}

	public static class Resources
	{
		// A Texture for a file of that path under the output's Resources/, whatever its extension.
		public static Object Load (string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0)
				return null;
			return new Texture { name = path };
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		public static float GetFloat (string key) { float value; floats.TryGetValue(key, out value); return value; }
		public static void SetFloat (string key, float value) { floats[key] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Host
	{
		// One frame: Start where due, then FixedUpdate, Update and LateUpdate of each enabled script.
		// A level load empties the scene at the frame's end.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = GameObject.All<MonoBehaviour>();
			foreach (MonoBehaviour b in scripts)
				if (b.enabled && !b.started) {
					b.started = true;
					b.Send("Start");
				}
			foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (MonoBehaviour b in scripts)
					if (b.enabled && b.started) b.Send(message);
			Input.keys.Clear();
			Input.mouseUp = false;
			Input.touches = Array.FindAll(Input.touches, t => t.phase < TouchPhase.Ended);
			if (Application.levelToLoad != null) {
				GameObject.scene.Clear();
				Application.loadedLevelName = Application.levelToLoad;
				Application.levelToLoad = null;
			}
		}

		public static void Frames (int count, float seconds)
		{
			for (int i = 0; i < count; i++) Frame(seconds);
		}

		// The input of the next frame: the fingers on the screen, the mouse, a key pressed.
		public static void Touches (params Touch[] touches) { Input.touches = touches; }

		public static void Mouse (Vector3 position, bool held)
		{
			Input.mouseUp = Input.mouseHeld && !held;
			Input.mouseHeld = held;
			Input.mousePosition = position;
		}

		public static void Key (KeyCode key) { Input.keys.Add(key); }
	}
}
