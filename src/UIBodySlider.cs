using UnityEngine;

/// <summary>
/// Added per slider by UIManager.AddModelManageScript: applies the slider to the figure.
/// </summary>
public class UIBodySlider : MonoBehaviour {

	/// <summary>
	/// Target of the slider's onChange; param is the slider object.
	/// </summary>
	public void ChangBody (GameObject param) {
		ModelManage.Instance.ChangeBody (param.GetComponent<UISetBodySlider> (), param.GetComponent<UISlider> ());
	}

	/// <summary>
	/// Applies this slider's new value, after UISetBodySlider.InitVlua.
	/// </summary>
	public void Reset () {
		ChangBody (gameObject);
	}
}
