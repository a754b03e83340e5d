// Stand-in for the iTween library: MoveTo along a path and ValueTo, with linear easing, Stop, and the editor
// gizmo drawing calls (which draw nothing here).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	Vector3[] points;
	float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) h [args [i]] = args [i + 1];
		return h;
	}

	/// <summary>Moves target through the path's points, at an even speed, over "time" seconds.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Transform[] path = (Transform[])args ["path"];
		iTween t = target.AddComponent<iTween> ();
		t.args = args;
		t.points = Array.ConvertAll (path, p => p.position);
	}

	/// <summary>Sends onupdate the value going from "from" to "to" over "time" seconds.</summary>
	public static void ValueTo (GameObject target, Hashtable args) { target.AddComponent<iTween> ().args = args; }

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop ()
	{
		foreach (GameObject root in Player.Roots ())
			foreach (iTween t in root.GetComponentsInChildren<iTween> ()) DestroyImmediate (t);
	}

	public static void DrawLine (Transform[] line, Color color) { }
	public static void DrawPath (Transform[] path, Color color) { }

	void Update ()
	{
		elapsed += Player.deltaTime;
		float t = Math.Min (1, elapsed / Convert.ToSingle (args ["time"]));
		if (points != null) Move (t);
		else gameObject.SendMessage ((string)args ["onupdate"], Convert.ToSingle (args ["from"]) + (Convert.ToSingle (args ["to"]) - Convert.ToSingle (args ["from"])) * t);
		if (t < 1) return;
		DestroyImmediate (this);
		if (args.ContainsKey ("oncomplete")) gameObject.SendMessage ((string)args ["oncomplete"]);
	}

	void Move (float t)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += (points [i] - points [i - 1]).magnitude;
		float along = t * total;
		for (int i = 1; i < points.Length; i++) {
			Vector3 segment = points [i] - points [i - 1];
			if (along <= segment.magnitude || i == points.Length - 1) {
				transform.position = points [i - 1] + segment.normalized * Math.Min (along, segment.magnitude);
				if (args ["orienttopath"] is bool && (bool)args ["orienttopath"] && segment.magnitude > 0) transform.rotation = Quaternion.LookRotation (segment);
				return;
			}
			along -= segment.magnitude;
		}
	}
}
