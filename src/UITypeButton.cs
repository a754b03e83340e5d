using UnityEngine;

/// <summary>
/// Click handler of the garment thumbnails and the scene's buttons; kind says what a click does.
/// </summary>
public class UITypeButton : MonoBehaviour {

	/// <summary>
	/// "model" thumbnail, "type" garment-type button, "func" function button, "ui" panel button.
	/// </summary>
	public string kind;
	/// <summary>
	/// The type code of a "type" button, the panel key of a "ui" button.
	/// </summary>
	public string key;

	/// <summary>
	/// Makes obj a clickable button of that kind.
	/// </summary>
	public static void AddBtnEventClick (GameObject obj, string kind) {
		UITypeButton btn = obj.AddComponent<UITypeButton> ();
		btn.kind = kind;
	}

	void OnClick () {
		GameObject obj = gameObject;
		if (kind == "model") {
			ModelManage.Instance.LoadClothModel (obj);
		} else if (kind == "type") {
			// Opens the garment window empty and rewound, then asks for this type's list.
			UIManager.cothTypeBtn = key;
			UIManager.UIGOTO ("ui3", ref obj);
			UIClothLoad.DeleteLoadedPicObj ();
			ScrollEvent.SetfillAmount (0);
			UIManager.tishishagnping (false);
			SendScript.SendRequestPic (key);
		} else if (kind == "func") {
			UIManager.UIFunc (obj);
		} else if (kind == "ui") {
			UIManager.UIGOTO (key, ref obj);
		}
	}
}
