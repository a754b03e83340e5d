using UnityEngine;

/// <summary>
/// On "3DRoom": takes what the Android app sends with UnitySendMessage("3DRoom", method, json).
/// </summary>
public class andriodWeb : MonoBehaviour {

	/// <summary>
	/// Set in the scene; the first is the combined outfit button.
	/// </summary>
	public GameObject[] singleBtnUIs;

	/// <summary>
	/// Body JSON from the app; RecieveScript.LateUpdate stores it as bodyparam and clears it.
	/// </summary>
	public static string jsonBodyRegisterInfo;

	public void RecieveBodyRegisterInfo (string json) {
		jsonBodyRegisterInfo = json;
	}

	/// <summary>
	/// A garment's JSON; DownLoadAssets.LateUpdate puts it on once the figure exists.
	/// </summary>
	public void RecieveSingleGoods (string json) {
		SendScript.clothType.singleGoodsJson = json;
	}
}
