using UnityEngine;
using System.Collections.Generic;
using SearchBones;

/// <summary>
/// Cloth hip.
/// </summary>
public class ClothHip : MonoBehaviour {

	/// <summary>
	/// The bone arr.
	/// </summary>
	private Transform[] boneArr;

	public Dictionary<string, Transform> hipDic;

	public Transform[] allBone;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
		Init();
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	void Init(){

		// Built in Start, so hipDic and allBone stay null until this object has started.
		boneArr = Search.GetBoneTranArr (transform.transform);
        hipDic = Search.GetBoneDic(boneArr);

		RecordAllBone ();
		gameObject.AddComponent<FixShader> ();
	}

	/// <summary>
	/// Records all bone.
	/// </summary>
	void RecordAllBone(){
		Transform modelBone;
		// Bones are looked up under a child named Bip001. Without it the garment is never matched
		// to the body.
		modelBone = transform.Find("Bip001");
		if (null == modelBone) {
			Debug.LogError ("衣服的 Bip001未找到对象");
			return;
		}

		allBone = modelBone.GetComponentsInChildren<Transform> ();

		StartMatchBone ();
	}

	/// <summary>
	/// Starts the match bone.
	/// </summary>
	void StartMatchBone(){

		// Passes every Transform under Bip001, Bip001 itself included, to ModelManage for
		// matching.
		ModelManage.Instance.MatchBonePoint(allBone);

	}

	/// <summary>
	/// Deletes the load model.
	/// </summary>
	public void DeleteLoadModel(GameObject go){
		
		ClothHip clothhip = go.GetComponent<ClothHip>();
		
		// go must carry a ClothHip whose allBone is filled. The bones are destroyed first, then
		// the root. A bone whose parent went first is already gone and is skipped.
		for (int i = 0; i < clothhip.allBone.Length; i++) {
			
			if (clothhip.allBone [i] != null) {
				DestroyImmediate (clothhip.allBone [i].gameObject);
			}
			
		}
		DestroyImmediate (go);
		
	}
}
