// Stand-in for the Unity player: the life cycle (Awake, Start, Update, LateUpdate), Invoke timers, coroutines,
// levels and Application. The host (example/) registers the levels, gives input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float deltaTime = 0.02f;
		public static float time { get; private set; }
		public static bool quit { get; internal set; }

		internal static bool building, parsingAsset;
		internal static int loadedLevel = -1, pendingLevel = -1, frameCount;
		internal static readonly List<Action> levels = new List<Action> ();
		internal static readonly List<GameObject> sceneObjects = new List<GameObject> ();
		internal static readonly List<Component> components = new List<Component> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<Pending> invokes = new List<Pending> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal class Pending
		{
			public MonoBehaviour owner; public string method; public float due;
			public Pending (MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
		}

		internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public int frame = frameCount; }

		public static void AddLevel (Action build) { levels.Add (build); }

		public static List<GameObject> Roots () { return sceneObjects.FindAll (g => g.transform.parent == null); }

		public static void MouseDown (Vector3 position) { Input.down = Input.held = true; Input.mousePosition = position; }
		public static void MouseMove (Vector3 position) { Input.mousePosition = position; }
		public static void MouseUp () { Input.up = true; Input.held = false; }
		public static void KeyDown (KeyCode key) { Input.keys.Add (key); }

		/// <summary>One frame: Start, Update, coroutines and timers, LateUpdate, then destroys and level loads.</summary>
		public static void Frame ()
		{
			foreach (Component c in Live ()) if (!c.started) { c.started = true; Send (c, "Start"); }
			foreach (Component c in Live ()) if (c.started) Send (c, "Update");
			foreach (Coroutine co in coroutines.ToArray ())
				if (co.frame < frameCount && (co.owner == null || !co.owner.gameObject.activeInHierarchy || !Step (co))) coroutines.Remove (co);
			foreach (Pending p in invokes.ToArray ())
				if (p.due <= time + 1e-4f && invokes.Remove (p) && p.owner != null) Call (p.owner, FindMethod (p.owner.GetType (), p.method), null);
			foreach (Component c in Live ()) if (c.started) Send (c, "LateUpdate");
			foreach (Object o in destroyQueue.ToArray ()) o.DestroyNow ();
			destroyQueue.Clear ();
			if (pendingLevel >= 0) LoadPending ();
			Input.down = Input.up = false;
			Input.keys.Clear ();
			time += deltaTime;
			frameCount++;
		}

		static List<Component> Live ()
		{
			components.RemoveAll (c => c.destroyed);
			return components.FindAll (c => c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled));
		}

		internal static bool Step (Coroutine co)
		{
			// Only a WWW is waited on, and since its isDone is always true that wait never holds;
			// any other yielded value resumes next frame, where Unity honours waits such as
			// WaitForSeconds.
			object wait = co.routine.Current;
			if (wait is WWW && !((WWW)wait).isDone) return true;
			try {
				return co.routine.MoveNext ();
			} catch (Exception e) {
				LogException (e);
				return false;
			}
		}

		internal static void LoadPending ()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in Roots ()) if (!go.keep) go.DestroyNow ();
			loadedLevel = level;
			building = true;
			try { levels [level] (); } finally { building = false; }
			AwakeAll (components.ToArray ());
			foreach (Component c in components.ToArray ())
				if (c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) Send (c, "OnLevelWasLoaded", level);
		}

		internal static void AwakeAll (IEnumerable<Component> list)
		{
			foreach (Component c in list)
				if (!c.awoken && !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy) { c.awoken = true; Send (c, "Awake"); }
		}

		static void Send (Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod (c.GetType (), name);
			if (m != null) Call (c, m, m.GetParameters ().Length == 0 ? null : args);
		}

		/// <summary>An instance method of the type or its bases, public or not.</summary>
		internal static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue (key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof (Component); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters ().Length <= 1) { m = mi; break; }
			return methods [key] = m;
		}

		/// <summary>Calls a script method; an exception is logged and the frame goes on, as in the engine.</summary>
		internal static void Call (object target, MethodInfo m, object[] args)
		{
			try {
				object r = m.Invoke (target, args);
				if (r is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine ((IEnumerator)r);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
			}
		}

		static void LogException (Exception e)
		{
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf ('\n');
			// Only the first stack-trace line is printed, whereas Unity logs the whole trace.
			Console.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring (0, end)).Trim ());
		}
	}

	public static class Application
	{
		public static int levelCount { get { return Player.levels.Count; } }
		public static int loadedLevel { get { return Player.loadedLevel; } }
		/// <summary>The level is loaded at the end of the frame (the first one at once).</summary>
		public static void LoadLevel (int index)
		{
			Player.pendingLevel = index;
			if (Player.loadedLevel < 0) Player.LoadPending ();
		}
		public static void Quit () { Player.quit = true; }
	}
}
