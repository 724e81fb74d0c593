// Stand-in for Unity's services: Time, Random, Debug, Application, Resources, scenes, audio, renderers, input, Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => EngineHost.FrameTime * World.timeScale;
		public static float fixedDeltaTime => EngineHost.FrameTime;
		public static float unscaledDeltaTime => EngineHost.FrameTime;
		public static float time => World.time;
		public static float unscaledTime => World.unscaledTime;
		public static float timeScale { get => World.timeScale; set => World.timeScale = value; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with the fixed value 0 on every start, so runs repeat the same numbers. Unity
		/// seeds its generator with a varying value.
		/// </summary>
		internal static System.Random rng = new System.Random (0);
		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
		public static int Range (int min, int max) => max <= min ? min : rng.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) { EngineHost.Errors.Add (message?.ToString ()); Console.WriteLine ("Error: " + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory (EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }
		public static RuntimePlatform platform => EngineHost.Platform;
		public static SystemLanguage systemLanguage => EngineHost.Language;
		public static NetworkReachability internetReachability => EngineHost.Reachability;
		/// <summary>
		/// Always false, unlike Unity, where the value is true inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static int targetFrameRate { get; set; } = 30;
		/// <summary>
		/// Only prints the URL and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);
	}

	public static class Screen
	{
		public static int width => EngineHost.ScreenWidth;
		public static int height => EngineHost.ScreenHeight;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; } = 4;
		public int height { get; internal set; } = 4;
	}

	public class Texture2D : Texture
	{
		internal byte[] png;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Returns the bytes the texture was loaded from, or fixed built-in bytes. Unity instead
		/// encodes the texture's pixels.
		/// </summary>
		public byte[] EncodeToPNG () => png ?? Resources.BlankPng;
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Ignores `name` and always sets the main texture offset. Unity sets the named texture
		/// property.
		/// </summary>
		public void SetTextureOffset (string name, Vector2 value) => mainTextureOffset = value;
	}

	// 名前で読むもの: ホストが登録したもの、なければ Resources/ のファイル
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object> ();
		internal static readonly byte[] BlankPng = System.Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
		static string Dir => Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path)
		{
			if (EngineHost.resources.TryGetValue (path, out Object o)) return o;
			if (cache.TryGetValue (path, out o)) return o;
			string f = Path.Combine (Dir, path);
			if (File.Exists (f + ".json")) o = FromJson (f + ".json");
			else if (File.Exists (f + ".png")) o = Texture (f + ".png");
			else if (File.Exists (f + ".txt")) o = new TextAsset { text = File.ReadAllText (f + ".txt"), name = Path.GetFileName (path) };
			if (o != null) cache[path] = o;
			return o;
		}

		public static T[] LoadAll<T> (string path) where T : Object
		{
			string d = Path.Combine (Dir, path);
			if (!Directory.Exists (d)) return new T[0];
			return Directory.GetFiles (d, "*.png").OrderBy (f => f).Select (f => {
				Texture2D t = Texture (f);
				return (Object)(typeof (T) == typeof (Sprite) ? new Sprite { name = t.name } : t);
			}).OfType<T> ().ToArray ();
		}

		/// <summary>
		/// Unloads nothing and returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () => new AsyncOperation { progress = 1f, isDone = true };

		static Texture2D Texture (string file)
		{
			byte[] b = File.ReadAllBytes (file);
			int w = b.Length > 24 ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 4, h = b.Length > 24 ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 4;
			return new Texture2D (w, h) { png = b, name = Path.GetFileNameWithoutExtension (file) };
		}

		// JSON の表: "script" の ScriptableObject に名前でフィールドを入れる
		static Object FromJson (string file)
		{
			JsonElement root = JsonDocument.Parse (File.ReadAllText (file)).RootElement;
			if (!root.TryGetProperty ("script", out JsonElement script)) return new TextAsset { text = File.ReadAllText (file), name = Path.GetFileNameWithoutExtension (file) };
			Type t = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (script.GetString ())).FirstOrDefault (x => x != null);
			ScriptableObject o = ScriptableObject.CreateInstance (t);
			Fill (o, root);
			o.name = Path.GetFileNameWithoutExtension (file);
			return o;
		}

		static void Fill (object o, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject ()) {
				FieldInfo f = o.GetType ().GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue (o, Value (p.Value, f.FieldType));
			}
		}

		static object Value (JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof (string)) return e.ValueKind == JsonValueKind.String ? e.GetString () : e.GetRawText ();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse (t, e.GetString ()) : Enum.ToObject (t, e.GetInt64 ());
			if (t.IsArray) {
				Array a = Array.CreateInstance (t.GetElementType (), e.GetArrayLength ());
				int i = 0;
				foreach (JsonElement x in e.EnumerateArray ()) a.SetValue (Value (x, t.GetElementType ()), i++);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				System.Collections.IList l = (System.Collections.IList)Activator.CreateInstance (t);
				foreach (JsonElement x in e.EnumerateArray ()) l.Add (Value (x, t.GetGenericArguments ()[0]));
				return l;
			}
			if (t == typeof (bool)) return e.GetBoolean ();
			if (t.IsPrimitive || t == typeof (decimal)) return System.Convert.ChangeType (e.GetDecimal (), t);
			object o = Activator.CreateInstance (t, true);
			Fill (o, e);
			return o;
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material ();
		public Material sharedMaterial { get => material; set => material = value; }
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Bounds bounds => new Bounds (transform.position, transform.lossyScale);
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Stop () => isPlaying = false;
		/// <summary>
		/// Creates no particles and only marks the system as playing.
		/// </summary>
		public void Emit (int count) => isPlaying = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
		float Unit => Screen.height / (2f * orthographicSize);
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) / Unit, c.y + (p.y - Screen.height / 2f) / Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) * Unit + Screen.width / 2f, (p.y - c.y) * Unit + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			Vector3 s = WorldToScreenPoint (p);
			return new Vector3 (s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Ignores `channels` and `stream` and keeps no sample data. Only the name and the
			// length in seconds are set.
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// 音は状態だけ: 鳴らしたクリップを長さの間だけ鳴っていることにする
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		float end = -1f;
		bool paused;
		public bool isPlaying => end >= 0f && !paused && (loop || World.unscaledTime < end);
		public void Play () { paused = false; end = World.unscaledTime + (clip != null ? clip.length : 0f); }
		/// <summary>
		/// Ignores `time` and starts at once, unlike Unity, which waits until that DSP time.
		/// </summary>
		public void PlayScheduled (double time) => Play ();
		public void Stop () { end = -1f; paused = false; }
		public void Pause () => paused = true;
		public void UnPause () => paused = false;
	}

	public static class AudioSettings
	{
		public static double dspTime => World.unscaledTime;
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	// キーボード: ホストが文字を打って閉じる
	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get; internal set; }
		public static bool hideInput { get; set; }
		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			return EngineHost.keyboard = new TouchScreenKeyboard { text = text, active = true };
		}
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }
	public sealed class Event
	{
		public KeyCode keyCode { get; set; }
	}

	// Java のクラスはスタンドインが名前で登録する
	public class AndroidJavaObject
	{
		protected string className;
		public void Dispose () { }
		public void CallStatic (string methodName, params object[] args)
		{
			// Passes calls to a handler the host registered under the class name. An unknown class
			// only logs an error, where Unity throws.
			if (EngineHost.javaClasses.TryGetValue (className, out Action<string, object[]> f)) f (methodName, args);
			else Debug.LogError ("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { this.className = className; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (string sceneName) => World.LoadAsync (sceneName);
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			// Prints the event, sends nothing and always returns Ok.
			Console.WriteLine ("Analytics: " + customEventName + " " + string.Join (", ", eventData?.Select (p => p.Key + "=" + p.Value) ?? new string[0]));
			return AnalyticsResult.Ok;
		}
	}
}
