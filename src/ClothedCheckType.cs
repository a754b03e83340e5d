using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Clothed check type.
/// </summary>
public class ClothedCheckType : MonoBehaviour{

	/// <summary>
	/// The type of the clothed check.
	/// </summary>
	private string goods_id;
	private string type;
	private string mod_id;
	private string ui_url;
	private string mod_url;
	private string type_name;

	//将生成的模型放进数组，避免重复生成。
	public Dictionary<string, GameObject> clothObjByStyle = new Dictionary<string, GameObject>();

	/// <summary>
	/// The lastCloth style.
	/// </summary>
	private string lastMod_url;
	private string lastModType;
	private string lastClothType;

	/// <summary>
	/// The single goods json.
	/// </summary>
	public string singleGoodsJson;

	/// <summary>
	/// Maps a worn garment's mod_url to the tag of its model. Entries are added in GetInfoBymodel
	/// and removed when that garment comes off.
	/// </summary>
	public Dictionary<string , string> modURLBYModelType = new Dictionary<string, string>();


	/// <summary>
	/// Clothe info.
	/// </summary>
	/// <param name="jsonStr">Json string.</param>
	public void ClothTypeInfo(string jsonStr){

		JsonData jd = JsonMapper.ToObject(jsonStr);

		UIPictureInfo uipicInfo = new UIPictureInfo();

		goods_id = !jd.ContainsKey ("goods_id") || jd ["goods_id"] == null ? string.Empty : jd ["goods_id"].ToString ();
		type = !jd.ContainsKey ("type") || jd ["type"] == null ? string.Empty : jd ["type"].ToString ();
		mod_id = !jd.ContainsKey ("mod_id") || jd ["mod_id"] == null ? string.Empty : jd ["mod_id"].ToString ();
		ui_url = !jd.ContainsKey ("ui_url") || jd ["ui_url"] == null ? string.Empty : jd ["ui_url"].ToString ();
		mod_url = !jd.ContainsKey ("mod_url") || jd ["mod_url"] == null ? string.Empty : jd ["mod_url"].ToString ();
		type_name = !jd.ContainsKey ("type_name") || jd ["type_name"] == null ? string.Empty : jd ["type_name"].ToString ();

		uipicInfo.goods_id = goods_id;
		uipicInfo.type = type;
		uipicInfo.mod_id = mod_id;
		uipicInfo.ui_url = ui_url;
		uipicInfo.mod_url = mod_url;
		uipicInfo.type_name = type_name;

		// Both the JSON path and the button path end in CheckDownObj, which decides between
		// loading and removing.
		CheckDownObj (type, mod_url);


	}
	/// <summary>
	/// hadle the clothBtn  event .
	/// </summary>
	/// <param name="btnObj">Button object.</param>
	public void ChuliBtn(GameObject btnObj){

		UIPictureInfo uipicInfo = btnObj.GetComponent <UIPictureInfo>();

		if(uipicInfo == null){
			Debug.LogError("数据为空，未进行保存");
			return;
		}
		//字段初始化

		goods_id = uipicInfo.goods_id;
		type = uipicInfo.type;
		mod_id = uipicInfo.mod_id;
		ui_url = uipicInfo.ui_url;
		mod_url = uipicInfo.mod_url;
		type_name = uipicInfo.type_name;



		CheckDownObj (type, mod_url);


	}

	/// <summary>
	/// Gets the info bymodel.
	/// </summary>
	public void GetInfoBymodel(GameObject obj){

		UIPictureInfo uipicinfo =  obj.AddComponent<UIPictureInfo>();

		uipicinfo.goods_id = goods_id;
		uipicinfo.type = type;
		uipicinfo.mod_id = mod_id;
		uipicinfo.ui_url = ui_url;
		uipicinfo.mod_url = mod_url;
		// type_name comes from the model's tag rather than the JSON, because the tag decides which
		// garments clash.
		uipicinfo.type_name = obj.tag;

		CheckModelType (obj);

		// The first entry for a URL wins, and a repeat load keeps it.
		if (!modURLBYModelType.ContainsKey (mod_url)) {
			modURLBYModelType.Add (mod_url, obj.tag);
		}

	}

