// Stand-in for NGUI's NGUITools and EventDelegate: child prefabs, destroy, camera lookup, and inspector/runtime callbacks.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
	// prefab を parent の子に作る (位置 0, 回転なし, 大きさ 1, parent のレイヤー)
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// GameObject (か Transform) は親から外して壊す
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj is Transform ? ((Transform)obj).gameObject : obj as GameObject;
		if (go != null) { go.transform.parent = null; obj = go; }
		Object.Destroy(obj);
	}

	// layer を写す有効なカメラ (Camera.main を先に)
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		foreach (Camera c in Object.FindObjectsOfType<Camera>())
			if (c.enabled && (c.cullingMask & mask) != 0) return c;
		return null;
	}
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;	// インスペクターの配線 (複製先を指す)
	[SerializeField] string mMethodName;
	Callback mCallback;	// 実行時に Set された物 (複製されない)

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate ed = list[i];
			if (ed == null) continue;
			if (ed.mCallback != null) { ed.mCallback(); continue; }
			if (ed.mTarget == null || string.IsNullOrEmpty(ed.mMethodName)) continue;
			// 名前でメソッドを探す (private も、基底クラスのも)
			MethodInfo m = null;
			for (System.Type t = ed.mTarget.GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethod(ed.mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			// In this stub, a method name that matches no method throws; NGUI's EventDelegate logs
			// an error and skips the call instead.
			if (m == null) throw new System.MissingMethodException(ed.mTarget.GetType().Name, ed.mMethodName);
			((Callback)System.Delegate.CreateDelegate(typeof(Callback), ed.mTarget, m))();
		}
	}
}
