// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		public static bool operator == (Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object o) => o is Object u ? this == u : o is null && destroyed;
		public override int GetHashCode () => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		/// <summary>
		/// Gives only the name in this stub, while Unity's Object.ToString also appends the type in
		/// parentheses after the name.
		/// </summary>
		public override string ToString () => name;

		public static void Destroy (Object obj) => World.Destroy (obj, 0f);
		public static void Destroy (Object obj, float t) => World.Destroy (obj, t);
		public static void DestroyImmediate (Object obj) => World.DestroyNow (obj);
		public static void DontDestroyOnLoad (Object target) => World.DontDestroy (target);
		public static Object Instantiate (Object original) => World.Instantiate (original, null, null);
		public static Object Instantiate (Object original, Transform parent) => World.Instantiate (original, parent, null);
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) => World.Instantiate (original, null, (position, rotation));
		public static T Instantiate<T> (T original) where T : Object => (T)World.Instantiate (original, null, null);
		public static T FindObjectOfType<T> () where T : Object => (T)FindObjectOfType (typeof (T));
		public static Object FindObjectOfType (Type type) => World.FindObjects (type).FirstOrDefault ();
		public static T[] FindObjectsOfType<T> () where T : Object => World.FindObjects (typeof (T)).Cast<T> ().ToArray ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfFlag = true, isAsset, persistent;
		internal int order;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform ();
			transform.go = this;
			components.Add (transform);
			World.Created (this);
			foreach (Type t in types) AddComponent (t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
		internal GameObject root { get { Transform t = transform; while (t.parentT != null) t = t.parentT; return t.go; } }
		internal bool inScene => !destroyed && !root.isAsset;

		public void SetActive (bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) World.ActiveChanged (this, !was);
		}

		/// <summary>
		/// Plain string comparison in this stub: a tag that is not defined simply gives false,
		/// whereas Unity reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag (string t) => tag == t;
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		/// <summary>
		/// Nothing here reads the RequireComponent attribute, so components it names are not added
		/// along with this one, as Unity would add them.
		/// </summary>
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			World.Added (c);
			return c;
		}
		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c));
		public T[] GetComponents<T> () => components.Where (c => !c.destroyed && c is T).Cast<T> ().ToArray ();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () => GetComponentsInChildren<T> (false);
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return transform.Tree ().Where (t => includeInactive || t.go.activeInHierarchy).SelectMany (t => t.go.GetComponents<T> ()).ToArray ();
		}
		/// <summary>
		/// Walks every ancestor here whether it is active or not, while Unity's parameterless
		/// GetComponentInParent only returns components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parentT) { T c = t.go.GetComponent<T> (); if (c != null) return c; }
			return default;
		}
		public void SendMessage (string methodName) => World.Send (this, methodName, false, null, true);
		public void SendMessage (string methodName, object value) => World.Send (this, methodName, true, value, true);
		public void SendMessage (string methodName, object value, SendMessageOptions options) => World.Send (this, methodName, true, value, options == SendMessageOptions.RequireReceiver);

		public static GameObject Find (string name) => World.Find (name);
		/// <summary>
		/// A tag that is not defined just yields an empty array in this stub, while Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => World.SceneObjects ().Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
	}

	public class MissingReferenceException : Exception { public MissingReferenceException (string message) : base (message) { } }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => destroyed ? throw new MissingReferenceException ("The object of type '" + GetType ().Name + "' has been destroyed but you are still trying to access it.") : go;
		public Transform transform => gameObject.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag (string t) => go.tag == t;
		public T GetComponent<T> () => go.GetComponent<T> ();
		public Component GetComponent (Type type) => go.GetComponent (type);
		public T[] GetComponents<T> () => go.GetComponents<T> ();
		public T GetComponentInChildren<T> () => go.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () => go.GetComponentsInChildren<T> ();
		public T[] GetComponentsInChildren<T> (bool includeInactive) => go.GetComponentsInChildren<T> (includeInactive);
		public T GetComponentInParent<T> () => go.GetComponentInParent<T> ();
		public void SendMessage (string methodName) => go.SendMessage (methodName);
		public void SendMessage (string methodName, object value) => go.SendMessage (methodName, value);
		public void SendMessage (string methodName, object value, SendMessageOptions options) => go.SendMessage (methodName, value, options);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken;
		public bool enabled
		{
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && go.activeInHierarchy && go.inScene) World.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine (IEnumerator routine) => World.StartCoroutine (this, routine);
		public void StopCoroutine (IEnumerator routine) => World.StopCoroutines (c => c.owner == this && c.root == routine);
		public void StopCoroutine (Coroutine routine) => World.StopCoroutines (c => c == routine);
		public void Invoke (string methodName, float time) => World.Invoke (this, methodName, time);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;

		public Transform parent { get => parentT; set => SetParent (value, true); }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
		internal IEnumerable<Transform> Tree () { yield return this; foreach (Transform c in children.ToList ()) foreach (Transform t in c.Tree ()) yield return t; }

		public void SetParent (Transform p) => SetParent (p, true);
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			Vector3 wp = position; Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove (this); else World.roots.Remove (go);
			parentT = p;
			if (p != null) p.children.Add (this); else World.roots.Add (go);
			if (worldPositionStays) { position = wp; rotation = wr; }
			if (was != go.activeInHierarchy) World.ActiveChanged (go, !was);
		}
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) { t = t.children.FirstOrDefault (c => c.name == part); if (t == null) return null; }
			return t;
		}
		public Transform FindChild (string n) => Find (n);

		public Vector3 localPosition { get => lpos; set => lpos = value; }
		public Quaternion localRotation { get => lrot; set => lrot = value; }
		public Vector3 localScale { get => lscale; set => lscale = value; }
		public Vector3 lossyScale => parentT == null ? lscale : Vector3.Scale (parentT.lossyScale, lscale);
		public Vector3 position
		{
			get => parentT == null ? lpos : parentT.TransformPoint (lpos);
			set => lpos = parentT == null ? value : parentT.InverseTransformPoint (value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? lrot : parentT.rotation * lrot;
			set => lrot = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value;
		}
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation (Vector3.up, value); }
		public Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (s.x != 0 ? q.x / s.x : 0, s.y != 0 ? q.y / s.y : 0, s.z != 0 ? q.z / s.z : 0);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject => (T)CreateInstance (typeof (T));
		public static ScriptableObject CreateInstance (Type t) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance (t, true); o.name = t.Name; return o; }
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object wait;
		internal float waitUntil;
		internal int waitFrame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute () { } public MultilineAttribute (int lines) { } }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute (string header) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent (Type t) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
}
