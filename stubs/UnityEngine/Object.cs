// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, doing the real work the game relies on (hierarchy, activation,
// messages, cloning, tags, destruction). The frame loop itself lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal int id = ++Engine.nextId;
		[NonSerialized] string objName;

		public virtual string name { get => objName; set => objName = value; }

		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;

		/// <summary>Unity's equality: a destroyed object equals null.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode () => id;
		public override string ToString () => name;

		public static T Instantiate<T> (T original) where T : Object => (T)Engine.clone (original);
		/// <summary>Active scene objects only.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.objects.Where (o => o.activeInHierarchy && !o.isAsset).SelectMany (o => o.components.OfType<T> ()).Where (c => !c.destroyed).ToArray ();

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();

		public static void Destroy (Object obj) { Engine.destroyLater (obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) {
				// Marks the root of the object's hierarchy even when called on a child; Unity
				// accepts only root objects and ignores others with a warning.
				go.transform.root.gameObject.persistent = true;
			}
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelfValue = true, persistent, asset;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag not defined in the project is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			Transform t = new Transform ();
			t.attach (this);
			if (Engine.deferWake > 0) {
				Engine.pendingWake.Add (this);
			}
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform) {
					if (!t.gameObject.activeSelfValue) {
						return false;
					}
				}
				return !destroyed;
			}
		}

		internal bool isAsset => transform.root.gameObject.asset;

		public void SetActive (bool value)
		{
			if (activeSelfValue == value) {
				return;
			}
			if (!value) {
				List<MonoBehaviour> wasActive = activeInHierarchy ? Engine.behavioursUnder (this) : null;
				activeSelfValue = false;
				wasActive?.ForEach (b => { if (b.enabledValue) Engine.send (b, "OnDisable"); });
			} else {
				activeSelfValue = true;
				Engine.activate (this);
			}
		}

		public T AddComponent<T> () where T : Component, new() => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.attach (this);
			if (c is MonoBehaviour b && !Engine.wakeDeferred && activeInHierarchy && !isAsset) {
				Engine.wake (b);
			}
			return c;
		}

		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type && !c.destroyed);
		public T[] GetComponents<T> () => components.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray ();

		public T GetComponentInChildren<T> (bool includeInactive = false) => GetComponentsInChildren<T> (includeInactive).FirstOrDefault ();

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> found = new List<T> ();
			collect (this, found, includeInactive);
			return found.ToArray ();
		}

		static void collect<T> (GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) {
				return;
			}
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform.children.ToList ()) {
				collect (child.gameObject, found, includeInactive);
			}
		}

		public T GetComponentInParent<T> ()
		{
			// Parents are searched whether active or not; Unity's GetComponentInParent without
			// includeInactive returns only components on active objects.
			for (Transform t = transform; t != null; t = t.parentTransform) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default (T);
		}

		/// <summary>Active scene objects only, the first made first.</summary>
		public static GameObject FindGameObjectWithTag (string tag) =>
			Engine.objects.FirstOrDefault (o => o.tag == tag && !o.destroyed && o.activeInHierarchy && !o.isAsset);
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		internal virtual void attach (GameObject go)
		{
			owner = go;
			go.components.Add (this);
		}

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public T GetComponent<T> () => owner.GetComponent<T> ();
		public Component GetComponent (Type type) => owner.GetComponent (type);
		public Component GetComponent (string type) => owner.GetComponent (type);
		public T[] GetComponents<T> () => owner.GetComponents<T> ();
		public T GetComponentInChildren<T> (bool includeInactive = false) => owner.GetComponentInChildren<T> (includeInactive);
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => owner.GetComponentsInChildren<T> (includeInactive);
		public T GetComponentInParent<T> () => owner.GetComponentInParent<T> ();
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled {
			get => enabledValue;
			set {
				if (enabledValue == value) {
					return;
				}
				enabledValue = value;
				if (this is MonoBehaviour b && gameObject.activeInHierarchy && !gameObject.isAsset && b.awoken) {
					Engine.send (b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		internal override void attach (GameObject go)
		{
			base.attach (go);
			Engine.behaviours.Add (this);
		}

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, at = Time.time + time }); }
		public void CancelInvoke () { Engine.invokes.RemoveAll (i => i.target == this); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			Engine.stepCoroutine (c);
			return c;
		}

	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => parentTransform;
			set => SetParent (value, true);
		}

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3 (div (scale.x, ps.x), div (scale.y, ps.y), div (scale.z, ps.z));
			}
		}

		static float div (float a, float b) => b == 0 ? 0 : a / b;

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		/// <summary>
		/// A root gives 0 here, unlike Unity, where it gives the root's index among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex () => parentTransform == null ? 0 : parentTransform.children.IndexOf (this);
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint (local);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint (p);
			Vector3 v = Quaternion.Inverse (localRotation) * (inParent - localPosition);
			return new Vector3 (div (v.x, localScale.x), div (v.y, localScale.y), div (v.z, localScale.z));
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
	}
}
