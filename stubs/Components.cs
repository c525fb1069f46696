// Stand-in for the engine's built-in components (rigidbody, collider, camera, renderer, audio,
// animator, text and GUI elements): plain replacements with no rendering and no sound output. They
// keep what they are told, so a host or test can read what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool isKinematic;
		/// <summary>Changes velocity by force / mass over the fixed step.</summary>
		public void AddForce (Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z)); }
		public void AddForceAtPosition (Vector3 force, Vector3 position) { AddForce (force); }
		/// <summary>Falls off linearly from the blast to the nearest point of the body; the upwards
		/// modifier lowers the centre only for the force's direction.</summary>
		public void AddExplosionForce (float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 nearest = collider != null ? collider.bounds.ClosestPoint (position) : transform.position;
			float falloff = radius > 0 ? Mathf.Clamp01 (1 - (nearest - position).magnitude / radius) : 1;
			AddForce ((transform.position - (position - Vector3.up * upwardsModifier)).normalized * force * falloff);
		}
	}

	/// <summary>An axis-aligned box of size times the object's scale, centred on its position.</summary>
	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one, center;
		public bool isTrigger;
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z));
				return new Bounds (transform.position + Vector3.Scale (center, s), Vector3.Scale (size, abs));
			}
		}
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody> () != null) return t.GetComponent<Rigidbody> ();
				return null;
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetVector (string name, Vector4 v) { values [name] = v; }
		public void SetFloat (string name, float v) { values [name] = v; }
		public void SetTextureOffset (string name, Vector2 v) { values [name] = v; }
		public Vector4 GetVector (string name) { return values.TryGetValue (name, out var v) ? (Vector4)v : default (Vector4); }
		public float GetFloat (string name) { return values.TryGetValue (name, out var v) ? (float)v : 0; }
		public Vector2 GetTextureOffset (string name) { return values.TryGetValue (name, out var v) ? (Vector2)v : Vector2.zero; }
	}

	public class Renderer : Behaviour
	{
		Material _material;
		bool visible;
		public Material material { get { return _material ?? (_material = new Material ()); } set { _material = value; } }
		/// <summary>Set by the engine each frame (false until first seen); a change sends
		/// OnBecameVisible or OnBecameInvisible.</summary>
		public bool isVisible {
			get { return visible; }
			set {
				if (visible == value) return;
				visible = value;
				gameObject.SendMessage (value ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture2D texture;
		/// <summary>Inside the rectangle at the transform's viewport position plus the inset.</summary>
		public bool HitTest (Vector3 point)
		{
			float x = transform.position.x * Screen.width + pixelInset.x;
			float y = transform.position.y * Screen.height + pixelInset.y;
			return point.x >= x && point.x <= x + pixelInset.width && point.y >= y && point.y <= y + pixelInset.height;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>The text of the last label drawn.</summary>
		public static string lastLabel;
		public static void Label (Rect position, string text) { lastLabel = text; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastPlayed;
		public float pitch = 1, volume = 1;
		public bool isPlaying;
		/// <summary>How many times it was told to play.</summary>
		public int plays;
		public void Play () { isPlaying = true; plays++; lastPlayed = clip; }
		public void PlayOneShot (AudioClip shot) { isPlaying = true; plays++; lastPlayed = shot; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state;
		public void Play (string stateName) { state = stateName; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		Matrix4x4? projection;

		public static Camera main {
			get {
				return GameObject.FindGameObjectsWithTag ("MainCamera").Select (g => g.camera).FirstOrDefault (c => c != null && c.enabled);
			}
		}
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix {
			get {
				if (projection.HasValue) return projection.Value;
				float f = 1 / (float)Math.Tan (fieldOfView * Math.PI / 360), n = nearClipPlane, r = farClipPlane;
				var m = new Matrix4x4 ();
				m [0] = f / aspect; m [5] = f; m [10] = -(r + n) / (r - n); m [11] = -1; m [14] = -2 * r * n / (r - n);
				return m;
			}
			set { projection = value; }
		}

		/// <summary>World to camera space, where the camera looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix {
			get {
				Quaternion q = transform.rotation;
				Vector3 x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward, p = transform.position;
				var world = new Num.Matrix4x4 (x.x, y.x, z.x, p.x, x.y, y.y, z.y, p.y, x.z, y.z, z.z, p.z, 0, 0, 0, 1);
				Num.Matrix4x4 inv;
				Num.Matrix4x4.Invert (world, out inv);
				inv.M31 = -inv.M31; inv.M32 = -inv.M32; inv.M33 = -inv.M33; inv.M34 = -inv.M34;
				return new Matrix4x4 { m = inv };
			}
		}

		/// <summary>A ray from the camera through that pixel.</summary>
		public Ray ScreenPointToRay (Vector3 pixel)
		{
			float t = (float)Math.Tan (fieldOfView * Math.PI / 360);
			float nx = 2 * pixel.x / Screen.width - 1, ny = 2 * pixel.y / Screen.height - 1;
			Vector3 dir = transform.rotation * new Vector3 (nx * t * aspect, ny * t, 1);
			return new Ray (transform.position, dir);
		}
	}
}
