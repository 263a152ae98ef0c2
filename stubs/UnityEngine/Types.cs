// Stand-in for the game engine's value types, assets and services (Vector, Color, Debug, Time,
// Input, Application, PlayerPrefs, Resources, AudioSource, WWW). Not the engine: plain working
// replacements for the members the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>
	/// A sprite shows nothing more than its Texture2D, and the Texture2D carries nothing more than
	/// its name and size. In this stub, Sprite.Create ignores its rect and pivot arguments, and
	/// textures are never given pixel data. Unity keeps the rectangle and pivot and loads the image
	/// pixels.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("EXCEPTION: " + exception); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, Q, R, L, K }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }

	public static class Application
	{
		/// <summary>
		/// Fixed in this stub, whereas Unity returns the version set in the project's player
		/// settings.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static bool isQuitting { get; internal set; }

		/// <summary>Data root holding Resources/ and StreamingAssets/ (setting RINGS_DATA, else beside the program).</summary>
		public static string dataPath { get { return Environment.GetEnvironmentVariable("RINGS_DATA") ?? AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		/// <summary>From the LANG setting: zh_TW gives ChineseTraditional, zh_CN ChineseSimplified, zh Chinese.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
				if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
				if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
				return lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		/// <summary>Sends OnApplicationQuit to every live behaviour; the host then stops.</summary>
		public static void Quit()
		{
			isQuitting = true;
			foreach (MonoBehaviour m in Engine.Live().Where(m => m.awoken).ToList()) Engine.Call(m, "OnApplicationQuit");
		}
	}

	/// <summary>Kept in the JSON file that RINGS_PREFS names (default: PlayerPrefs.json in the temp folder).</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("RINGS_PREFS") ?? Path.Combine(Path.GetTempPath(), "RingsPlayerPrefs.json"); }
		}

		internal static void Load()
		{
			values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
		}

		private static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		/// <summary>
		/// Each Set writes the whole JSON file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		private static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		private static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return HasKey(key) ? Convert.ToInt32(Values[key]) : 0; }
		public static float GetFloat(string key) { return HasKey(key) ? Convert.ToSingle(Values[key]) : 0f; }
		public static string GetString(string key) { return HasKey(key) ? Convert.ToString(Values[key]) : ""; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the position unchanged, whereas Unity projects the world point into the camera's
		/// viewport.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only tracks state and makes no sound. In Unity, Play starts the clip playing, and
		/// PlayOneShot, which does nothing here, plays the given clip.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	/// <summary>
	/// Reads files under the data root's Resources folder: .json and .txt as TextAsset, .png as
	/// Texture2D or Sprite, .wav and .ogg as AudioClip. GameObjects come from prefab builders that the
	/// host registers.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		private static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		public static void RegisterPrefab(string pPath, Func<GameObject> pBuilder) { prefabs[pPath] = pBuilder; cache.Remove(pPath); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.Name;
			if (cache.TryGetValue(key, out Object cached) && cached != null) return cached;
			Object loaded = LoadNew(path, systemTypeInstance);
			if (loaded != null) { loaded.name = Path.GetFileName(path); cache[key] = loaded; }
			return loaded;
		}

		private static Object LoadNew(string path, Type type)
		{
			if (prefabs.TryGetValue(path, out Func<GameObject> builder) && type.IsAssignableFrom(typeof(GameObject)))
			{
				Engine.buildingAsset++;
				try { return builder(); }
				finally { Engine.buildingAsset--; }
			}
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".png" && (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Object)))
			{
				byte[] png = File.ReadAllBytes(file);
				Texture2D texture = new Texture2D { width = ReadInt(png, 16), height = ReadInt(png, 20), name = Path.GetFileNameWithoutExtension(file) };
				return type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero) : (Object)texture;
			}
			if ((ext == ".wav" || ext == ".ogg") && type.IsAssignableFrom(typeof(AudioClip))) return new AudioClip();
			if ((ext == ".json" || ext == ".txt") && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { text = File.ReadAllText(file) };
			return null;
		}

		/// <summary>
		/// PNG stores the image width and height as big-endian integers at byte offsets 16 and 20,
		/// inside the IHDR chunk.
		/// </summary>
		private static int ReadInt(byte[] data, int offset)
		{
			return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string key in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) cache.Remove(key);
		}
	}

	/// <summary>Reads a file:// URL or a plain path at once; yielding it finishes in the same step.</summary>
	public class WWW : IEnumerator, IDisposable
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			try { text = File.ReadAllText(path); }
			catch (Exception e) { error = e.Message; }
		}

		public object Current { get { return null; } }
		public bool MoveNext() { return false; }
		public void Reset() { }
		/// <summary>Nothing to release: the text is read at once.</summary>
		public void Dispose() { }
	}
}
