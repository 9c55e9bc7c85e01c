// Stand-in for the Unity engine's static services: saved settings, input, levels, time and screen. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>In memory, kept across level loads.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> saved = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return saved.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }

		/// <summary>Every saved setting, by key (for the host).</summary>
		public static IEnumerable<KeyValuePair<string, int>> all => saved.OrderBy(p => p.Key, StringComparer.Ordinal).ToArray();
	}

	public enum KeyCode { S, W, F12 }

	/// <summary>Axes and keys the host sets. A key pressed is down for one step and held until released.</summary>
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>();

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressKey(string name) { held.Add(name); down.Add(name); }
		public static void ReleaseKeys() { held.Clear(); down.Clear(); }

		internal static void EndStep() { down.Clear(); }
		internal static void Reset() { axes.Clear(); ReleaseKeys(); }

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
	}

	/// <summary>Records the level asked for and a request to quit; the host opens the level and sets loadedLevel.</summary>
	public static class Application {
		public static int loadedLevel;
		public static int? levelRequested;
		public static bool quitRequested;

		public static void LoadLevel(int index) { levelRequested = index; }
		public static void Quit() { quitRequested = true; }

		internal static void Reset() { loadedLevel = 0; levelRequested = null; quitRequested = false; }
	}

	public static class Time {
		public static float time;
		public static float deltaTime => 0.02f;
		public static float timeScale = 1;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class QualitySettings {
		static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
