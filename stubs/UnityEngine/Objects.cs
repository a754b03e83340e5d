// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object compares equal to null, as the scripts' null checks expect.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }

		/// <summary>Deep copy of a GameObject's hierarchy with its components; other objects are returned as they are.</summary>
		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			// Unity instead clones any object passed; for a component it copies that component's
			// whole GameObject and returns the matching component of the copy.
			if (go == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object> ();
			List<Component> copies = new List<Component> ();
			GameObject copy = go.CopyTree (null, map, copies);
			copy.name = go.name + "(Clone)";
			foreach (Component c in copies) c.Remap (map);
			if (!Player.building) Player.AwakeAll (copies);
			return copy;
		}

		public static void Destroy (Object obj) { if (obj != null) Player.destroyQueue.Add (obj); }
		public static void DestroyImmediate (Object obj) { if (obj != null) obj.DestroyNow (); }
		internal virtual void DestroyNow () { destroyed = true; }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool asset, keep;
		bool active = true;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag not defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			asset = Player.parsingAsset;
			if (!asset) Player.sceneObjects.Add (this);
			transform = new Transform ();
			Attach (transform);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			// Only Awake is sent on activation; Unity also sends OnEnable here, and OnDisable on
			// deactivation, neither of which this stub ever calls.
			if (value && activeInHierarchy && !Player.building) Player.AwakeAll (GetComponentsInChildren<Component> ());
		}

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (!asset) Player.components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new () { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (!asset && !Player.building && activeInHierarchy) Player.AwakeAll (new[] { c });
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		/// <summary>This object's components and those of its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> list = new List<T> ();
			Collect (list);
			return list.ToArray ();
		}
		void Collect<T> (List<T> list) where T : class
		{
			foreach (Component c in components) if (c is T) list.Add (c as T);
			foreach (Transform child in transform.children) if (child.gameObject.active) child.gameObject.Collect (list);
		}

		/// <summary>The first active object of the scene with this name.</summary>
		public static GameObject Find (string name)
		{
			// Names are compared whole, so a name containing '/' finds only an object literally so
			// named, while Unity walks it as a path down the hierarchy.
			foreach (GameObject go in Player.sceneObjects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Calls the named method, public or not, on every component of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = Player.FindMethod (c.GetType (), methodName);
				if (m == null) continue;
				received = true;
				Player.Call (c, m, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject CopyTree (Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject copy = new GameObject (name);
			map [this] = copy;
			map [transform] = copy.transform;
			copy.tag = tag;
			copy.active = active;
			copy.transform.SetParentLocal (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = (Component)c.ShallowCopy ();
				cc.awoken = cc.started = false;
				copy.Attach (cc);
				map [c] = cc;
				copies.Add (cc);
			}
			foreach (Transform child in transform.children.ToArray ()) child.gameObject.CopyTree (copy.transform, map, copies);
			return copy;
		}

		internal override void DestroyNow ()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray ()) child.gameObject.DestroyNow ();
			foreach (Component c in components.ToArray ()) c.destroyed = true;
			transform.SetParentLocal (null);
			Player.sceneObjects.Remove (this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T> (); }

		/// <summary>Reads the argument of the text asset form, e.g. a renderer's shader name.</summary>
		internal virtual void SetArgument (string arg) { }

		/// <summary>After a copy: references into the copied hierarchy point at the copies.</summary>
		internal virtual void Remap (Dictionary<object, object> map)
		{
			// The shallow copy carries every field, private unserialized ones too, and a list or
			// array stays shared with the original with its items unmapped; Unity copies only
			// serialized fields, gives the copy its own serialized arrays and lists, and remaps
			// references inside them.
			for (Type t = GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (this);
					if (v != null && map.ContainsKey (v)) f.SetValue (this, map [v]);
				}
		}

		internal override void DestroyNow ()
		{
			destroyed = true;
			if (gameObject != null) gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable as Unity's property does,
		/// though a disabled behaviour still gets no Start, Update or LateUpdate.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { Player.invokes.Add (new Player.Pending (this, methodName, Player.time + time)); }
		public void CancelInvoke (string methodName) { Player.invokes.RemoveAll (p => p.owner == this && p.method == methodName); }
		public void CancelInvoke () { Player.invokes.RemoveAll (p => p.owner == this); }

		/// <summary>Runs to the first yield now; the rest advances frame by frame.</summary>
		public object StartCoroutine (IEnumerator routine)
		{
			Player.Coroutine co = new Player.Coroutine { owner = this, routine = routine };
			if (Player.Step (co)) Player.coroutines.Add (co);
			return co;
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentLocal (value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void SetParentLocal (Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null) value.children.Add (this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position), s = parentTransform.lossyScale;
				localPosition = new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }

		/// <summary>A child by name, or a path of names separated by '/'; inactive children count.</summary>
		public Transform Find (string path)
		{
			Transform cur = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform c in cur.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Transform GetChild (int index) { return children [index]; }
		public int GetChildCount () { return children.Count; }

		public void Rotate (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis (angle, axis); }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }

		/// <summary>
		/// Destroying a Transform destroys its whole GameObject here; Unity refuses and logs an
		/// error asking for the GameObject to be destroyed instead.
		/// </summary>
		internal override void DestroyNow () { gameObject.DestroyNow (); }
	}
}
