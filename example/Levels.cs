// The host's part (levels): what the editor's scenes hold, built the way the engine loads a scene.
using System.IO;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code, with parents before children and in the order Awake must
/// see them. Level0 takes the dev flag from Program; Level1 takes none.
/// </summary>
static class Levels
{
	/// <summary>Level 0, the fitting room. "Main Camera" and "GameManager" come first: Awake runs in
	/// creation order, and UIManager.Awake clears the dictionaries that the slider rows fill.</summary>
	public static void Level0 (bool dev)
	{
		// Tagged MainCamera so Camera.main finds it; the CameraOrbit on it tells presses on the UI
		// from drags in the scene.
		GameObject cam = Obj ("Main Camera", null, 0, 1, -4);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraOrbit> ();
		Obj ("GameManager", null).AddComponent<UIManager> ();

		GameObject ui = Obj ("UI Root", null);
		// The outfit button (andriodWeb.singleBtnUIs[0], the "ui1" panel) opens the garment types.
		GameObject yichu = Button ("yichuBtn", ui, "ui", "ui2", 300, -250);
		Obj ("3DRoom", null).AddComponent<andriodWeb> ().singleBtnUIs = new GameObject[] { yichu };

		GameObject pingbi = Obj ("Panel_pingbi", ui);
		Obj ("loading", pingbi).AddComponent<UILoading> ();

		GameObject types = Obj ("Panel_typeUIBtn", ui, -300, 0);
		// Three "type" buttons with keys "1" to "3", stacked down the left side: i = 1 gives y =
		// 100 and i = 3 gives y = -100. A click passes the key to SendScript.SendRequestPic.
		for (int i = 1; i <= 3; i++)
			Button ("type" + i, types, "type", "" + i, 0, 200 - 100 * i);

		GameObject window = Obj ("Window Panel", ui);
		Obj ("backgroundNull", window);
		Obj ("background1", window);
		Obj ("UIGrid", window).AddComponent<UIGrid> ();
		GameObject bar = Obj ("ScrollBar", window, 200, 0);
		UIScrollBar scrollBar = bar.AddComponent<UIScrollBar> ();
		scrollBar.barSize = 0.4f;
		ScrollEvent scrollEvent = bar.AddComponent<ScrollEvent> ();
		// EventDelegate looks up ValueChange by name on ScrollEvent when it is built, so this
		// string must match an instance method of ScrollEvent. Moving the bar then runs that
		// method through onChange.
		scrollBar.onChange.Add (new EventDelegate (scrollEvent, "ValueChange"));

		GameObject body = Obj ("canshu_body", ui, 250, 0);
		GameObject content = Obj ("Content1", body);
		// Each row takes a name, a minimum, a maximum and a start value: shengao runs from 140 to
		// 200 and starts at 160. Row places each new row 50 below the last one in the same
		// content.
		Row (content, "shengao", 140, 200, 160);
		Row (content, "yaowei", 50, 100, 68);
		Row (content, "xiongwei", 70, 110, 84);
		Row (content, "tunwei", 70, 110, 88);
		Row (content, "jiankuan", 30, 45, 37);
		// The second column sits 150 to the right of the first. Its rows start again at y = 0
		// because Row counts only Content2's children.
		content = Obj ("Content2", body, 150, 0);
		Row (content, "bichang", 40, 60, 50);
		Row (content, "datui", 40, 60, 50);
		Row (content, "tuichang", 65, 90, 76);
		Row (content, "tizhong", 35, 90, 50);

		GameObject panel = Obj ("UI_Panel", ui);
		GameObject sizes = Obj ("ClothSizeInfo", panel);
		// Each Labels call stacks its labels 30 apart from y = 0 and returns them in the order
		// named. Only the tieshi array is kept, for the banner below.
		Labels (Obj ("body", sizes), "shengao", "tizhong", "xiongwei", "yaowei", "tunwei");
		Labels (Obj ("cloth", sizes), "jiankuan", "xiuchang", "xiongwei", "yaowei", "kuchang");
		UILabel[] tieshi = Labels (Obj ("tieshi", sizes), "qunku1", "qunku2", "shangyi1", "shangyi2", "leixing");
		string[] funcs = { "liulan", "titai", "tixing", "tuo", "backMobile", "backHomePage" };
		for (int i = 0; i < funcs.Length; i++)
			Button (funcs [i], panel, "func", null, -300 + 100 * i, 280);
		string[] keys = { "ui1", "ui2", "ui3", "ClothSizeInfo" };
		for (int i = 0; i < keys.Length; i++)
			Button (i < 3 ? "btnUi" + (i + 1) : "btnClothSizeInfo", panel, "ui", keys [i], -300 + 100 * i, -280);
		Label ("clothCountLabel", panel, "0", 350, 280);

		// The banner: the background is the first child of its parent, the labels sit on it.
		GameObject flashRoot = Obj ("FlashRoot", ui, 0, 200);
		Obj ("flashBG", flashRoot);
		GameObject flashObj = Obj ("UIFlash", flashRoot);
		UIFlash flash = flashObj.AddComponent<UIFlash> ();
		flash.startVect = new Vector3 (600, 0, 0);
		flash.endVect = new Vector3 (-600, 0, 0);
		flash.needTime = 10;
		UILabel[] banner = Labels (flashObj, "label_shangyi", "label_shangyima", "label_qunku", "label_qunkuma");
		flash.label_shangyi = banner [0];
		flash.label_shangyima = banner [1];
		flash.label_qunku = banner [2];
		flash.label_qunkuma = banner [3];
		// The user labels are taken from tieshi by position: shangyi1 and shangyi2 are at indices
		// 2 and 3, and qunku1 and qunku2 at 0 and 1. The order of names in the tieshi call must
		// therefore stay as it is.
		flash.user_label_shangyi = tieshi [2];
		flash.user_label_shangyima = tieshi [3];
		flash.user_label_qunku = tieshi [0];
		flash.user_label_qunkuma = tieshi [1];

		GameObject tweens = Obj ("TweenRoot", ui);
		tweens.AddComponent<UISetPlayTween> ();
		// Each side panel moves 100 toward the centre when played forward: tweenLeft from x = -400
		// to -300 and tweenRight from 400 to 300, over the half second that Tween sets.
		Tween (Obj ("tweenLeft", tweens, -400, 0), new Vector3 (-400, 0, 0), new Vector3 (-300, 0, 0));
		Tween (Obj ("tweenRight", tweens, 400, 0), new Vector3 (400, 0, 0), new Vector3 (300, 0, 0));

		if (dev) {
			// What the development scene held: a figure and a garment placed in the editor.
			string data = Path.Combine (RepoRoot (), "stubs", "FittingService", "data");
			GameObject figure = Place (Path.Combine (data, "figure.txt"));
			GameObject top = Place (Path.Combine (data, "top1.txt"));
			figure.AddComponent<TestAnimat> ();
			test t = Obj ("test", null).AddComponent<test> ();
			t.human = figure;
			t.cloths = top;
		}
	}

