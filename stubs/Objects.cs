// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, Transform,
// MonoBehaviour): a plain replacement that lets the scripts run headless, not a rebuilt engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent here adds no required component, while Unity adds
		/// any missing required component along with the new one.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		internal virtual bool IsGone { get { return destroyed; } }

		public static bool operator == (Object a, Object b)
		{
			bool an = a is null || a.IsGone, bn = b is null || b.IsGone;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object other ? this == other : o == null && IsGone; }
		public override int GetHashCode () { return base.GetHashCode (); }
		/// <summary>
		/// Gives the bare name, where Unity's ToString also appends the type in brackets.
		/// </summary>
		public override string ToString () { return name; }

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, position, rotation);
		}
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.MarkDestroy (obj); }
		public static void DestroyObject (Object obj) { Engine.MarkDestroy (obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Any object here marks its whole root to be kept, where Unity acts only on root
			// objects and warns for others.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		[NonSerialized] internal bool prefab, keepOnLoad;
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, true) { }
		internal GameObject (string name, bool live)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			if (live) Engine.objects.Add (this);
		}

		/// <summary>In the scene, not a prefab and not destroyed.</summary>
		internal bool IsLive { get { return !destroyed && !transform.root.gameObject.prefab; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value)
		{
			if (active == value) return;
			if (!IsLive) { active = value; return; }
			var before = Engine.ActiveBehaviours (this);
			active = value;
			Engine.ActivationChanged (this, before);
		}

		public T AddComponent<T> () where T : Component, new () { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			// Only creates and attaches the component: no Awake or OnEnable runs, where Unity
			// calls them at once on an active object.
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (string type) { return components.FirstOrDefault (c => c.GetType ().Name == type); }
		/// <summary>
		/// A tag that is not defined just gives false here, where Unity reports an error.
		/// </summary>
		public bool CompareTag (string t) { return tag == t; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }

		public void SendMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options are ignored, where Unity logs an error under RequireReceiver when no
			// component has the method.
			Engine.Send (this, method, value);
		}
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent) Engine.Send (t.gameObject, method, value);
		}

		/// <summary>Active scene objects only.</summary>
		public static GameObject Find (string name) { return Engine.Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Live ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		internal override bool IsGone { get { return destroyed || _gameObject == null || _gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag (string t) { return gameObject.tag == t; }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public Component GetComponent (string type) { return gameObject.GetComponent (type); }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public void SendMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (method, value, options);
		}
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessageUpwards (method, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy && gameObject.IsLive)
					Engine.Call (mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	/// <summary>Position, rotation and scale. A child keeps its offset from its parent; rotation is
	/// kept per object.</summary>
	public class Transform : Component
	{
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// Parent rotation and scale play no part: the world position is the parent's position
			// plus localPosition, where Unity rotates and scales that offset by the parent.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}
		internal Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove (this);
				_parent = value;
				if (value != null) value.children.Add (this);
				position = p;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler (x, y, z); }
		public void Rotate (Vector3 angles, Space space)
		{
			rotation = space == Space.World ? Quaternion.Euler (angles) * rotation : rotation * Quaternion.Euler (angles);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
		internal string method;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>Runs to the first yield at once; nothing runs on an inactive object.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		/// <summary>Starts the named method as a coroutine that StopCoroutine can stop by that name.</summary>
		public Coroutine StartCoroutine (string method) { return Engine.StartCoroutine (this, method); }
		public void StopCoroutine (string method) { Engine.StopCoroutine (this, method); }
		/// <summary>Calls the method after time seconds of scaled time.</summary>
		public void Invoke (string method, float time) { Engine.AddInvoke (this, method, time); }
		public static void print (object message) { Console.WriteLine (message); }
	}
}
