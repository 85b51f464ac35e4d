// Stand-in for the Unity engine: Application, saved values (PlayerPrefs), assets and Resources,
// the screen, an orthographic camera, touch and mouse input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static int level = -1;

		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return level < 0 ? "" : SceneManager.scenes[level].Key; } }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = SceneManager.IndexOf(name); }

		public static void LoadLevel(int index) { Engine.pendingLoad = index; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			AsyncOperation op = new AsyncOperation();
			Engine.loads.Add(op);
			return op;
		}

		/// <summary>From the machine's UI culture, as a device reports it: zh-Hant, TW, HK and MO are ChineseTraditional, other zh ChineseSimplified, all else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				if (culture.TwoLetterISOLanguageName != "zh") return SystemLanguage.English;
				bool traditional = culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") || culture.Name.EndsWith("MO");
				return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			}
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				if (Frame.Network != null) return Frame.Network.Value;
				return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}
	}

	/// <summary>Saved values in memory; with a file opened, every change is written to it as plain lines.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Reads the file if it exists, and writes every later change to it; null keeps values in memory only.</summary>
		public static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length < 3) continue;
				if (part[1] == "int") values[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				else if (part[1] == "float") values[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				else values[part[0]] = part[2];
			}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var kv in values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
					+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		static T Get<T>(string key, T missing) { return values.TryGetValue(key, out object v) && v is T t ? t : missing; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Font : Object { public Font(string name) { this.name = name; } }

	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class Texture2D : Object { public Texture2D(string name) { this.name = name; } }

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The host's assets, such as prefabs, under the path Load asks for.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return Load(path, null); }

		/// <summary>
		/// A registered asset; else Resources/path.csv or .txt as a TextAsset; else for art a blank
		/// placeholder named after the path; else null.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object found) && (type == null || type.IsInstanceOfType(found))) return found;
			foreach (string ext in new[] { ".csv", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if ((type == null || type == typeof(TextAsset)) && File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			string name = Path.GetFileName(path);
			Object blank = type == typeof(Sprite) ? new Sprite(name)
				: type == typeof(Font) ? new Font(name)
				: type == typeof(Texture2D) ? new Texture2D(name)
				: type == typeof(AudioClip) ? new AudioClip(name, 0f)
				: type == typeof(GameObject) ? Frame.Asset(() => new GameObject(name))
				: (Object)null;
			if (blank != null) assets[path] = blank;
			return blank;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		/// <summary>z of the point is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * HalfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / HalfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		public static int touchCount { get { return Frame.touches.Length; } }
		public static Touch GetTouch(int index) { return Frame.touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && Frame.mouse; }
	}
}
