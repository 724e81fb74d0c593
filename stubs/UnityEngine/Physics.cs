// Stand-in for Unity's plain 2D physics: colliders as bounds, triggers, raycasts, gravity and landing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D> ();
		internal virtual Vector2 Extents => Vector2.zero;
		/// <summary>
		/// Built from position, offset and lossy scale alone, so the box stays axis-aligned and
		/// ignores the transform's rotation, unlike Unity, whose bounds enclose the rotated shape.
		/// </summary>
		public Bounds bounds
		{
			get {
				Vector3 s = transform.lossyScale;
				Vector2 e = Extents;
				return new Bounds (transform.position + new Vector3 (offset.x * s.x, offset.y * s.y, 0), new Vector3 (Math.Abs (e.x * s.x) * 2f, Math.Abs (e.y * s.y) * 2f, 0));
			}
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
		internal override Vector2 Extents => size * 0.5f;
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// The circle is treated as its bounding square here and each axis is scaled separately,
		/// while Unity keeps a true circle whose radius is scaled by the larger axis scale.
		/// </summary>
		internal override Vector2 Extents => new Vector2 (radius, radius);
	}

	public enum ForceMode2D { Force, Impulse }
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f, drag, mass = 1f;
		public bool isKinematic;
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "BlockLayer", "TamaYukaLayer", "Teki", "Item", "Player", "PlayerMuteki" };
		public static int NameToLayer (string layerName) => Array.IndexOf (names, layerName);
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int intVal) => new LayerMask { value = intVal };
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0f, -9.81f);
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		internal static void Clear () { touching.Clear (); Array.Clear (ignored); }
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) { ignored[layer1, layer2] = ignore; ignored[layer2, layer1] = ignore; }

		static List<Collider2D> Live () => World.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider2D> ().Where (c => c.enabled && !c.destroyed).ToList ();

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			RaycastHit2D best = default;
			Vector2 d = direction.normalized;
			foreach (Collider2D c in Live ()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = c.bounds;
				float tmin = 0f, tmax = distance;
				if (!Slab (origin.x, d.x, b.min.x, b.max.x, ref tmin, ref tmax) || !Slab (origin.y, d.y, b.min.y, b.max.y, ref tmin, ref tmax)) continue;
				if (best.collider == null || tmin < best.distance)
					best = new RaycastHit2D { collider = c, distance = tmin, point = origin + d * tmin };
			}
			return best;
		}

		static bool Slab (float o, float d, float min, float max, ref float tmin, ref float tmax)
		{
			if (Math.Abs (d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			tmin = Math.Max (tmin, t1); tmax = Math.Min (tmax, t2);
			return tmin <= tmax;
		}

		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask = -5) => Raycast (start, end - start, (end - start).magnitude, layerMask);

		// 重力と着地 (乗っている間は毎ステップ OnCollisionStay2D)、トリガーに入った時の OnTriggerEnter2D
		internal static void Simulate (float dt)
		{
			List<Collider2D> cols = Live ();
			foreach (Rigidbody2D rb in World.SceneObjects ().Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null && !r.isKinematic).ToList ()) {
				rb.velocity += gravity * rb.gravityScale * dt;
				if (rb.drag > 0f) rb.velocity *= 1f / (1f + rb.drag * dt);
				List<Collider2D> own = cols.Where (c => !c.isTrigger && c.attachedRigidbody == rb).ToList ();
				float before = own.Count > 0 ? own.Min (c => c.bounds.min.y) : 0f;
				rb.transform.position += (Vector3)(rb.velocity * dt);
				if (own.Count == 0 || rb.velocity.y > 0f) continue;
				float bottom = own.Min (c => c.bounds.min.y), minX = own.Min (c => c.bounds.min.x), maxX = own.Max (c => c.bounds.max.x);
				foreach (Collider2D g in cols) {
					if (g.isTrigger || g.attachedRigidbody == rb || ignored[rb.gameObject.layer, g.gameObject.layer]) continue;
					Bounds b = g.bounds;
					if (maxX <= b.min.x || minX >= b.max.x || bottom > b.max.y || before < b.max.y - 0.05f) continue;
					rb.transform.position += new Vector3 (0f, b.max.y - bottom, 0f);
					rb.velocity = new Vector2 (rb.velocity.x, 0f);
					bottom = b.max.y;
					World.Send (own[0].gameObject, "OnCollisionStay2D", true, new Collision2D { collider = g }, false);
					World.Send (g.gameObject, "OnCollisionStay2D", true, new Collision2D { collider = own[0] }, false);
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols[i], b = cols[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb || ignored[a.gameObject.layer, b.gameObject.layer] || !a.bounds.Intersects (b.bounds)) continue;
					// 同じステップで先に切られた (非アクティブ・無効の) 当たり判定には送らない
					if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) Enter (a, b);
				}
			touching.Clear ();
			touching.UnionWith (now);
		}

		static void Enter (Collider2D a, Collider2D b)
		{
			const string message = "OnTriggerEnter2D";
			World.Send (a.gameObject, message, true, b, false);
			if (a.attachedRigidbody != null && a.attachedRigidbody.gameObject != a.gameObject) World.Send (a.attachedRigidbody.gameObject, message, true, b, false);
			World.Send (b.gameObject, message, true, a, false);
			if (b.attachedRigidbody != null && b.attachedRigidbody.gameObject != b.gameObject) World.Send (b.attachedRigidbody.gameObject, message, true, a, false);
		}
	}
}
