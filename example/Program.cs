// The host's part: stands in for the engine's scene loading and frame loop; typed commands drive the frames.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads one command per line from standard input and turns it into input state and frames. Main
/// loads level 0 before the first command.
/// </summary>
static class Program
{
	/// <summary>
	/// Every press, tap and drag starts at this screen point, and a drag moves away from it.
	/// </summary>
	static readonly Vector3 point = new Vector3 (400, 300, 0);
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static int Main (string[] args)
	{
		bool dev = Array.IndexOf (args, "--dev") >= 0;
		// Levels are registered in index order, so Level0 is level 0 and Level1 is level 1. The
		// lambda carries the --dev flag into Level0 each time level 0 is built.
		Player.AddLevel (() => Levels.Level0 (dev));
		Player.AddLevel (Levels.Level1);
		Application.LoadLevel (0);

		string line;
		// Player.quit is checked before reading, so a command that quits ends the loop without
		// reading further. The end of input also ends it.
		while (!Player.quit && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0)
				continue;
			try {
				Run (line);
			} catch (Exception e) {
				// A failing command prints its exception type and message, and the loop goes on to
				// the next line.
				Console.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message);
			}
		}
		if (Player.quit)
			Console.WriteLine ("quit");
		return 0;
	}

	static void Run (string line)
	{
		int space = line.IndexOf (' ');
		// The command is the text before the first space. rest is everything after it, trimmed,
		// and words splits rest on spaces, dropping empty pieces.
		string cmd = space < 0 ? line : line.Substring (0, space);
		string rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
		string[] words = rest.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;

		if (cmd == "wait" && words.Length == 1) {
			// Seconds become whole frames, rounded. With a frame step of 0.02 s, "wait 0.5" gives
			// 25 frames, and anything under half a step gives none.
			int frames = (int)Math.Round (double.Parse (words [0], inv) / Player.deltaTime);
			for (int i = 0; i < frames; i++)
				Frame ();
		} else if (cmd == "click" && rest != "") {
			// A UI object first: a thumbnail and the garment it put on share a name.
			GameObject ui = GameObject.Find ("UI Root");
			Transform button = ui == null ? null : Search (ui.transform, rest);
			GameObject go = button != null ? button.gameObject : Find (rest);
			if (go == null)
				return;
			// With hoveredObject set, CameraOrbit counts the press as a UI press and does not
			// orbit. OnClick is sent between the press frame and the release frame, and the hover
			// is cleared afterwards.
			UICamera.hoveredObject = go;
			Player.MouseDown (point);
			Frame ();
			go.SendMessage ("OnClick");
			Player.MouseUp ();
			Frame ();
			UICamera.hoveredObject = null;
		} else if (cmd == "tap" && rest == "") {
			// With no hovered object, the press counts as a scene press.
			UICamera.hoveredObject = null;
			Player.MouseDown (point);
			Frame ();
			Player.MouseUp ();
			Frame ();
		} else if (cmd == "drag" && words.Length == 2) {
			float dx = float.Parse (words [0], inv), dy = float.Parse (words [1], inv);
			UICamera.hoveredObject = null;
			Player.MouseDown (point);
			Frame ();
			// The drag takes five steps of one frame each: "drag 100 0" moves the pointer to x =
			// 420, 440, 460, 480 and 500. At CameraOrbit's speed of 0.5, each step turns the
			// camera 10 degrees.
			for (int i = 1; i <= 5; i++) {
				Player.MouseMove (new Vector3 (point.x + dx * i / 5, point.y + dy * i / 5, 0));
				Frame ();
			}
			Player.MouseUp ();
			Frame ();
		} else if (cmd == "slide" && words.Length >= 2) {
			// The value is the last word and the name is everything before it, so a name may hold
			// spaces. words.Length >= 2 makes cut positive.
			int cut = rest.LastIndexOf (' ');
			GameObject go = Find (rest.Substring (0, cut).Trim ());
			if (go == null)
				return;
			UISlider slider = go.GetComponent<UISlider> ();
			// Accepts either the slider object itself or a body row whose child "Slider" holds it,
			// as Levels.Row builds them.
			if (slider == null && go.transform.Find ("Slider") != null)
				slider = go.transform.Find ("Slider").GetComponent<UISlider> ();
			if (slider == null) {
				Console.WriteLine ("no slider: " + go.name);
				return;
			}
			// UISlider clamps the value to 0..1 and runs onChange only when the value changes, so
			// setting the same value again runs nothing.
			slider.value = float.Parse (rest.Substring (cut + 1), inv);
			Frame ();
		} else if (cmd == "key" && words.Length == 1 && Enum.TryParse (words [0], true, out key)) {
			Player.KeyDown (key);
			Frame ();
		} else if (cmd == "send" && words.Length >= 2) {
			// The split makes at most three parts, so the argument keeps its inner spaces. Without
			// an argument the message is sent with null.
			string[] parts = rest.Split (new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = Find (parts [0]);
			if (go == null)
				return;
			go.SendMessage (parts [1], parts.Length > 2 ? parts [2].Trim () : null);
			Frame ();
		} else if (cmd == "show") {
			Console.WriteLine ("level " + Application.loadedLevel);
			if (rest == "") {
				foreach (GameObject root in Player.Roots ())
					Show (root.transform, 0);
			} else {
				Transform t = null;
				// Roots are searched in order and the first match wins, inactive objects included.
				foreach (GameObject root in Player.Roots ())
					if (t == null)
						t = Search (root.transform, rest);
				if (t == null)
					Console.WriteLine ("not found: " + rest);
				else
					Show (t, 0);
			}
		} else {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	static void Frame ()
	{
		// After quit, further frames are skipped, so the rest of a wait does nothing.
		if (!Player.quit)
			Player.Frame ();
	}

	/// <summary>An active object by name (GameObject.Find), or by a path "object/child/...".</summary>
	static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		int slash = name.IndexOf ('/');
		// A path is tried only when the whole name is not found and the slash is not the first
		// character. "canshu_body/Content1" finds canshu_body, then Content1 under it.
		if (go == null && slash > 0 && GameObject.Find (name.Substring (0, slash)) != null) {
			Transform t = GameObject.Find (name.Substring (0, slash)).transform.Find (name.Substring (slash + 1));
			go = t == null ? null : t.gameObject;
		}
		if (go == null)
			Console.WriteLine ("not found: " + name);
		return go;
	}

	/// <summary>The first object named so under t, depth first, inactive ones too (for show).</summary>
	static Transform Search (Transform t, string name)
	{
		// Searches depth first in child order, checking the node itself before its children, and
		// stops at the first match.
		if (t.name == name)
			return t;
		Transform found = null;
		for (int i = 0; found == null && i < t.GetChildCount (); i++)
			found = Search (t.GetChild (i), name);
		return found;
	}

	/// <summary>One line per object: name | active | tag | pos | scale | parent [| label] [| clip] [| rot] [| renderer=off].</summary>
	static void Show (Transform t, int depth)
	{
		GameObject go = t.gameObject;
		// Indents two spaces for each level of depth.
		string line = new string (' ', 2 * depth) + go.name + " | " + (go.activeSelf ? "active" : "inactive")
			+ " | " + go.tag + " | pos=" + Vec (t.localPosition) + " | scale=" + Vec (t.localScale)
			+ " | parent=" + (t.parent == null ? "-" : t.parent.name);
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null)
			line += " | label=\"" + label.text + "\"";
		Animation anim = go.GetComponent<Animation> ();
		if (anim != null && anim.currentClip != null)
			line += " | clip=" + anim.currentClip;
		// Rotation is shown only when it is not zero.
		if (t.localRotation.eulerAngles != Vector3.zero)
			line += " | rot=" + Vec (t.localRotation.eulerAngles);
		if (go.GetComponent<Renderer> () != null && !go.GetComponent<Renderer> ().enabled)
			line += " | renderer=off";
		Console.WriteLine (line);
		for (int i = 0; i < t.GetChildCount (); i++)
			Show (t.GetChild (i), depth + 1);
	}

	static string Vec (Vector3 v)
	{
		// Prints two decimals in the invariant culture: (0, 1, -4) prints as 0.00,1.00,-4.00.
		return v.x.ToString ("F2", inv) + "," + v.y.ToString ("F2", inv) + "," + v.z.ToString ("F2", inv);
	}
}
