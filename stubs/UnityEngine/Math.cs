// Stand-in for Unity's math types: vectors, quaternions, colours, bounds, Mathf.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 down => new Vector2 (0, -1);
		public static Vector2 right => new Vector2 (1, 0);
		public float magnitude => Mathf.Sqrt (x * x + y * y);
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator - (Vector2 a) => new Vector2 (-a.x, -a.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator * (float d, Vector2 a) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static bool operator == (Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override bool Equals (object o) => o is Vector2 v && v.x == x && v.y == y;
		public override int GetHashCode () => HashCode.Combine (x, y);
		public override string ToString () => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => Mathf.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v.x == x && v.y == y && v.z == z;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Unity の順: Z, X, Y
		public static Quaternion Euler (float ex, float ey, float ez)
		{
			return AngleAxis (ey, Vector3.up) * AngleAxis (ex, Vector3.right) * AngleAxis (ez, Vector3.forward);
		}
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float h = angle * Mathf.Deg2Rad * 0.5f; Vector3 a = axis.normalized * Mathf.Sin (h);
			return new Quaternion (a.x, a.y, a.z, Mathf.Cos (h));
		}
		public static Quaternion FromToRotation (Vector3 from, Vector3 to)
		{
			Vector3 f = from.normalized, t = to.normalized; float d = Vector3.Dot (f, t);
			if (d < -0.99999f) return AngleAxis (180f, Mathf.Abs (f.x) < 0.9f ? Vector3.Cross (Vector3.right, f) : Vector3.Cross (Vector3.up, f));
			Vector3 c = Vector3.Cross (f, t);
			Quaternion q = new Quaternion (c.x, c.y, c.z, 1f + d); float m = Mathf.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}
		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			return 2f * Vector3.Dot (u, v) * u + (q.w * q.w - Vector3.Dot (u, u)) * v + 2f * q.w * Vector3.Cross (u, v);
		}
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }
		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
		public static bool operator == (Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
		public static bool operator != (Color p, Color q) => !(p == q);
		public override bool Equals (object o) => o is Color c && c == this;
		public override int GetHashCode () => HashCode.Combine (r, g, b, a);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		/// <summary>
		/// Only x and y are compared in this stub, so boxes that lie apart along z still count as
		/// overlapping; Unity's Bounds.Intersects also checks the z axis.
		/// </summary>
		public bool Intersects (Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
		public static float Abs (float f) => Math.Abs (f);
		public static int Abs (int f) => Math.Abs (f);
		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Min (float a, float b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static int Min (int a, int b) => a < b ? a : b;
		public static int Max (int a, int b) => a > b ? a : b;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp (int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp (v, 0f, 1f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Repeat (float t, float length) => Clamp (t - (float)Math.Floor (t / length) * length, 0f, length);
		public static int RoundToInt (float f) => (int)Math.Round (f, MidpointRounding.ToEven);
	}
}