	/// <summary>Level 1, the T-show: a camera and the walk's points.</summary>
	public static void Level1 ()
	{
		GameObject cam = Obj ("Main Camera", null, 0, 1, -6);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		GameObject path = Obj ("TshowPath", null);
		// p3 repeats p0, so a walk through the points in order ends where it began. The legs are 3
		// units, 2 units, and about 3.61 units from (2,0,3) back to the origin.
		Obj ("p0", path, 0, 0, 0);
		Obj ("p1", path, 0, 0, 3);
		Obj ("p2", path, 2, 0, 3);
		Obj ("p3", path, 0, 0, 0);
	}

	/// <summary>
	/// The parent is set first and localPosition after it, so x, y and z are relative to the
	/// parent. With a null parent they are world coordinates.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		UILabel label = Obj (name, parent, x, y).AddComponent<UILabel> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Labels go downward 30 apart (0, -30, -60 and so on) with empty text. The array keeps the
	/// order of the names, and no names gives an empty array.
	/// </summary>
	static UILabel[] Labels (GameObject parent, params string[] names)
	{
		UILabel[] labels = new UILabel[names.Length];
		for (int i = 0; i < names.Length; i++)
			labels [i] = Label (names [i], parent, "", 0, -30 * i);
		return labels;
	}

	/// <summary>
	/// kind and key are what UITypeButton.OnClick branches on; a null key stays null.
	/// </summary>
	static GameObject Button (string name, GameObject parent, string kind, string key, float x, float y)
	{
		GameObject go = Obj (name, parent, x, y);
		UITypeButton button = go.AddComponent<UITypeButton> ();
		button.kind = kind;
		button.key = key;
		return go;
	}

	/// <summary>A body row: a "Slider" (UISlider, UISetBodySlider with its inspector range) and a "countLabel".</summary>
	static void Row (GameObject content, string name, float min, float max, float cur)
	{
		// GetChildCount is read before Obj adds the new row, so the first row gets y = 0 and the
		// second -50. tuichang, the third row in Content2, lands at -100.
		GameObject row = Obj (name, content, 0, -50 * content.transform.GetChildCount ());
		GameObject slider = Obj ("Slider", row);
		slider.AddComponent<UISlider> ();
		// The minimum, maximum and start value go into UISetBodySlider's fields, on the same
		// object as the UISlider added just before it.
		UISetBodySlider setter = slider.AddComponent<UISetBodySlider> ();
		setter.minVlaue = min;
		setter.maxVlaue = max;
		setter.curVlaue = cur;
		// The count label is the row's second child, a sibling of "Slider", placed 120 to its
		// right.
		Label ("countLabel", row, "", 120, 0);
	}

	static void Tween (GameObject go, Vector3 from, Vector3 to)
	{
		UIPlayTween tween = go.AddComponent<UIPlayTween> ();
		// The tween moves its own object, over half a second.
		tween.tweenTarget = go;
		tween.from = from;
		tween.to = to;
		tween.duration = 0.5f;
	}

	static GameObject Place (string file)
	{
		// The whole file is read into memory and opened as a bundle, and its main asset is copied
		// into the scene.
		Object asset = AssetBundle.CreateFromMemoryImmediate (File.ReadAllBytes (file)).mainAsset;
		GameObject go = (GameObject)Object.Instantiate (asset);
		// The copy takes the asset's name, so a search by that name reaches it.
		go.name = asset.name;
		return go;
	}

	static string RepoRoot ()
	{
		DirectoryInfo dir = new DirectoryInfo (Directory.GetCurrentDirectory ());
		while (dir != null && !Directory.Exists (Path.Combine (dir.FullName, "stubs")))
			dir = dir.Parent;
		// Falls back to the current folder when no folder above holds "stubs". Started from
		// repo/example/bin, it returns repo if repo holds stubs.
		return dir == null ? Directory.GetCurrentDirectory () : dir.FullName;
	}
}
