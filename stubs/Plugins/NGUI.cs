// Stand-in for the NGUI library: only the members the scripts call (labels, sliders, scroll bars, event
// delegates, the grid, textures, play-tweens and the pointer's hovered object).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

/// <summary>A 0..1 value; a change runs the onChange delegates.</summary>
public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate> ();
	float current;

	public float value {
		get { return current; }
		set {
			float v = value < 0 ? 0 : value > 1 ? 1 : value;
			if (v == current) return;
			current = v;
			EventDelegate.Execute (onChange);
		}
	}
}

public class UIScrollBar : UISlider
{
	public float barSize = 1;
}

/// <summary>Calls a method of a target by name; its parameters can be bound to a member of another object.</summary>
public class EventDelegate
{
	public class Parameter
	{
		public Object obj;
		public string field;
		public Parameter () { }
		public Parameter (Object obj, string field) { this.obj = obj; this.field = field; }

		/// <summary>The named field or property of obj, or obj itself when it has no such member.</summary>
		public object value {
			get {
				if (obj == null) return null;
				FieldInfo f = obj.GetType ().GetField (this.field ?? "");
				if (f != null) return f.GetValue (obj);
				PropertyInfo p = obj.GetType ().GetProperty (this.field ?? "");
				return p != null ? p.GetValue (obj, null) : obj;
			}
		}
	}

	readonly MonoBehaviour target;
	readonly MethodInfo method;
	public Parameter[] parameters;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		parameters = new Parameter[method.GetParameters ().Length];
		for (int i = 0; i < parameters.Length; i++) parameters [i] = new Parameter ();
	}

	public void Execute ()
	{
		if (target == null) return;
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++) args [i] = parameters [i].value;
		method.Invoke (target, args);
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ()) d.Execute ();
	}
}

/// <summary>Lays its active children out in rows of maxPerLine cells (one row when 0).</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public float cellWidth = 120, cellHeight = 120;
	public int maxPerLine = 4;

	void Update ()
	{
		if (repositionNow) {
			repositionNow = false;
			Reposition ();
		}
	}

	public void Reposition ()
	{
		int i = 0;
		foreach (Transform child in GetComponentsInChildren<Transform> ()) {
			if (child.parent != transform) continue;
			int line = maxPerLine > 0 ? i / maxPerLine : 0, column = maxPerLine > 0 ? i % maxPerLine : i;
			child.localPosition = new Vector3 (column * cellWidth, -line * cellHeight, 0);
			i++;
		}
	}
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under parent, at its origin.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate (prefab) as GameObject;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

/// <summary>Moves tweenTarget's local position from "from" to "to" (forward) or back, over duration seconds.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Vector3 from, to;
	public float duration = 0.3f;
	float factor, direction;

	public void Play (bool forward) { direction = forward ? 1 : -1; }

	void Update ()
	{
		if (direction == 0) return;
		factor += direction * Player.deltaTime / duration;
		if (factor <= 0 || factor >= 1) {
			factor = factor <= 0 ? 0 : 1;
			direction = 0;
		}
		(tweenTarget == null ? gameObject : tweenTarget).transform.localPosition = Vector3.Lerp (from, to, factor);
	}
}

/// <summary>The UI object the pointer is over (null: the 3D scene); the host sets it.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}
