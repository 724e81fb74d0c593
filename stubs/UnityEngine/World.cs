// Stand-in for the engine's core: the scene, Unity's call order, coroutines, Instantiate, Destroy, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static List<GameObject> all = new List<GameObject> ();
		internal static List<Behaviour> behaviours = new List<Behaviour> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<(MonoBehaviour b, string m, float at)> invokes = new List<(MonoBehaviour, string, float)> ();
		static List<(Object o, float at)> doomed = new List<(Object, float)> ();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static AsyncOperation loading;
		internal static int frame, order, building, suspend;
		internal static float time, unscaledTime, timeScale = 1f;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static void Clear ()
		{
			foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			roots.Clear (); all = new List<GameObject> (); behaviours = new List<Behaviour> (); coroutines = new List<Coroutine> ();
			invokes.Clear (); doomed.Clear (); scenes.Clear (); loading = null;
			frame = 0; order = 0; building = 0; suspend = 0; time = 0; unscaledTime = 0; timeScale = 1f;
			Physics2D.Clear ();
		}

		internal static IEnumerable<GameObject> SceneObjects () => all.Where (g => !g.destroyed && g.inScene);

		internal static void Created (GameObject g) { g.order = order++; all.Add (g); roots.Add (g); }

		internal static void Added (Component c)
		{
			if (c is Behaviour b) {
				behaviours.Add (b);
				if (suspend == 0 && building == 0 && c.go.inScene && c.go.activeInHierarchy) Awaken (b);
			}
		}

		static void Awaken (Behaviour b)
		{
			b.awoken = true;
			Call (b, "Awake");
			if (!b.destroyed && b.enabled && b.go.activeInHierarchy) Call (b, "OnEnable");
		}

		internal static void AwakenTree (GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour> ().ToList ()) {
				if (!g.activeInHierarchy) return;
				if (!b.awoken && !b.destroyed) Awaken (b);
			}
			foreach (Transform t in g.transform.children.ToList ()) if (t.go.activeSelf) AwakenTree (t.go);
		}

		internal static void ActiveChanged (GameObject g, bool now)
		{
			if (suspend > 0 || building > 0 || !g.inScene) return;
			if (now) { AwakeOrEnable (g); return; }
			foreach (Transform t in g.transform.Tree ().ToList ()) {
				if (t != g.transform && !t.go.activeSelf) continue;
				foreach (Behaviour b in t.go.components.OfType<Behaviour> ().ToList ())
					if (b.awoken && b.enabled) Call (b, "OnDisable");
				StopCoroutines (c => c.owner.go == t.go);
			}
		}

		static void AwakeOrEnable (GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour> ().ToList ()) {
				if (!g.activeInHierarchy) return;
				if (!b.awoken) Awaken (b);
				else if (b.enabled) Call (b, "OnEnable");
			}
			foreach (Transform t in g.transform.children.ToList ()) if (t.go.activeSelf) AwakeOrEnable (t.go);
		}

		// メッセージ: 名前で探す (private も)
		internal static MethodInfo Method (Type t, string name, int args)
		{
			if (methods.TryGetValue ((t, name, args), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args && !x.IsGenericMethodDefinition);
			return methods[(t, name, args)] = m;
		}

		internal static bool Call (Behaviour b, string name, bool hasArg = false, object arg = null)
		{
			MethodInfo m = hasArg ? Method (b.GetType (), name, 1) : null;
			if (m != null) {
				Type p = m.GetParameters ()[0].ParameterType;
				if (!Convert (ref arg, p)) m = null;
			}
			if (m == null) { m = Method (b.GetType (), name, 0); hasArg = false; }
			if (m == null) return false;
			try {
				object r = m.Invoke (b, hasArg ? new[] { arg } : null);
				if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine (mb, e);
			} catch (TargetInvocationException e) { Report (e.InnerException); }
			return true;
		}

		static bool Convert (ref object arg, Type p)
		{
			if (arg == null) return !p.IsValueType;
			if (p.IsInstanceOfType (arg)) return true;
			try {
				if (p.IsEnum) { arg = Enum.ToObject (p, arg); return true; }
				if (arg is IConvertible && typeof (IConvertible).IsAssignableFrom (p)) { arg = System.Convert.ChangeType (arg, p); return true; }
			} catch (Exception) { }
			return false;
		}

		internal static void Report (Exception e)
		{
			EngineHost.Exceptions.Add (e);
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Send (GameObject g, string name, bool hasArg, object arg, bool require)
		{
			bool any = false;
			if (g.activeInHierarchy)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
					if (!b.destroyed) any |= Call (b, name, hasArg, arg);
			if (!any && require) Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		// コルーチン
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, root = routine };
			if (routine == null) { c.done = true; return c; }
			if (!owner.go.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true; return c;
			}
			c.stack.Push (routine);
			coroutines.Add (c);
			Advance (c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			while (!c.done) {
				IEnumerator top = c.stack.Peek ();
				bool moved;
				try { moved = top.MoveNext (); } catch (Exception e) { Report (e); c.done = true; return; }
				if (!moved) { c.stack.Pop (); if (c.stack.Count == 0) c.done = true; continue; }
				object y = top.Current;
				if (y is IEnumerator n) { c.stack.Push (n); continue; }
				c.wait = y; c.waitFrame = frame;
				if (y is WaitForSeconds w) c.waitUntil = time + w.seconds;
				return;
			}
		}

		static bool Ready (Coroutine c, bool endOfFrame)
		{
			switch (c.wait) {
			case WaitForEndOfFrame _: return endOfFrame;
			case WaitForSeconds _: return !endOfFrame && frame > c.waitFrame && time >= c.waitUntil - 1e-4f;
			case AsyncOperation op: return !endOfFrame && op.isDone && frame > c.waitFrame;
			case Coroutine other: return !endOfFrame && other.done;
			default: return !endOfFrame && frame > c.waitFrame;
			}
		}

		static void RunCoroutines (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList ()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (Ready (c, endOfFrame)) Advance (c);
			}
			coroutines.RemoveAll (c => c.done);
		}

		internal static void StopCoroutines (Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (which (c)) c.done = true;
		}

		internal static void Invoke (MonoBehaviour b, string m, float t) => invokes.Add ((b, m, time + t));

		// フレーム: Start, FixedUpdate, 物理, Update, Invoke, コルーチン, LateUpdate, フレーム末
		internal static void Step ()
		{
			frame++;
			unscaledTime += EngineHost.FrameTime;
			time += EngineHost.FrameTime * timeScale;
			List<Behaviour> now = behaviours.ToList ();
			foreach (Behaviour b in now)
				if (b is MonoBehaviour m && !m.started && Live (m)) { m.started = true; Call (m, "Start"); }
			// FixedUpdate and the physics step after it run exactly once per frame with the scaled
			// frame time here, whereas Unity runs them on a fixed timestep, zero or several times
			// in one frame.
			Each (now, "FixedUpdate");
			Physics2D.Simulate (EngineHost.FrameTime * timeScale);
			Each (now, "Update");
			foreach (var i in invokes.Where (i => time >= i.at - 1e-4f).ToList ()) {
				invokes.Remove (i);
				if (!i.b.destroyed) Call (i.b, i.m);
			}
			RunCoroutines (false);
			Each (now, "LateUpdate");
			RunCoroutines (true);
			Flush ();
			behaviours.RemoveAll (b => b.destroyed);
			if (frame % 30 == 0) all.RemoveAll (g => g.destroyed);
			if (loading != null) {
				if (loading.progress < 0.9f) loading.progress = 0.9f;
				else if (loading.allowSceneActivation) { AsyncOperation op = loading; loading = null; Switch (op.sceneName); op.progress = 1f; op.isDone = true; }
			}
		}

		static void Flush ()
		{
			foreach (var d in doomed.Where (d => time >= d.at - 1e-4f).ToList ()) { doomed.Remove (d); DestroyNow (d.o); }
		}

		static bool Live (MonoBehaviour m) => m.awoken && !m.destroyed && m.enabled && m.go.activeInHierarchy && m.go.inScene;

		static void Each (List<Behaviour> now, string name)
		{
			foreach (Behaviour b in now)
				if (b is MonoBehaviour m && m.started && Live (m)) Call (m, name);
		}

		// Destroy
		internal static void Destroy (Object o, float t)
		{
			if (o is null || o.destroyed) return;
			doomed.Add ((o, time + t));
		}

		internal static void DestroyNow (Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g) {
				List<Transform> tree = g.transform.Tree ().ToList ();
				if (g.inScene) {
					bool active = g.activeInHierarchy;
					foreach (Transform t in tree)
						foreach (Behaviour b in t.go.components.OfType<Behaviour> ().ToList ()) {
							if (active && t.go.activeInHierarchy && b.awoken && b.enabled) Call (b, "OnDisable");
							if (b.awoken) Call (b, "OnDestroy");
						}
				}
				if (g.transform.parentT != null) g.transform.parentT.children.Remove (g.transform); else roots.Remove (g);
				foreach (Transform t in tree) { t.go.destroyed = true; foreach (Component c in t.go.components) c.destroyed = true; }
				StopCoroutines (c => c.owner.destroyed);
			} else if (o is Component c && !(o is Transform)) {
				if (c is Behaviour b && b.awoken && c.go.inScene) {
					if (b.enabled && c.go.activeInHierarchy) Call (b, "OnDisable");
					Call (b, "OnDestroy");
				}
				c.go.components.Remove (c);
				c.destroyed = true;
				StopCoroutines (k => k.owner == c);
			} else if (!(o is Component)) o.destroyed = true;
		}

		internal static void DontDestroy (Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.go;
			if (g == null) return;
			if (g.transform.parentT != null) { Debug.LogWarning ("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			g.persistent = true;
		}

		// 検索
		internal static GameObject Find (string name)
		{
			string[] parts = name.TrimStart ('/').Split ('/');
			IEnumerable<GameObject> first = name.StartsWith ("/") ? roots.Where (g => g.inScene).OrderBy (g => g.order) : SceneObjects ();
			foreach (GameObject g in first.Where (g => g.name == parts[0] && g.activeInHierarchy)) {
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find (string.Join ("/", parts.Skip (1)));
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects (Type type)
		{
			return SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (c => !c.destroyed && type.IsInstanceOfType (c));
		}

		// Instantiate: シリアライズされるフィールドを複製し、複製したツリー内への参照は複製先へ
		internal static Object Instantiate (Object original, Transform parent, (Vector3 pos, Quaternion rot)? at)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) {
				Object copy = (Object)Activator.CreateInstance (original.GetType (), true);
				CopyFields (original, copy, new Dictionary<object, object> (ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			suspend++;
			GameObject clone;
			try {
				clone = CloneTree (src, map);
				foreach (var pair in map.ToList ())
					if (pair.Key is Component k && !(k is Transform)) CopyFields (k, pair.Value, map);
				clone.name = src.name + "(Clone)";
				if (parent != null) clone.transform.SetParent (parent, false);
				if (at != null) { clone.transform.position = at.Value.pos; clone.transform.rotation = at.Value.rot; }
			} finally { suspend--; }
			if (building == 0 && clone.inScene && clone.activeInHierarchy) AwakenTree (clone);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CloneTree (GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject (src.name) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
			map[src] = g; map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.go = g; g.components.Add (n); Added (n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children) CloneTree (t.go, map).transform.SetParent (g.transform, false);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]> ();
		internal static FieldInfo[] Serialized (Type t)
		{
			if (serialized.TryGetValue (t, out FieldInfo[] fs)) return fs;
			List<FieldInfo> list = new List<FieldInfo> ();
			for (Type k = t; k != null && k != typeof (object); k = k.BaseType)
				list.AddRange (k.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (f => !f.IsInitOnly && !f.IsDefined (typeof (NonSerializedAttribute)) && (f.IsPublic || f.IsDefined (typeof (SerializeField)))));
			return serialized[t] = list.ToArray ();
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Serialized (from.GetType ()))
				if (CloneValue (f.GetValue (from), map, out object v)) f.SetValue (to, v);
		}

		/// <summary>
		/// Plain serializable objects are shared through map, so two fields that point at one
		/// object still share one copy in the clone, and a null field stays null; Unity's
		/// serializer makes a separate copy for each field and fills null fields of serializable
		/// classes with new instances.
		/// </summary>
		static bool CloneValue (object v, Dictionary<object, object> map, out object r)
		{
			r = v;
			if (v == null || v is string) return true;
			if (v is Object o) { if (map.TryGetValue (o, out object m)) r = m; return true; }
			Type t = v.GetType ();
			if (t.IsPrimitive || t.IsEnum || v is decimal) return true;
			if (v is Delegate) return false;
			if (map.TryGetValue (v, out object done)) { r = done; return true; }
			if (t.IsArray) {
				if (t.GetArrayRank () != 1) return false;
				Array a = (Array)v, n = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) if (CloneValue (a.GetValue (i), map, out object e)) n.SetValue (e, i);
				r = n; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList l = (IList)Activator.CreateInstance (t);
				foreach (object x in (IList)v) l.Add (CloneValue (x, map, out object e) ? e : null);
				r = l; return true;
			}
			// Any struct is copied here, with or without the Serializable attribute, while Unity's
			// serializer skips custom structs that lack it.
			if (t.IsValueType) {
				object box = v;
				CopyFields (v, box, map);
				r = box; return true;
			}
			if (!t.IsDefined (typeof (SerializableAttribute), false)) return false;
			object c = t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance (t, true) : RuntimeHelpers.GetUninitializedObject (t);
			map[v] = c;
			CopyFields (v, c, map);
			r = c; return true;
		}

		// シーン
		internal static AsyncOperation LoadAsync (string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			if (!scenes.ContainsKey (name)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings (the host has no builder for it).");
				return op;
			}
			loading = op;
			return op;
		}

		internal static void Switch (string name)
		{
			foreach (GameObject g in roots.Where (g => !g.persistent && !g.isAsset).ToList ()) DestroyNow (g);
			invokes.RemoveAll (i => i.b.destroyed);
			doomed.RemoveAll (d => d.o.destroyed);
			EngineHost.SceneName = name;
			int mark = order;
			building++;
			try { scenes[name] (); } finally { building--; }
			foreach (GameObject g in all.Where (g => g.order >= mark && !g.destroyed && g.inScene && g.transform.parentT == null).ToList ())
				if (g.activeInHierarchy) AwakenTree (g);
			Flush ();
		}
	}
}
