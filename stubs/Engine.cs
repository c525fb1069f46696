// Stand-in for the engine's player loop, scene loading, time, input, screen and preferences: a
// plain replacement that runs the scripts headless. In place of culling, after LateUpdate each
// frame it sets which renderers a camera sees: those in front of an enabled camera. Engine holds
// the few calls a host needs: register scenes and prefabs, load a scene, run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(MonoBehaviour owner, string method, double due, long seq)> invokes = new List<(MonoBehaviour, string, double, long)> ();
		static readonly List<Object> toDestroy = new List<Object> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static long invokeSeq;
		static double fixedAccumulator;
		internal static string pendingLevel;
		public static int frameCount;
		/// <summary>Errors the scripts threw; the frame goes on, as the engine's does.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();
		/// <summary>Called with the scene's name each time a scene has loaded.</summary>
		public static event Action<string> SceneLoaded;

		public static void RegisterScene (string name, Action build) { scenes [name] = build; }
		public static void RegisterResource (string path, Object prefab) { resources [path] = prefab; }
		internal static Object Resource (string path) { return resources.TryGetValue (path, out var o) ? o : null; }

		/// <summary>An object kept out of the scene, for Instantiate and Resources.Load.</summary>
		public static GameObject Prefab (string name) { return new GameObject (name, false) { prefab = true }; }

		/// <summary>Destroys every scene object (prefabs stay), clears timers and sets the clock to 0.</summary>
		public static void Reset ()
		{
			foreach (var g in objects.Where (g => g.IsLive).ToList ()) { g.destroyed = true; objects.Remove (g); }
			coroutines.Clear (); invokes.Clear (); toDestroy.Clear (); Errors.Clear ();
			pendingLevel = null;
			fixedAccumulator = 0;
			Time.now = 0;
			Time.timeScale = 1;
		}

		/// <summary>Loads a scene now, as the end of a frame would.</summary>
		public static void Load (string name)
		{
			foreach (var g in objects.Where (g => g.transform.parent == null && g.IsLive && !g.keepOnLoad).ToList ())
				DestroyNow (g);
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue (name, out build)) build ();
			SceneLoaded?.Invoke (name);
		}

		/// <summary>Runs frames of dt real seconds for the given time.</summary>
		public static void Run (float seconds, float dt = 1 / 30f)
		{
			int n = (int)Math.Round (seconds / dt);
			for (int i = 0; i < n; i++) Step (dt);
		}

		/// <summary>One frame of dt real seconds.</summary>
		public static void Step (float dt)
		{
			frameCount++;
			Input.BeginFrame ();
			// Unity clamps deltaTime to Time.maximumDeltaTime. This stub uses the full dt times
			// timeScale, so one long step gives one large delta and as many FixedUpdate passes
			// below as fit in it.
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var b in Behaviours ().Where (b => !b.awoken && b.gameObject.activeInHierarchy).ToList ())
				AwakeAndEnable (b);
			foreach (var b in Behaviours ().Where (b => b.awoken && !b.started).ToList ())
				if (!b.started && Runs (b)) { b.started = true; Call (b, "Start"); }
			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (var b in Behaviours ().ToList ()) if (b.started && Runs (b)) Call (b, "FixedUpdate");
				Physics.Simulate ();
			}
			Time.deltaTime = frameDelta;
			foreach (var b in Behaviours ().ToList ()) if (b.started && Runs (b)) Call (b, "Update");
			RunInvokes ();
			foreach (var c in coroutines.ToList ()) {
				if (c.done || c.owner.IsGone) continue;
				if (Time.now + 1e-6 >= c.resumeAt && frameCount >= c.resumeFrame) Advance (c);
			}
			coroutines.RemoveAll (c => c.done || c.owner.IsGone);
			foreach (var b in Behaviours ().ToList ()) if (b.started && Runs (b)) Call (b, "LateUpdate");
			Cull ();
			foreach (var b in Behaviours ().ToList ())
				if (b.started && Runs (b) && b.GetComponent<Camera> () != null) Call (b, "OnPreCull");
			foreach (var b in Behaviours ().ToList ()) if (b.started && Runs (b)) Call (b, "OnGUI");
			foreach (var o in toDestroy.ToList ()) DestroyNow (o);
			toDestroy.Clear ();
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				Load (name);
			}
			Input.EndFrame ();
		}

		/// <summary>Every object in the scene.</summary>
		public static IEnumerable<GameObject> Live () { return objects.Where (g => g.IsLive); }
		static IEnumerable<MonoBehaviour> Behaviours () { return Live ().SelectMany (g => g.components.OfType<MonoBehaviour> ()); }
		static bool Runs (MonoBehaviour b) { return !b.IsGone && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>A renderer on an active object is visible while it lies in front of an enabled
		/// camera on an active object.</summary>
		static void Cull ()
		{
			var active = Live ().Where (g => g.activeInHierarchy).ToList ();
			var cameras = active.SelectMany (g => g.components.OfType<Camera> ()).Where (c => c.enabled).ToList ();
			// Unity culls against each camera's frustum, layers and occlusion. This stub tests
			// only the half-space in front of the camera, ignoring field of view and clip planes.
			foreach (var r in active.SelectMany (g => g.components.OfType<Renderer> ()).ToList ())
				r.isVisible = cameras.Any (c => Vector3.Dot (r.transform.position - c.transform.position, c.transform.forward) > 0);
		}

		static void AwakeAndEnable (MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call (b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy) Call (b, "OnEnable");
		}

		internal static List<MonoBehaviour> ActiveBehaviours (GameObject root)
		{
			return Hierarchy (root).Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Wakes what became active; stops the coroutines of what became inactive.</summary>
		internal static void ActivationChanged (GameObject root, List<MonoBehaviour> before)
		{
			var after = ActiveBehaviours (root);
			foreach (var b in before.Except (after)) {
				foreach (var c in coroutines.Where (c => c.owner == b)) c.done = true;
				if (b.enabled && b.awoken) Call (b, "OnDisable");
			}
			foreach (var b in after.Except (before)) {
				if (!b.awoken) AwakeAndEnable (b);
				else if (b.enabled) Call (b, "OnEnable");
			}
		}

		internal static IEnumerable<GameObject> Hierarchy (GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToList ())
				foreach (var d in Hierarchy (c.gameObject)) yield return d;
		}

		static MethodInfo Find (Type t, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue ((t, name), out m)) return m;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods (all | BindingFlags.DeclaredOnly).Where (x => x.Name == name && x.GetParameters ().Length <= 1)
					.OrderByDescending (x => x.GetParameters ().Length).FirstOrDefault ();
			methods [(t, name)] = m;
			return m;
		}

		/// <summary>Calls a method by name; a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Call (MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null) return false;
			var ps = m.GetParameters ();
			object[] args = null;
			if (ps.Length == 1) {
				object v = arg;
				Type pt = ps [0].ParameterType;
				if (v is IConvertible && !pt.IsInstanceOfType (v) && typeof (IConvertible).IsAssignableFrom (pt))
					v = Convert.ChangeType (v, pt);
				args = new [] { v };
			}
			try {
				object r = m.Invoke (b, args);
				if (r is IEnumerator) StartCoroutine (b, (IEnumerator)r);
			} catch (TargetInvocationException e) {
				Errors.Add (e.InnerException);
				Console.Error.WriteLine ("error in " + b.GetType ().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Send (GameObject g, string method, object value)
		{
			foreach (var b in g.components.OfType<MonoBehaviour> ().ToList ()) Call (b, method, value);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy || !owner.gameObject.IsLive) return c;
			coroutines.Add (c);
			Advance (c);
			return c;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, string method)
		{
			// An unknown method name throws a NullReferenceException here, where Unity logs an
			// error and starts nothing.
			var c = StartCoroutine (owner, (IEnumerator)Find (owner.GetType (), method).Invoke (owner, null));
			c.method = method;
			return c;
		}

		internal static void StopCoroutine (MonoBehaviour owner, string method)
		{
			foreach (var c in coroutines.Where (c => c.owner == owner && c.method == method)) c.done = true;
		}

		static void Advance (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Errors.Add (e);
				Console.Error.WriteLine ("error in coroutine of " + c.owner.GetType ().Name + ": " + e);
				more = false;
			}
			if (!more) { c.done = true; return; }
			var w = c.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays by time here. Any other yielded value, a nested coroutine
			// included, resumes on the next frame, whereas Unity waits for a nested coroutine to
			// finish.
			c.resumeAt = w != null ? Time.now + w.seconds : 0;
			c.resumeFrame = frameCount + 1;
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time)
		{
			invokes.Add ((owner, method, Time.now + time, invokeSeq++));
		}

		static void RunInvokes ()
		{
			var due = invokes.Where (i => i.due <= Time.now + 1e-6).OrderBy (i => i.due).ThenBy (i => i.seq).ToList ();
			invokes.RemoveAll (i => due.Contains (i) || i.owner.IsGone);
			foreach (var i in due) if (!i.owner.IsGone) Call (i.owner, i.method);
		}

		internal static void MarkDestroy (Object o) { if (o != null && !toDestroy.Contains (o)) toDestroy.Add (o); }

		static void DestroyNow (Object o)
		{
			var c = o as Component;
			if (c != null && !(c is Transform)) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject g = o as GameObject ?? c?.gameObject;
			if (g == null || g.destroyed) return;
			if (g.transform.parent != null) g.transform.parent.children.Remove (g.transform);
			foreach (var d in Hierarchy (g).ToList ()) {
				d.destroyed = true;
				objects.Remove (d);
			}
		}

		/// <summary>Copies the whole hierarchy with every component's fields; references into the
		/// copied hierarchy point at the copies. The copy is live at once.</summary>
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original;
			var map = new Dictionary<Object, Object> ();
			var pairs = new List<(GameObject from, GameObject to)> ();
			foreach (var g in Hierarchy (src)) {
				var copy = new GameObject (g == src ? g.name + "(Clone)" : g.name, false) { tag = g.tag };
				copy.active = g.activeSelf;
				map [g] = copy;
				map [g.transform] = copy.transform;
				foreach (var comp in g.components.Skip (1)) map [comp] = copy.AddComponent (comp.GetType ());
				pairs.Add ((g, copy));
			}
			foreach (var (from, to) in pairs) {
				if (from != src) to.transform.parent = (Transform)map [from.transform.parent];
				to.transform.localPosition = from.transform.localPosition;
				to.transform.rotation = from.transform.rotation;
				to.transform.localScale = from.transform.localScale;
				foreach (var comp in from.components.Skip (1)) CopyFields (comp, (Component)map [comp], map);
			}
			GameObject root = (GameObject)map [src];
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var (from, to) in pairs) objects.Add (to);
			foreach (var g in Hierarchy (root).ToList ())
				if (g.activeInHierarchy)
					foreach (var b in g.components.OfType<MonoBehaviour> ().ToList ()) AwakeAndEnable (b);
			return map [original];
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (var f in t.GetFields (all)) {
					// Unity's Instantiate copies serialized fields only and deep-copies
					// serializable objects. This stub copies every non-readonly field, private
					// ones included, and shares any reference that is not a mapped Object or an
					// array of Objects.
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					object v = f.GetValue (from);
					Object o = v as Object;
					Object mapped;
					if (o != null && map.TryGetValue (o, out mapped)) v = mapped;
					else if (v is Array && typeof (Object).IsAssignableFrom (v.GetType ().GetElementType ())) {
						var arr = (Array)((Array)v).Clone ();
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue (i) is Object e && map.TryGetValue (e, out mapped)) arr.SetValue (mapped, i);
						v = arr;
					}
					f.SetValue (to, v);
				}
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// The fixed step is always 0.02 with no setter, unlike Unity, where scripts can change it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
	}

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
	}

	/// <summary>Input state that the host sets; the press and release edges last one frame. Touches
	/// also drive mouse button 0, as on a device.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		static Touch[] _touches = new Touch[0];
		static Vector3 hostMouse;
		static readonly HashSet<string> held = new HashSet<string> (), was = new HashSet<string> ();
		static readonly HashSet<string> hostHeld = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static void SetTouches (params Vector2[] points)
		{
			_touches = points.Select ((p, i) => new Touch { position = p, fingerId = i }).ToArray ();
		}
		public static void SetMouse (bool down, float x, float y) { hostMouse = new Vector3 (x, y, 0); SetButton ("mouse0", down); }
		public static void SetButton (string name, bool down) { if (down) hostHeld.Add (name); else hostHeld.Remove (name); }
		public static void SetAxis (string name, float value) { axes [name] = value; }
		/// <summary>Clears every input the host set.</summary>
		public static void Clear ()
		{
			_touches = new Touch[0]; hostHeld.Clear (); held.Clear (); was.Clear (); axes.Clear ();
			acceleration = Vector3.zero;
		}

		internal static void BeginFrame ()
		{
			held.Clear ();
			held.UnionWith (hostHeld);
			if (_touches.Length > 0) held.Add ("mouse0");
		}
		internal static void EndFrame () { was.Clear (); was.UnionWith (held); }

		public static Touch[] touches { get { return _touches; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch (int i) { return _touches [i]; }
		public static Vector3 mousePosition {
			get { return _touches.Length > 0 && !hostHeld.Contains ("mouse0") ? (Vector3)_touches [0].position : hostMouse; }
		}
		public static bool GetMouseButton (int b) { return held.Contains ("mouse" + b); }
		public static bool GetMouseButtonDown (int b) { return GetButtonDown ("mouse" + b); }
		public static bool GetMouseButtonUp (int b) { return GetButtonUp ("mouse" + b); }
		public static bool GetButtonDown (string name) { return held.Contains (name) && !was.Contains (name); }
		public static bool GetButtonUp (string name) { return !held.Contains (name) && was.Contains (name); }
		public static float GetAxis (string name) { return axes.TryGetValue (name, out var v) ? v : 0; }
		public static float GetAxisRaw (string name) { return GetAxis (name); }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static bool showCursor = true;
		public static void SetResolution (int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate = -1;
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
	}

	/// <summary>Kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key) { return values.TryGetValue (key, out var v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static float GetFloat (string key) { return values.TryGetValue (key, out var v) && v is float f ? f : 0; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered under that path, or null.</summary>
		public static Object Load (string path) { return Engine.Resource (path); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}
}
