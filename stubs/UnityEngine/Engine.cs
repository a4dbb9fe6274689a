// Stand-in for the Unity engine's player loop: scene loading through builders the host registers,
// Awake/OnEnable/Start/Update/OnDisable/OnGUI messages, Invoke, coroutines, trigger colliders,
// cloning (Instantiate) and end-of-frame destruction. `Engine` is the host's handle on it (Unity
// itself has no such class); everything a player would notice is printed through Engine.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static int nextId;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Collider> colliders = new List<Collider> ();
		internal static List<GameObject> pendingWake = new List<GameObject> ();
		internal static int deferWake;
		internal static bool wakeDeferred => deferWake > 0;
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<Object> destroyQueue = new List<Object> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		static Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo> ();
		static string pendingScene;

		/// <summary>Where printed lines go; the console by default.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Exceptions thrown by the game's messages, printed and kept, as Unity logs them.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception> ();
		/// <summary>GUI.Label texts drawn in the last frame's OnGUI.</summary>
		public static readonly List<string> GuiLabels = new List<string> ();
		public static string CurrentScene { get; private set; }
		public static int FrameCount { get; private set; }

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		public static void Print (string line) { Output (line); }

		public static void RegisterScene (string name, Action build) { scenes[name] = build; }

		/// <summary>What Resources.Load(path) finds.</summary>
		public static void RegisterResource (string path, Object asset) { resources[path] = asset; }

		/// <summary>Takes an object out of the scene: a prefab, which gets no messages until cloned.</summary>
		public static T MakeAsset<T> (T go) where T : GameObject
		{
			go.asset = true;
			pendingWake.Remove (go);
			return go;
		}

		/// <summary>Builds objects as a scene does: Awake and OnEnable run once all of them exist.</summary>
		public static void Build (Action build)
		{
			deferWake++;
			try {
				build ();
			} finally {
				deferWake--;
			}
			if (deferWake == 0) {
				wakePending ();
			}
		}

		/// <summary>Loads a scene at once (the start of the program); the game's loads wait for the frame's end.</summary>
		public static void LoadScene (string name)
		{
			foreach (GameObject go in objects.Where (o => o.transform.parentTransform == null && !o.persistent && !o.asset).ToList ()) {
				destroyNow (go);
			}
			touching.RemoveWhere (p => p.Item1.destroyed || p.Item2.destroyed);
			CurrentScene = name;
			// A name with no registered builder still clears the scene and loads an empty one.
			// Unity instead logs an error and keeps the current scene.
			if (scenes.TryGetValue (name, out Action build)) {
				Print ("SCENE: " + name);
				Build (build);
			} else {
				Print ("SCENE: " + name + " (not in this code: an empty scene)");
			}
		}

		internal static void requestScene (string name) { pendingScene = name; }

		/// <summary>Forgets every object, invoke and coroutine (saved prefs stay).</summary>
		public static void Reset ()
		{
			deferWake = 0;
			foreach (GameObject go in objects.Where (o => o.transform.parentTransform == null).ToList ()) {
				destroyNow (go);
			}
			objects.Clear ();
			behaviours.Clear ();
			colliders.Clear ();
			pendingWake.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
			resources.Clear ();
			Exceptions.Clear ();
			pendingScene = null;
			CurrentScene = null;
			Time.time = 0;
		}

		public static void Run (int frames)
		{
			for (int i = 0; i < frames; i++) {
				Step ();
			}
		}

		public static void RunSeconds (float seconds) { Run ((int)Math.Ceiling (seconds / Time.deltaTime)); }

		/// <summary>One frame: input, Start, triggers, Update, Invoke, coroutines, OnGUI, then
		/// destruction and a requested scene load.</summary>
		public static void Step ()
		{
			FrameCount++;
			Time.time += Time.deltaTime;
			Input.beginFrame ();
			for (int round = 0; round < 10; round++) {
				MonoBehaviour[] toStart = behaviours.Where (b => !b.started && runs (b)).ToArray ();
				if (toStart.Length == 0) {
					break;
				}
				foreach (MonoBehaviour b in toStart) {
					if (!b.started && runs (b)) {
						b.started = true;
						send (b, "Start");
					}
				}
			}
			physics ();
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (b.started && runs (b)) {
					send (b, "Update");
				}
			}
			foreach (Invocation inv in invokes.Where (i => i.at <= Time.time + 1e-4f).ToList ()) {
				invokes.Remove (inv);
				send (inv.target, inv.method);
			}
			foreach (Coroutine c in coroutines.Where (c => c.resumeAt <= Time.time + 1e-4f).ToList ()) {
				stepCoroutine (c);
			}
			GuiLabels.Clear ();
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (b.started && runs (b)) {
					send (b, "OnGUI");
				}
			}
			foreach (Object o in destroyQueue.ToList ()) {
				destroyNow (o);
			}
			destroyQueue.Clear ();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene (name);
			}
		}

		static bool runs (MonoBehaviour b) => !b.destroyed && b.awoken && b.enabledValue && b.gameObject.activeInHierarchy && !b.gameObject.isAsset;

		internal static MethodInfo findMessage (Type type, string name)
		{
			if (messageCache.TryGetValue ((type, name), out MethodInfo found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				if (found != null) {
					break;
				}
			}
			return messageCache[(type, name)] = found;
		}

		internal static void send (MonoBehaviour b, string message, object arg = null)
		{
			if (!b) {
				return;
			}
			MethodInfo m = findMessage (b.GetType (), message);
			if (m == null) {
				return;
			}
			try {
				// The method's return value is dropped, so an IEnumerator Start or OnTriggerEnter
				// runs none of its body. Unity would start such a method as a coroutine.
				m.Invoke (b, m.GetParameters ().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException, b.GetType ().Name + "." + message);
			}
		}

		/// <summary>Prints and keeps an exception a script threw, as Unity logs it and goes on.</summary>
		public static void Report (Exception e, string where)
		{
			Exceptions.Add (e);
			Print ("EXCEPTION: " + e.GetType ().Name + ": " + e.Message + " (in " + where + ")");
		}

		internal static void wake (MonoBehaviour b)
		{
			b.awoken = true;
			send (b, "Awake");
			if (b && b.enabledValue && b.gameObject.activeInHierarchy) {
				send (b, "OnEnable");
			}
		}

		static void wakePending ()
		{
			List<GameObject> list = pendingWake.ToList ();
			pendingWake.Clear ();
			foreach (GameObject go in list) {
				if (!go.destroyed && go.activeInHierarchy && !go.isAsset) {
					foreach (Component c in go.components.ToList ()) {
						if (c is MonoBehaviour b && !b.awoken && !b.destroyed) {
							wake (b);
						}
					}
				}
			}
		}

		internal static List<MonoBehaviour> behavioursUnder (GameObject go)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			if (go.activeSelf) {
				found.AddRange (go.components.OfType<MonoBehaviour> ().Where (b => !b.destroyed));
				foreach (Transform child in go.transform.children.ToList ()) {
					found.AddRange (behavioursUnder (child.gameObject));
				}
			}
			return found;
		}

		internal static void activate (GameObject go)
		{
			if (deferWake > 0 || go.isAsset || !go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in behavioursUnder (go)) {
				if (!b.awoken) {
					wake (b);
				} else if (b.enabledValue) {
					send (b, "OnEnable");
				}
			}
		}

		internal static void stepCoroutine (Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
				coroutines.Remove (c);
				return;
			}
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Report (e, c.owner.GetType ().Name + " coroutine");
				more = false;
			}
			if (!more) {
				coroutines.Remove (c);
				return;
			}
			// Any yielded value other than WaitForSeconds resumes after one frame, and that
			// includes a yielded coroutine. Unity instead waits for a yielded coroutine to finish.
			c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
		}

		// ---- triggers ----

		static void physics ()
		{
			// Contacts are found by overlapping world-space boxes, with no Rigidbody needed, and
			// only OnTriggerEnter and OnTriggerExit are sent. Unity tests the colliders' real
			// shapes, needs a Rigidbody on one of the pair and also sends OnTriggerStay each
			// physics step. A pair with no trigger gets no message at all, where Unity would send
			// collision messages.
			var live = colliders.Where (c => !c.destroyed && c.enabledValue && c.gameObject.activeInHierarchy && !c.gameObject.isAsset)
				.Select (c => { c.worldBounds (out Vector3 min, out Vector3 max); return (c, min, max); })
				.OrderBy (e => e.min.z).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)> ();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count && live[j].min.z <= live[i].max.z; j++) {
					var a = live[i];
					var b = live[j];
					if (!(a.c.isTrigger || b.c.isTrigger) || a.c.gameObject == b.c.gameObject) {
						continue;
					}
					if (a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y) {
						var key = a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c);
						now.Add (key);
						if (!touching.Contains (key)) {
							entered.Add (key);
						}
					}
				}
			}
			HashSet<Collider> alive = new HashSet<Collider> (live.Select (e => e.c));
			List<(Collider, Collider)> left = touching.Where (p => !now.Contains (p) && alive.Contains (p.Item1) && alive.Contains (p.Item2)).ToList ();
			touching = now;
			foreach (var p in entered.OrderBy (p => p.Item1.id).ThenBy (p => p.Item2.id)) {
				trigger (p.Item1, p.Item2, "OnTriggerEnter");
			}
			foreach (var p in left) {
				trigger (p.Item1, p.Item2, "OnTriggerExit");
			}
		}

		static void trigger (Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				if (m.awoken && b.gameObject.activeInHierarchy) {
					send (m, message, b);
				}
			}
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				if (m.awoken && a.gameObject.activeInHierarchy) {
					send (m, message, a);
				}
			}
		}

		// ---- destruction ----

		internal static void destroyLater (Object o)
		{
			if (o && !destroyQueue.Contains (o)) {
				destroyQueue.Add (o);
			}
		}

		static void destroyNow (Object o)
		{
			if (!o) {
				return;
			}
			if (o is GameObject go) {
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToList ()) {
					destroyNow (child.gameObject);
				}
				foreach (Component c in go.components.ToList ()) {
					destroyComponent (c, active);
				}
				go.transform.parentTransform?.children.Remove (go.transform);
				go.destroyed = true;
				objects.Remove (go);
			} else if (o is Component comp) {
				destroyComponent (comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove (comp);
			} else {
				o.destroyed = true;
			}
		}

		static void destroyComponent (Component c, bool active)
		{
			if (c is MonoBehaviour b && b.awoken) {
				if (active && b.enabledValue) {
					send (b, "OnDisable");
				}
				send (b, "OnDestroy");
			}
			c.destroyed = true;
			behaviours.Remove (c as MonoBehaviour);
			colliders.Remove (c as Collider);
			invokes.RemoveAll (i => i.target == c);
			coroutines.RemoveAll (r => r.owner == c);
		}

		// ---- cloning ----

		internal static Object clone (Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				return original;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			deferWake++;
			try {
				GameObject copy = copyTree (src, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList ()) {
					if (pair.Key is Component c) {
						copyFields (c, (Component)pair.Value, map);
					}
				}
				copy.transform.localPosition = src.transform.position;
				copy.transform.localRotation = src.transform.rotation;
			} finally {
				deferWake--;
			}
			if (deferWake == 0) {
				wakePending ();
			}
			return map[original];
		}

		static GameObject copyTree (GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject (src.name) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components.Skip (1).Where (c => !c.destroyed)) {
				Component n = (Component)Activator.CreateInstance (c.GetType ());
				n.attach (dst);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) {
				GameObject childCopy = copyTree (child.gameObject, map);
				childCopy.transform.parentTransform = dst.transform;
				dst.transform.children.Add (childCopy.transform);
			}
			return dst;
		}

		/// <summary>Copies what Unity serialises: public fields of the game's
		/// classes, all state of the stand-ins' own components; references into the cloned
		/// hierarchy point at the clone.</summary>
		static void copyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof (Engine).Assembly;
			for (Type t = from.GetType (); t != null && t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields of the game's own classes are skipped even when marked
					// SerializeField, which Unity would copy into the clone.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || (t.Assembly != engine && !f.IsPublic)) {
						continue;
					}
					f.SetValue (to, remap (f.GetValue (from), map));
				}
			}
		}

		static object remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) {
				return map.TryGetValue (o, out Object mapped) ? mapped : o;
			}
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) {
					copy.Add (remap (item, map));
				}
				return copy;
			}
			// Any other class instance is handed over by reference, so clone and original share
			// it. Unity gives the clone its own copy of a serializable class.
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed step that the host may change. Unity measures it each frame and makes it
		/// read-only.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed numbers the host may set, not the real display size Unity reports.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum KeyCode
	{
		None, LeftArrow, RightArrow
	}

	/// <summary>The host sets the mouse (a finger) before each frame; the edges are worked out per frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, frameHeld, down, up;
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode> (), keys = new HashSet<KeyCode> ();

		public static void SetMouseButton (bool isHeld) { held = isHeld; }
		public static void PressKey (KeyCode key) { pendingKeys.Add (key); }

		internal static void beginFrame ()
		{
			down = held && !frameHeld;
			up = !held && frameHeld;
			frameHeld = held;
			keys = pendingKeys;
			pendingKeys = new HashSet<KeyCode> ();
		}

		/// <summary>
		/// Only button 0 ever reads as pressed, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;
		public static bool GetMouseButton (int button) => button == 0 && frameHeld;
		public static bool GetKeyDown (KeyCode key) => keys.Contains (key);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// The URL is only printed, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL (string url) { Engine.Print ("URL: " + url); }
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene (name); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print ("LOG: " + message); }
	}

	/// <summary>Saved values, kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Nothing is written to disk, unlike Unity, which keeps saved values between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key, string defaultValue = "") => values.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		public static void SetString (string key, string value) { values[key] = value; }
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void DeleteAll () { values.Clear (); }
	}

	/// <summary>Prefabs the host registered by path; text files shipped in Resources/; a blank
	/// placeholder named after the path for missing art.</summary>
	public static class Resources
	{
		public static Object Load (string path) => Load (path, typeof (Object));

		public static Object Load (string path, Type type)
		{
			if (Engine.resources.TryGetValue (path, out Object found) && type.IsInstanceOfType (found)) {
				return found;
			}
			string file = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type.IsAssignableFrom (typeof (TextAsset)) && System.IO.File.Exists (file)) {
				found = new TextAsset (System.IO.File.ReadAllText (file)) { name = path };
			} else if (type == typeof (Sprite)) {
				// Unity returns null for a path with no asset. Here a Sprite or Texture request
				// always gets a blank one instead.
				found = new Sprite { name = path };
			} else if (typeof (Texture).IsAssignableFrom (type)) {
				found = new Texture2D { name = path };
			} else {
				return null;
			}
			Engine.resources[path] = found;
			return found;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadScene (string sceneName) { Engine.requestScene (sceneName); }
	}
}
