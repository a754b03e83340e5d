/*
 * Builds and clears a grid of clothing thumbnails. Awake finds the "UIGrid" scene object and its
 * UIGrid component and keeps both in static fields, which the static delete methods also use.
 * UILoadPic records the cloth count in UIManager.receivePicCount and asks DownLoadAssets for the
 * first entry's ui_url texture. StartMathPicShowUI turns a loaded texture into a grid cell: it
 * instantiates the "item" prefab under the grid, names it, assigns the texture, registers a
 * "model" click and flags the grid for layout.
 */
using UnityEngine;
using LitJson;

public class UIClothLoad : MonoBehaviour {
	/// <summary>
	/// Static so the static DeleteLoadedPicObj overloads can reach the grid; Init overwrites both
	/// fields each time an instance wakes.
	/// </summary>
	static GameObject ngui_grid;
	static UIGrid ngui_ui_grid;
	JsonData jsonDates;

	public int curIndex;



	// Use this for initialization
	public void Awake () {
		Init ();
	}

	void Init () {
		ngui_grid = GameObject.Find ("UIGrid");
		if (null == ngui_grid) {
			Debug.LogError ("UIGrid 对象未找到！！");
		}
		ngui_ui_grid = ngui_grid.GetComponent<UIGrid> ();
		if (null == ngui_ui_grid) {
			Debug.LogError ("UIGrid 脚本未找到！！");
		}
	}

	public void ReUIPosition(Texture _texture, string picName){
		GameObject obj = NGUITools.AddChild (ngui_grid, Resources.Load("item") as GameObject);
		obj.name = picName;
		UITexture uit = obj.GetComponent<UITexture> ();
		if (null == _texture) {
			Debug.LogError("图片加载失败!!");
		}
		uit.mainTexture = _texture;
		UITypeButton.AddBtnEventClick(obj,"model");

		// repositionNow makes UIGrid lay out its children on its next update rather than at once.
		ngui_ui_grid.repositionNow = true;
	}

	public void ReUIPosition(Texture _texture, ClothModelMapPicInfo _info){
		GameObject obj = NGUITools.AddChild (ngui_grid, Resources.Load("item") as GameObject);
		obj.name = _info.mod_url;
		UITexture uit = obj.GetComponent<UITexture> ();
		if (null == _texture) {
			Debug.LogError("图片加载失败!!");
		}
		uit.mainTexture = _texture;

		// The item carries its goods and model data on a UIPictureInfo component, and its name is
		// set to mod_url.
		UIPictureInfo ui = obj.AddComponent<UIPictureInfo>();
		ui.goods_id = _info.goods_id;
		ui.type = _info.type;
		ui.mod_id = _info.mod_id;
		ui.ui_url = _info.ui_url;
		ui.mod_url = _info.mod_url;
		UITypeButton.AddBtnEventClick(obj,"model");

		ngui_ui_grid.repositionNow = true;
	}

	public void StartMathPicShowUI(Texture _pic, string _name){
		ReUIPosition (_pic, _name);
	}

	public void StartMathPicShowUI(Texture _pic, ClothModelMapPicInfo _info){
		ReUIPosition (_pic, _info);
	}

	public static void DeleteLoadedPicObj(int index){
		GameObject obj = ngui_grid.transform.GetChild (index).gameObject;
		if (obj == null) {
			return;
		}
		GameObject.DestroyImmediate (obj);
		ngui_ui_grid.Reposition ();
	}
	public static void DeleteLoadedPicObj(){
		Transform[] tfs = ngui_grid.GetComponentsInChildren<Transform> ();
		// GetComponentsInChildren includes the grid's own Transform at index 0, so starting at 1
		// destroys only the descendants and keeps the grid.
		for (int i=1; i<tfs.Length; i++) {
			GameObject.DestroyImmediate(tfs[i].gameObject);
			ngui_ui_grid.Reposition();
		}
	}

	public void UILoadPic(string json){
		UIManager.receivePicCount = HumanUserControlInfo.clothInfo.Count;
		curIndex = 0;
		StartLoadPic (0);
	}

	public void StartLoadPic(int index){
		if (HumanUserControlInfo.clothInfo.Count == 0) {
			return;
		}
		// index must be below clothInfo.Count; only an empty list is checked.
		ClothModelMapPicInfo _info = HumanUserControlInfo.clothInfo[index];
		string ui_url = _info.ui_url;
		DownLoadAssets.instance.GetTextrueObject (ui_url);
	}


}
