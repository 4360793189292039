// Stand-in for the Unity engine (4.x API): time, input, log, application, screen and saved prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static int frameCount;
	}

	public enum KeyCode { None, Space, Return, Escape, Comma, Period, Q, W, A, S, D, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1 }

	// Fed by the host: the keys held in this frame and in the one before it.
	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }

		public static bool anyKeyDown {
			get { return !held.IsSubsetOf(before); }
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static bool isEditor {
			get { return false; }
		}

		public static bool isWebPlayer {
			get { return false; }
		}

		public static RuntimePlatform platform {
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		// The load happens at the end of the frame.
		public static void LoadLevel(string name) {
			if (!Engine.sceneNames.Contains(name)) {
				Debug.LogError("Level '" + name + "' is not in the build.");
			}
			LoadLevel(Engine.sceneNames.IndexOf(name));
		}

		public static void LoadLevel(int index) {
			Engine.pendingScene = index;
			Engine.LoadPending();
		}

		public static void Quit() {
			Engine.quit = true;
		}

		// No browser is opened: the address is printed.
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}
	}

	public struct Resolution {
		public int width, height;
	}

	// The size and mode are kept in the prefs file whenever they change, and the next start begins
	// from them, as the engine's player does.
	public static class Screen {
		static int screenWidth = 1280, screenHeight = 720;
		static bool full;

		public static int width {
			get { return screenWidth; }
		}

		public static int height {
			get { return screenHeight; }
		}

		public static bool fullScreen {
			get { return full; }
			set { SetResolution(screenWidth, screenHeight, value); }
		}

		// The desktop's size: a fixed value here.
		public static Resolution currentResolution {
			get { return new Resolution { width = 1920, height = 1080 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen) {
			if (width != screenWidth || height != screenHeight || fullscreen != full) {
				PlayerPrefs.SetInt("Screen width", width);
				PlayerPrefs.SetInt("Screen height", height);
				PlayerPrefs.SetInt("Screen fullscreen", fullscreen ? 1 : 0);
			}
			screenWidth = width;
			screenHeight = height;
			full = fullscreen;
		}

		// 1280x720 windowed where none are kept.
		internal static void Restore() {
			screenWidth = PlayerPrefs.GetInt("Screen width", 1280);
			screenHeight = PlayerPrefs.GetInt("Screen height", 720);
			full = PlayerPrefs.GetInt("Screen fullscreen") == 1;
		}
	}

	// Keys in a plain text file, one "key<TAB>value" a line, written when a key is set. The file is
	// in the user's config folder unless PLAYERPREFS_FILE names another.
	public static class PlayerPrefs {
		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-standin", "playerprefs.txt") : path;
			}
		}

		static Dictionary<string, string> Read() {
			Dictionary<string, string> keys = new Dictionary<string, string>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) {
						keys[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return keys;
		}

		static void Write(string key, string value) {
			Dictionary<string, string> keys = Read();
			keys[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in keys) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, lines);
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			float value;
			return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Write(key, value); }
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}
}
