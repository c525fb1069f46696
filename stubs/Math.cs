// Stand-in for the engine's math types (vectors, quaternion, matrix, colour, rect, Mathf, Random):
// a plain replacement that lets the scripts run headless. Quaternion and matrix work is handed on
// to System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Normalize (this); } }
		public void Normalize () { this = Normalize (this); }
		public static Vector3 Normalize (Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return a + (b - a) * t;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector4 (Vector3 v) { return new Vector4 (v.x, v.y, v.z, 0); }
		internal Num.Vector3 N { get { return new Num.Vector3 (x, y, z); } }
		internal static Vector3 From (Num.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static float Dot (Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Vector4 operator * (Vector4 a, float d) { return new Vector4 (a.x * d, a.y * d, a.z * d, a.w * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		Num.Quaternion N { get { return new Num.Quaternion (x, y, z, w); } }
		static Quaternion From (Num.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }

		/// <summary>The engine's order: z, then x, then y, in degrees.</summary>
		public static Quaternion Euler (float ex, float ey, float ez)
		{
			const float r = (float)(Math.PI / 180);
			return From (Num.Quaternion.CreateFromAxisAngle (Num.Vector3.UnitY, ey * r)
				* Num.Quaternion.CreateFromAxisAngle (Num.Vector3.UnitX, ex * r)
				* Num.Quaternion.CreateFromAxisAngle (Num.Vector3.UnitZ, ez * r));
		}
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		/// <summary>Angles of 0..360, read back from the rotation matrix in the z, x, y order.</summary>
		public Vector3 eulerAngles {
			get {
				Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
				float sx = Mathf.Clamp (-f.y, -1, 1);
				float ex = (float)Math.Asin (sx), ey, ez;
				if (Math.Abs (sx) < 0.9999f) {
					ey = (float)Math.Atan2 (f.x, f.z);
					ez = (float)Math.Atan2 (r.y, u.y);
				} else {
					ey = (float)Math.Atan2 (-r.z, r.x);
					ez = 0;
				}
				const float d = (float)(180 / Math.PI);
				return new Vector3 (Mathf.Repeat (ex * d, 360), Mathf.Repeat (ey * d, 360), Mathf.Repeat (ez * d, 360));
			}
			set { this = Euler (value); }
		}

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude < 0.5f) return identity;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r.magnitude < 0.5f) r = Vector3.Cross (Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross (f, r);
			var m = new Num.Matrix4x4 (r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1);
			return From (Num.Quaternion.Normalize (Num.Quaternion.CreateFromRotationMatrix (m)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return From (Num.Quaternion.Slerp (a.N, b.N, Mathf.Clamp01 (t)));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) { return From (a.N * b.N); }
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Num.Quaternion n = q.N;
			// Unlike Unity, which applies the quaternion as it is given, this stub normalizes it
			// first, so a quaternion that is not unit length only rotates v and never scales it.
			if (n.LengthSquared () < 1e-8f) return v;
			return Vector3.From (Num.Vector3.Transform (v.N, Num.Quaternion.Normalize (n)));
		}
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }
	}

	/// <summary>4x4 matrix; index i is row i % 4, column i / 4, as the engine numbers them.</summary>
	public struct Matrix4x4
	{
		internal Num.Matrix4x4 m;
		public float this [int i] {
			get { return m [i % 4, i / 4]; }
			set { m [i % 4, i / 4] = value; }
		}
		public Matrix4x4 inverse {
			get {
				Num.Matrix4x4 inv;
				Num.Matrix4x4.Invert (m, out inv);
				return new Matrix4x4 { m = inv };
			}
		}
		public static Vector4 operator * (Matrix4x4 a, Vector4 v)
		{
			Num.Matrix4x4 m = a.m;
			return new Vector4 (m.M11 * v.x + m.M12 * v.y + m.M13 * v.z + m.M14 * v.w,
				m.M21 * v.x + m.M22 * v.y + m.M23 * v.z + m.M24 * v.w,
				m.M31 * v.x + m.M32 * v.y + m.M33 * v.z + m.M34 * v.w,
				m.M41 * v.x + m.M42 * v.y + m.M43 * v.z + m.M44 * v.w);
		}
		public Vector3 MultiplyPoint (Vector3 p)
		{
			Vector4 r = this * new Vector4 (p.x, p.y, p.z, 1);
			// A w of zero leaves the point undivided here, while Unity divides by w in every case.
			return new Vector3 (r.x, r.y, r.z) / (r.w == 0 ? 1 : r.w);
		}
		public Vector3 MultiplyVector (Vector3 v)
		{
			Vector4 r = this * new Vector4 (v.x, v.y, v.z, 0);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1) { }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		/// <summary>The point of the box nearest to point.</summary>
		public Vector3 ClosestPoint (Vector3 point)
		{
			return new Vector3 (Mathf.Clamp (point.x, min.x, max.x), Mathf.Clamp (point.y, min.y, max.y), Mathf.Clamp (point.z, min.z, max.z));
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = Repeat (b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01 (t);
		}
		/// <summary>A critically damped spring toward target over about smoothTime seconds.</summary>
		public static float SmoothDamp (float current, float target, ref float velocity, float smoothTime)
		{
			smoothTime = Math.Max (0.0001f, smoothTime);
			float omega = 2f / smoothTime, dt = Time.deltaTime;
			float k = omega * dt;
			float exp = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			float change = current - target;
			float temp = (velocity + omega * change) * dt;
			velocity = (velocity - omega * temp) * exp;
			float result = target + (change + temp) * exp;
			if ((target - current > 0) == (result > target)) {
				result = target;
				// With a zero frame time and current already equal to target, this stub sets
				// velocity to 0, where Unity divides by the zero frame time and gets NaN.
				velocity = dt > 0 ? (result - target) / dt : 0;
			}
			return result;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();
		public static int seed { set { rng = new System.Random (value); } }
		/// <summary>
		/// NextDouble stays below 1, so 1 comes out here only when the cast to float rounds up,
		/// while Unity's value includes 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble (); } }
		/// <summary>Both ends can come out.</summary>
		public static float Range (float min, float max) { return min + (max - min) * (float)rng.NextDouble (); }
		/// <summary>The upper end is left out.</summary>
		public static int Range (int min, int max)
		{
			if (min == max) return min;
			return min < max ? min + rng.Next (max - min) : max + 1 + rng.Next (min - max);
		}
	}
}
