/*
 * Static state shared by the fitting code: the loaded human model, its animation controller, the
 * garment list and UI flags. ResetHuman needs humanObj set; it puts the model at the origin with
 * zero rotation and starts the default looping animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Human user control info.
/// </summary>
public class HumanUserControlInfo : MonoBehaviour {

	public static GameObject humanObj;
	public static string humanName = "HumanModel";
	public static AnimControl _anim = new AnimControl() ;
	public static bool isRequit = true;
	
	public static List<ClothModelMapPicInfo> clothInfo;

	public static int clothCount = 0;

	public static UILabel clothCountLabl;

	public static bool isSingleBtn = true;

	public static Dictionary<string, List<Transform>> recordBonePos = new Dictionary<string, List<Transform>>();

	public static Texture2D bgTexture = null;

	/// <summary>
	/// Reste the human position.
	/// </summary>
	public static void ResetHuman(){

		humanObj.transform.position = Vector3.zero;

		Quaternion qu = new Quaternion();
		qu.eulerAngles = Vector3.zero;
		humanObj.transform.rotation = qu;

		Animation anim = humanObj.GetComponent<Animation> ();
		
		// A new controller is built here, so it holds no Animation reference or toggle state from
		// before.
		_anim = new AnimControl ();
		_anim.PlayAnima (anim, 0);
		ModelManage.Instance.HumanModeMap (humanObj);
		
	}
	
}
