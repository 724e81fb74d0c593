// The host's part of the engine stand-in: frames, scene builders, prefab assets, named resources, settings, seed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;
		public static readonly List<Exception> Exceptions = new List<Exception> ();
		public static readonly List<string> Errors = new List<string> ();
		public static string PersistentDataPath;
		public static RuntimePlatform Platform;
		public static SystemLanguage Language;
		public static NetworkReachability Reachability;
		public static Vector3 TouchPosition;
		public static int ScreenWidth = 1136, ScreenHeight = 640;
		public static string SceneName { get; internal set; }
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static readonly Dictionary<string, Action<string, object[]>> javaClasses = new Dictionary<string, Action<string, object[]>> ();
		internal static TouchScreenKeyboard keyboard;

		static EngineHost () { Reset (); }

		// 世界を空にして設定を初期値へ
		public static void Reset (string dataDir = null, int seed = 0)
		{
			World.Clear ();
			Exceptions.Clear (); Errors.Clear (); resources.Clear (); javaClasses.Clear ();
			Resources.cache.Clear ();
			keyboard = null; SceneName = null;
			PersistentDataPath = dataDir ?? Environment.GetEnvironmentVariable ("GAME_DATA_DIR") ?? Path.Combine (Directory.GetCurrentDirectory (), "save");
			Platform = RuntimePlatform.Android;
			Language = SystemLanguage.Japanese;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			TouchPosition = new Vector3 (ScreenWidth / 2f, ScreenHeight / 2f, 0f);
			Random.rng = new System.Random (seed);
		}

		public static void Step (int frames = 1) { for (int i = 0; i < frames; i++) World.Step (); }
		public static void Run (float seconds) => Step (Math.Max (1, (int)Math.Ceiling (seconds / FrameTime - 1e-3)));
		public static void RegisterScene (string name, Action build) => World.scenes[name] = build;
		public static void LoadScene (string name) => World.Switch (name);
		public static void RegisterResource (string name, Object obj) => resources[name] = obj;
		public static void RegisterJavaClass (string className, Action<string, object[]> onCallStatic) => javaClasses[className] = onCallStatic;

		// シーンの外に置くプレハブ
		public static GameObject MakePrefab (string name)
		{
			GameObject g = new GameObject (name);
			World.roots.Remove (g);
			g.isAsset = true;
			return g;
		}

		// 開いているキーボードに打って閉じる
		public static bool TypeKeyboard (string text)
		{
			if (keyboard == null || !keyboard.active) return false;
			keyboard.text = text; keyboard.done = true; keyboard.active = false;
			return true;
		}
	}
}
