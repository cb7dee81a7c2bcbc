// Stand-in for the Unity engine's services (not the real engine): clock, input, saved prefs,
// resources, the application (an Android player), log, movie and screen, with the members that
// src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>A fixed step of 1/60 s.</summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		public static bool GetKeyUp(KeyCode key) { return Host.s_keyUp == key; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_file;

		/// <summary>Host control: the file that Save writes; its values are read now if it exists.</summary>
		public static void Open(string file)
		{
			s_file = file;
			s_values.Clear();
			if (file == null || !File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3)
					s_values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? (object)int.Parse(parts[2]) : Uri.UnescapeDataString(parts[2]);
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return s_values.OrderBy(p => p.Key, StringComparer.Ordinal); } }

		public static int GetInt(string key) { return s_values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static string GetString(string key) { return s_values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteAll() { s_values.Clear(); }

		public static void Save()
		{
			if (s_file == null)
				return;
			File.WriteAllLines(s_file, All.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i\t" + p.Value : "s\t" + Uri.EscapeDataString((string)p.Value))));
		}
	}

	public static class Resources
	{
		sealed class Prefab : Object
		{
			public Func<GameObject> build;
		}

		static readonly Dictionary<string, Prefab> s_prefabs = new Dictionary<string, Prefab>();
		static readonly Dictionary<string, Sprite> s_sprites = new Dictionary<string, Sprite>();

		/// <summary>Host control: the folder of placeholder art.</summary>
		public static string Root;

		/// <summary>Host control: a prefab that Instantiate builds afresh each time.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			s_prefabs[path] = new Prefab { name = path, build = build };
		}

		public static Object Load(string path)
		{
			return s_prefabs.TryGetValue(path, out Prefab p) ? p : null;
		}

		/// <summary>A sprite where a placeholder file stands at the path; null where none does.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(Sprite))
				return Load(path) as T;
			if (!s_sprites.TryGetValue(path, out Sprite sprite))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root ?? "", path));
				bool found = Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0;
				sprite = found ? new Sprite { name = path } : null;
				s_sprites[path] = sprite;
			}
			return sprite as T;
		}

		internal static GameObject Create(Object original)
		{
			if (original is Prefab p)
			{
				GameObject go = p.build();
				go.name = p.name.Substring(p.name.LastIndexOf('/') + 1) + "(Clone)";
				return go;
			}
			throw new ArgumentException("Instantiate takes a prefab from Resources.Load in this stand-in");
		}
	}

	public enum RuntimePlatform { Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static string s_loadedLevelName = "";

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static int targetFrameRate { get; set; }

		/// <summary>From the machine's own network interfaces, unless Host.Online says otherwise.</summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				bool up = Host.Online ?? System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Any(n =>
					n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
					n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback);
				return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		/// <summary>The scene ends at the end of this frame and the named one is built.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			Host.RequestLevel(name);
		}

		public static void Quit()
		{
			Debug.Log("Quit");
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static readonly List<string> Played = new List<string>();

		public static void PlayFullScreenMovie(string path, Color background, FullScreenMovieControlMode mode)
		{
			Played.Add(path + " " + mode);
			Console.WriteLine("[movie] " + path + " (" + mode + ")");
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>100 screen pixels to a world unit, the screen's centre at the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, 0f);
		}
	}

	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI
	{
		public static string LastText;

		/// <summary>Prints the text when it differs from the last one drawn.</summary>
		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			if (text != LastText)
				Console.WriteLine("[gui] text area at (" + position.x + ", " + position.y + "): " + text);
			LastText = text;
			return text;
		}
	}
}
