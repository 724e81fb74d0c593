/*
 * Shortcuts for building scene objects in code: Obj makes a named GameObject, optionally parented,
 * Comp adds a component to such a child, Label and Sprite also set its text or sprite name, and
 * Fade adds a half-second alpha fade from 1 to 0 that calls a method by name on target when it
 * ends.
 */
using System;
using UnityEngine;

// The scene builders' tools: objects, components, prefab assets and inspector wiring, nothing more.
public static class Make
{
	public static GameObject Obj (string name, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		// Passing false keeps the new object's local position at zero under the parent instead of
		// preserving its world position.
		if (parent != null) g.transform.SetParent (parent, false);
		return g;
	}

	public static GameObject Obj (string name, GameObject parent) => Obj (name, parent != null ? parent.transform : null);

	// 子を作ってコンポーネントを付ける
	public static T Comp<T> (string name, GameObject parent) where T : Component => Obj (name, parent).AddComponent<T> ();

	public static GameObject Prefab (string name) => EngineHost.MakePrefab (name);

	public static GameObject Inactive (GameObject g) { g.SetActive (false); return g; }

	public static UILabel Label (string name, GameObject parent, string text = "") { UILabel l = Comp<UILabel> (name, parent); l.text = text; return l; }

	public static UISprite Sprite (string name, GameObject parent, string spriteName = "") { UISprite s = Comp<UISprite> (name, parent); s.spriteName = spriteName; return s; }

	// インスペクタの onFinished
	public static TweenAlpha Fade (GameObject g, MonoBehaviour target, string method)
	{
		TweenAlpha ta = g.AddComponent<TweenAlpha> ();
		ta.from = 1f; ta.to = 0f; ta.duration = 0.5f;
		ta.onFinished.Add (new EventDelegate (target, method));
		return ta;
	}
}
