/*
 * Drives the game without a device. Setup registers the four scene builders and the named
 * resources, and Start then loads TitleScene and steps one frame. Tap, Drag and Type each act on
 * the live scene and then step one frame. Find and PathOf share one slash-separated path form,
 * which Screen uses in its listing.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

// The host: registers the scene builders and what the game loads by name, steps frames and delivers taps.
public static class Game
{
	public static void Setup (string dataDir = null, int seed = 0)
	{
		EngineHost.Reset (dataDir, seed);
		EngineHost.RegisterScene ("TitleScene", TitleScene.Build);
		EngineHost.RegisterScene ("AreaSelectScene", AreaSelectScene.Build);
		EngineHost.RegisterScene ("ChangeMainScene", ChangeMainScene.Build);
		EngineHost.RegisterScene ("ResultScene", ResultScene.Build);
		ScreenPrefabs.Register ();
		TwShare.Register ();
	}

	public static void Start (string dataDir = null, int seed = 0, Action settings = null)
	{
		Setup (dataDir, seed);
		// Runs after Setup and before the first scene loads, so whatever it sets on EngineHost is
		// in place when TitleScene builds.
		settings?.Invoke ();
		EngineHost.LoadScene ("TitleScene");
		EngineHost.Step ();
	}

	// ボタンやタッチの代わりに、つながっているメソッドへ送る
	public static bool Tap (string path, string method, object arg = null)
	{
		GameObject g = Find (path);
		// Both lookups in Find see only active objects, so a hidden button fails here.
		if (g == null) { Console.WriteLine ("no active object at " + path); return false; }
		if (arg == null) g.SendMessage (method); else g.SendMessage (method, arg);
		EngineHost.Step ();
		return true;
	}

	// ドラッグの後の UICenterOnChild: path の有効な子の k 番目 (グリッドの並び) を中央にして onCenter
	public static bool Drag (string path, int k)
	{
		UICenterOnChild c = Find (path)?.GetComponent<UICenterOnChild> ();
		// k counts only active children, in transform order. A k past the end or below zero gives
		// null.
		Transform t = c?.transform.Cast<Transform> ().Where (x => x.gameObject.activeInHierarchy).ElementAtOrDefault (k);
		if (t == null) { Console.WriteLine ("no scroll view with an active child " + k + " at " + path); return false; }
		c.CenterOn (t);
		EngineHost.Step ();
		return true;
	}

	public static void Wait (float seconds) => EngineHost.Run (seconds);

	public static bool Type (string text)
	{
		bool typed = EngineHost.TypeKeyboard (text);
		EngineHost.Step ();
		return typed;
	}

	// GameObject.Find の道に加えて、子の "名前#k" は同じ名前の k 番目 (0 から)
	public static GameObject Find (string path)
	{
		string[] parts = path.Split ('/');
		int first = Array.FindIndex (parts, p => p.Contains ('#'));
		// When no part contains "#", or only the first part does, the whole path goes to the plain
		// GameObject.Find.
		if (first < 1) return GameObject.Find (path);
		Transform t = GameObject.Find (string.Join ("/", parts, 0, first))?.transform;
		for (int i = first; t != null && i < parts.Length; i++) {
			string[] nk = parts[i].Split ('#');
			// For "Item#2" this takes the third active child named Item. A part without "#" takes
			// the first match, and a non-numeric index becomes -1, which matches nothing.
			t = t.Cast<Transform> ().Where (c => c.name == nk[0] && c.gameObject.activeInHierarchy).ElementAtOrDefault (nk.Length < 2 ? 0 : int.TryParse (nk[1], out int k) ? k : -1);
		}
		return t?.gameObject;
	}

	// 表示中のラベルとスプライト
	public static string Screen ()
	{
		StringBuilder s = new StringBuilder ("scene " + EngineHost.SceneName + "\n");
		// Lists enabled UILabels with their text, showing newlines as \n, and enabled UISprites
		// that have a sprite name, in the order FindObjectsOfType returns them.
		foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType<UIWidget> ().Where (w => w.enabled))
			if (w is UILabel l) s.Append (PathOf (l.transform) + ": " + l.text?.Replace ("\n", "\\n") + "\n");
			else if (w is UISprite p && !string.IsNullOrEmpty (p.spriteName)) s.Append (PathOf (p.transform) + ": [" + p.spriteName + "]\n");
		return s.ToString ();
	}

	public static string PathOf (Transform t) => t.parent == null ? "/" + t.name : PathOf (t.parent) + "/" + t.name;
}
