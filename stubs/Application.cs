// Stand-in for the Unity engine's application services: levels, time, input, player prefs, screen,
// resources and logging. Written from the game's calls; members marked "host" are set by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		static int pending = -1;
		public static int loadedLevel { get; private set; }
		public static bool isWebPlayer;                       // host
		public static string dataPath = ".";                  // host
		public static string[] levelNames = new string[0];    // host: the build's scenes in order
		public static Action<int> buildLevel = delegate { };  // host: builds a scene's objects
		public static bool quitRequested;                      // host: the game asked to quit
		public static string loadedLevelName { get { return loadedLevel < levelNames.Length ? levelNames[loadedLevel] : ""; } }

		public static void LoadLevel(string name)
		{
			int index = Array.IndexOf(levelNames, name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= levelNames.Length) Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}
		/// <summary>
		/// Quit only sets quitRequested for the host to act on, unlike Unity, where it closes the
		/// player.
		/// </summary>
		public static void Quit() { quitRequested = true; }

		// At the end of a frame (or by the host): the old scene goes, the host builds the new one.
		public static void LoadPending()
		{
			if (pending < 0) return;
			loadedLevel = pending;
			pending = -1;
			PlayerLoop.Clear();
			PlayerLoop.BeginScene();
			buildLevel(loadedLevel);
			PlayerLoop.EndScene();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { C, Space, Tab, LeftShift, RightShift }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;   // host

		// Buttons, keys and key names share one set of names: "left ctrl", "LeftShift" and "leftshift" are one key.
		static string Key(string name) { return name.Replace(" ", "").ToLowerInvariant(); }
		static string Key(KeyCode key) { return Key(key.ToString()); }
		public static void Press(string name) { held.Add(Key(name)); down.Add(Key(name)); }      // host
		public static void Release(string name) { held.Remove(Key(name)); up.Add(Key(name)); }  // host
		public static void SetAxis(string name, float value) { axes[name] = value; }           // host
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); axes.Clear(); EndFrame(); mousePosition = Vector3.zero; }

		public static bool GetButtonDown(string name) { return down.Contains(Key(name)); }
		public static bool GetButtonUp(string name) { return up.Contains(Key(name)); }
		public static bool GetKey(string name) { return held.Contains(Key(name)); }
		public static bool GetKey(KeyCode key) { return held.Contains(Key(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(Key(key)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(Key(key)); }
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) && v != 0 ? v : held.Contains(Key(name)) ? 1 : 0;
		}
	}

	// An in-memory store for the run.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }   // host
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		/// <summary>
		/// Save does nothing here, so nothing outlives the run; Unity's PlayerPrefs.Save writes the
		/// values to disk.
		/// </summary>
		public static void Save() { }
	}

	public struct Resolution
	{
		public int width, height;
	}
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen, showCursor = true, lockCursor;
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };   // host: the display's
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();   // host
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		/// <summary>
		/// DrawLine draws nothing in this stub, unlike Unity, which draws the line in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
	public static class GUI
	{
		/// <summary>
		/// Label draws nothing here, unlike Unity's GUI.Label, which draws the image on screen.
		/// </summary>
		public static void Label(Rect position, Texture image) { }
	}
	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
