// Stand-in for the engine's Time, Input, Screen, Debug, Application, TextAsset and PlayerPrefs (kept in a file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get { return Player.FrameTime * timeScale; } }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode {
		E, I, J, S, W, Escape, Mouse0
	}

	// Keys held and touches are set by the host (Input.Hold), as a device would; a press or release
	// counts for the frame that follows it.
	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static void Hold(KeyCode key, bool down) {
			if(down && held.Add(key)) { pressed.Add(key); }
			if(!down && held.Remove(key)) { released.Add(key); }
		}
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		// The fingers on the screen, set by the host as a device would.
		internal static readonly List<Touch> touches = new List<Touch>();
		public static void SetTouches(params Vector2[] positions) {
			touches.Clear();
			foreach(Vector2 p in positions) { touches.Add(new Touch { position = p }); }
		}
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct Touch {
		public Vector2 position;
	}

	public enum ScreenOrientation {
		Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation
	}

	public static class Screen {
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public enum RuntimePlatform {
		Android, IPhonePlayer
	}

	public static class SystemInfo {
		// This machine's id, kept in the data folder.
		public static string deviceUniqueIdentifier {
			get {
				string path = Path.Combine(Application.persistentDataPath, "device-id");
				if(!File.Exists(path)) { File.WriteAllText(path, Guid.NewGuid().ToString("N")); }
				return File.ReadAllText(path);
			}
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always Android in this stub, whereas the engine reports the platform it is really
		/// running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Always true here; in the engine this is false when code runs in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				// By default laid out as on a phone, where the external storage is four folders up (Cross's UserData).
				if(string.IsNullOrEmpty(dir)) { dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data", "Android", "data", "app", "files"); }
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(string name) { Player.QueueLoad(name, false); }
		public static void Quit() {
			Player.Quitting = true;
			Player.SendToAll("OnApplicationQuit", null);
		}
		/// <summary>
		/// Only logs the address; the engine opens it in the browser or the app that handles it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL " + url); }
		public static void LoadLevelAdditive(string name) { Player.QueueLoad(name, true); }
		// A blank PNG, written at once; a relative name is under persistentDataPath, as on a phone.
		public static void CaptureScreenshot(string filename) {
			try { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC")); }
			catch(IOException e) { Debug.LogError("Screenshot not written: " + e.Message); }
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, string>();
					string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
					if(File.Exists(path)) {
						foreach(string line in File.ReadAllLines(path)) {
							int tab = line.IndexOf('\t');
							if(tab > 0) { values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1)); }
						}
					}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		public static void Save() {
			var lines = new List<string>();
			foreach(var pair in Values) { lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value)); }
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), lines);
		}
		/// <summary>
		/// Every set writes the whole file at once, whereas the engine keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) {
			Values[key] = value;
			Save();
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f) {
			return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}
	}

	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) {
			return Player.resources.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset) ? asset : null;
		}
		// An array of that type, of every live component of it, active or not.
		public static Object[] FindObjectsOfTypeAll(Type type) {
			// Only components attached to game objects are searched, so asking for GameObject or
			// an asset type gives an empty array, unlike the engine, which also returns those
			// objects.
			var all = new List<Component>();
			foreach(GameObject go in Player.AllObjects()) { all.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed)); }
			Array typed = Array.CreateInstance(type, all.Count);
			for(int i = 0; i < all.Count; i++) { typed.SetValue(all[i], i); }
			return (Object[])typed;
		}
	}

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) {
			this.text = text;
		}
	}
}