	/// <summary>
	/// Checks the down object.
	/// </summary>
	private void CheckDownObj(string btnType, string modURL){

		// Clicking a worn URL takes it off, and a new URL downloads it. For example, A then A
		// removes A, while A then B of the same type loads B.
		if (lastClothType != btnType) {
			if (lastMod_url != modURL) {
				bool isContainModURL = modURLBYModelType.ContainsKey (modURL);
				if (isContainModURL) {
					ClearSomeClothType (modURLBYModelType [modURL]);
					modURLBYModelType.Remove (modURL);
					// This returns before lastClothType is updated, so the removed garment's type
					// still counts as the last one.
					return;
				}
				DownLoadAssets.instance.GetModelGameObject (modURL);
				lastMod_url = modURL;
				
			}
			lastClothType = btnType;
		}else {
			// A URL whose download failed isn't worn, so clicking it again downloads it again.
			if(lastMod_url != modURL || !modURLBYModelType.ContainsKey(modURL)){
				DownLoadAssets.instance.GetModelGameObject(modURL);
				lastMod_url = modURL;
			}else{
				ClearSomeClothType(modURLBYModelType[modURL]);
				modURLBYModelType.Remove(modURL);
				// Cleared so that a third click on the same garment downloads it again.
				lastMod_url = null;
			}
		}

	}
	/// <summary>
	/// Checks the type of the model.
	/// </summary>
	public void CheckModelType(GameObject obj){

		string styleStr = obj.tag;

		// Untagged models are not tracked or counted, so clashes in this class never remove them.
		if (styleStr != "Untagged") {
			// Clashing garments are removed before this tag is recorded, so the ContainsKey check
			// below sees the slot as free.
			ManageModelType (styleStr);
			bool ok = clothObjByStyle.ContainsKey (styleStr);
			if(!ok){
				clothObjByStyle.Add (styleStr, obj);
				UIManager.ShowClothCount (1);
			}
		}


	}
	/// <summary>
	/// Manages the type of the model.
	/// </summary>
	/// <param name="type">Type.</param>
    public void ManageModelType(string type){
        // The keys are copied first because ClearSomeClothType removes entries during the loop.
        List<string> keyList = new List<string>(clothObjByStyle.Keys);
        foreach (string typeName in keyList)
        {

            //判断上装、下装、全身互斥
			if (type.Contains (typeName)) {
			
				CheckContainModURLModelType (typeName);
				ClearSomeClothType (typeName);
			
			}
			
            if (typeName.Contains(type))
            {
			
				CheckContainModURLModelType (typeName);
                ClearSomeClothType(typeName);
			
            }

			
			// Any two tags that both contain "S" also clash.
			if (type.Contains("S"))
			{
				if(typeName.Contains("S")){

					CheckContainModURLModelType (typeName);
					ClearSomeClothType (typeName);

				}else{
					continue;
				}
			}
        }

    }

	/// <summary>
	/// Checks the contain mod_url model type.
	/// </summary>
	/// <param name="type">Type.</param>
	private void CheckContainModURLModelType(string type){

		//检查是否已经包含此类型
		if (clothObjByStyle.ContainsKey (type)) {
			
			// The model's name is the mod_url it was loaded from. Removing that entry lets the
			// same URL be downloaded again later.
			string modURLStr = clothObjByStyle [type].name;

			bool containModURL = modURLBYModelType.ContainsKey (modURLStr);

			if (containModURL) {
				ClearSomeClothType (modURLBYModelType [modURLStr]);
				modURLBYModelType.Remove (modURLStr);
			}

		}
	}

	/// <summary>
	/// Clears the some cloth type.
	/// </summary>
	/// <returns><c>true</c>, if some cloth type was cleared, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool ClearSomeClothType(string type){
		
		if (clothObjByStyle.ContainsKey(type))
		{
			GameObject obj = clothObjByStyle[type];
			// Destroyed immediately so the old model is gone before the new garment is recorded.
			DestroyImmediate (obj);
			UIManager.ShowClothCount (-1);
			clothObjByStyle.Remove(type);
			return true;
		}
		return false;
		
	}

	/// <summary>
	/// Clears the dic.
	/// </summary>
	public void ClearDic(){
		
		// Worn models in clothObjByStyle are kept. Only the URL map and the memory of the last
		// click are reset.
		modURLBYModelType.Clear ();
		lastClothType = null;
		lastMod_url = null;
		
	}
}
