/***
* 新加UI储存方式
* 用于应对按钮点击UI的方式
*/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Static hub for the fitting-room UI: it adds the helper components, registers panels and labels
/// in lookup tables, turns saved body JSON into slider and label values, and keeps the worn-cloth
/// counter.
/// </summary>
public class UIManager : MonoBehaviour {

	//由某个界面，到其他界面的过程，UI改变的状态
	//主要用于设置按钮的状态，现只用于控制登录界面的状态
	public enum UIProcess
		{
			START,
			ASSETSLOADING,
		ASSETSLOADED,
		BODYPARAM,
		PAIZHAO,
		SHARE,
		}
	/// <summary>
	/// Only this default assignment is in the shown code.
	/// </summary>
	public static UIProcess uiProcess = UIProcess.START;
	
	GameObject gameUI;
	
	public static GameObject loadClothsUI;
	
	static GameObject canshu_body;
	
	/**	<套装>的按钮，整合到一个按钮中*/
	public static GameObject yichu;
	
	static GameObject ClothSizeInfo;
	
	//"body","cloth","tieshi"
	public static Dictionary<string,string> bodyInfoDic;


	/// <summary>
	/// Parsed body JSON from AnalysisBodyInfo; SaveBodyParam writes edited values back into it
	/// under the JSON field names.
	/// </summary>
	static JsonData jsonDate;

	//响应某些控件的UI控制
	public static UIClothLoad uiClothload;

	public static CameraOrbit cameraOrbit;
	
	//鼠标状态手势
	GameObject fingergestures;
	
	static GameObject gameManager;


	/**	<上一个UI对象>*/
	static GameObject lastUIObj = null;
	/**	<UI状态键值对>*/
	public static Hashtable uiStateHash = new Hashtable();
	
	/// <summary>
	/// Set by UIClothLoad.UILoadPic to the number of cloth entries.
	/// </summary>
	public static int receivePicCount = 0;

	public static bool isLoadedClothModel = false;
	
	/**	<记录点击的按钮名称,用于剔除默认服装>*/
	public static string cothTypeBtn = null;
	
	/**	<记录上一点击的按钮名称,用于剔除默认服装>*/
	public static string lastClothType = null;


	/**	<按钮状态记录>*/
	static Dictionary<string, bool> btnPressDic = new Dictionary<string, bool>();
	/**	<身体比例的数值数据>*/
	public static Dictionary<string,Transform> bodyPosDic = new Dictionary<string, Transform>();
	/**	<用于显示试衣效果数值>*/
	public static Dictionary<string,UILabel> bodyUserInfoDic = new Dictionary<string, UILabel>();

	/// <summary>
	/// Cleared by SaveBodyParam().
	/// </summary>
	public static string bodyInfo = null;

	/// <summary>
	/// Overlay toggled by IsLoadAssets.
	/// </summary>
	public static GameObject pingbi;


	public static UIFlash uiFlash;

	public static GameObject nullAny;
	public static GameObject Any;


	/// <summary>
	/// Maps bodyInfoDic keys such as "shengao" to JSON field names such as "mod_height"; filled in
	/// AnalysisBodyInfo.
	/// </summary>
	static Dictionary<string, string> myBodyKeyName = new Dictionary<string, string>();

	// Use this for initialization
	void Awake () {
		isLoadedClothModel = false;
		// Static collections outlive a scene reload, so they are emptied first; this must precede
		// InitUI, whose Hashtable.Add calls throw on a repeated key.
		InitDic ();
		cameraOrbit = Camera.main.camera.GetComponent<CameraOrbit>();
		// Unity runs an added component's Awake during AddComponent when the object is active, so
		// UIClothLoad finds its grid here.
		gameObject.AddComponent<DownLoadAssets> ();
		gameObject.AddComponent<SearchBones.Search> ();

		ModelManage mm = gameObject.GetComponent<ModelManage> ();
		// Added only when absent so the object never gets two ModelManage components.
		if (null == mm) {
			gameObject.AddComponent<ModelManage>();
		}

		uiClothload = gameObject.AddComponent<UIClothLoad> ();
		gameObject.AddComponent<RecieveScript> ();
	}

	void Start () {

		InitUI ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			// Space attaches the body-slider handlers through AddModelManageScript.
			AddModelManageScript ();
		}


	}

	/// <summary>
	/// Registers the panels under "ui1", "ui2", "ui3", "bodychangeUI" and "ClothSizeInfo" in
	/// uiStateHash, then opens "ui1".
	/// </summary>
	void InitUI () {
		pingbi = GameObject.Find ("Panel_pingbi");
		pingbi.SetActive (false);
		
		gameManager = GameObject.Find ("GameManager");
		
		// yichu is element 0 of andriodWeb.singleBtnUIs on the "3DRoom" object.
		yichu = GameObject.Find ("3DRoom").GetComponent<andriodWeb>().singleBtnUIs[0];
		if (null == yichu) {
			Debug.LogError ("yichu对象为空，未找到");
		} else {
			uiStateHash.Add ("ui1", yichu);
		}
		
		gameUI = GameObject.Find ("Panel_typeUIBtn");
		if (null == gameUI) {
			Debug.LogError ("Panel_typeUIBtn对象为空，未找到!!");
		}
		// Hashtable.Add stores null values too, so a missing panel turns into a null lookup in
		// UIGOTO.
		uiStateHash.Add ("ui2", gameUI);
		
		
		loadClothsUI = GameObject.Find ("Window Panel");
		if (null == loadClothsUI) {
			Debug.LogError ("Window Panel对象为空，未找到!!");
		}
		uiStateHash.Add ("ui3", loadClothsUI);
		
		canshu_body = GameObject.Find ("canshu_body");
		if (null == canshu_body) {
			Debug.LogError ("canshu_body 物体未找到！！");
		}
		uiStateHash.Add ("bodychangeUI", canshu_body);
		
		// Transform.Find matches direct children by name, including inactive ones.
		ClothSizeInfo = GameObject.Find ("UI_Panel").transform.Find ("ClothSizeInfo").gameObject;

		// Needs ClothSizeInfo, assigned just above.
		InitTieShi ();

		uiStateHash.Add ("ClothSizeInfo", ClothSizeInfo);
		
		//界面刚启动时开启的UI
		lastUIObj = yichu;
		UIGOTO ("ui1", ref lastUIObj);
		
		if (null == fingergestures) {
			fingergestures = GameObject.Find ("FingerGestures");
		}

		// Shown and hidden as a pair by tishishagnping.
		nullAny = loadClothsUI.transform.Find ("backgroundNull").gameObject;
		Any = loadClothsUI.transform.Find ("background1").gameObject;

		// Shared label refreshed by ShowClothCount, ResetUIClothCount and ZeroUIClothCount.
		HumanUserControlInfo.clothCountLabl = GameObject.Find ("clothCountLabel").GetComponent<UILabel> ();
		uiFlash = GameObject.Find ("UIFlash").GetComponent<UIFlash> ();
	}

	/**	<UI字典数据初始化>*/
	void InitDic () {
		cothTypeBtn = null;
		lastClothType = null;
		
		UserClothsInfo.colthSizeDic ();
		
		uiStateHash.Clear ();
		
		btnPressDic.Clear ();
		
		bodyPosDic.Clear ();
		
		bodyUserInfoDic.Clear ();
	}
	/**	<初始化体型、服装尺寸、试衣效果三个界面选项的数据>*/
	void InitTieShi () {
		// Each child label is stored under the group name plus its own name; a "qunku2" child
		// under "tieshi" becomes "tieshiqunku2", the key SetUserInfo() reads.
		Transform tran = ClothSizeInfo.transform.Find ("body");
		GetUserInfo (tran, "body");
		
		tran = ClothSizeInfo.transform.Find ("cloth");
		GetUserInfo (tran, "cloth");
		
		tran = ClothSizeInfo.transform.Find ("tieshi");
		GetUserInfo (tran, "tieshi");
	}
	
	/**	<添加ModelManage组件的函数>*/
	public static void AddModelManageScript () {
		// Adds ModelManage to GameManager if missing, then for each registered body part puts a
		// UIBodySlider on its "Slider" child and has the UISlider's onChange call ChangBody; each
		// call adds one more component and delegate per entry.
		ModelManage mm = gameManager.GetComponent<ModelManage>();
		if (mm == null) {
			gameManager.AddComponent<ModelManage>();
		}
		
		foreach (KeyValuePair<string, Transform> kvp in bodyPosDic) {
			Transform slider = kvp.Value;
			slider = slider.Find ("Slider");
			if (null == slider) {
				Debug.LogError (slider.name + "的Slider不存在");
			}
			UISlider uis = slider.gameObject.GetComponent<UISlider> ();
			
			UIBodySlider uibs = slider.gameObject.AddComponent<UIBodySlider> ();
			EventDelegate ed = new EventDelegate (uibs, "ChangBody");
			// When built from a target and method name, EventDelegate sizes parameters from
			// ChangBody's signature; slot 0 is bound by name to "param" on the slider's
			// GameObject.
			ed.parameters[0] = new EventDelegate.Parameter (uibs.gameObject, "param");
			
			uis.onChange.Add (ed);

		}
	}
	
	/**	<获取试调界面中的Label信息，并存储字典数据>*/
	void GetUserInfo (Transform tran, string type) {
		Transform tsfs = null;
		UILabel uil = null;
		for (int i=0; i<tran.GetChildCount(); i++) {
			tsfs = tran.GetChild (i);
			uil = tsfs.GetComponent<UILabel> ();
			if (null == tsfs) {
				Debug.LogError ("未找到");
			}
			if (null == uil) {
				Debug.LogError ("未找到");
			}
			// Dictionary.Add throws if two children in one group share a name.
			bodyUserInfoDic.Add (type+tsfs.name, uil);
		}
	}
	/**	<设置箭头旁边的数值>*/
	void SetUserInfo (string type) {
		if (type == "body") {
			
		}
	}
	
	/**	<推模型重置所有数值对象的UI值>*/
	public static void InitSliderBodyEvent () {
		// Each child of Content1 and Content2 gets -1, which UISetBodySlider.InitVlua reads as
		// "restore the initial value".
		Transform tran = canshu_body.transform.Find ("Content1");
		ResetBodyParam (tran);
		
		tran = canshu_body.transform.Find ("Content2");
		ResetBodyParam (tran);
	}
	/**	<官网ID读取时，重置所有数值对象的UI值>*/
	private static void ResetBodyParam (Transform curTran) {
		int count = curTran.GetChildCount ();
		for (int i=0; i<count; i++) {
			Transform tran = curTran.GetChild (i);
			
			if (null == tran) {
				Debug.LogError ("slider未找到");
			}
			SetBodyParam (tran, -1);
		}
	}
	/**	<为单个数值对象重置为执行值>*/
	public static void SetBodyParam (Transform tran, float _value) {
		UISetBodySlider uisb = null;
		UIBodySlider uibs = null;
		
		Transform tsf = tran.Find ("Slider");
		
		if (null == tsf) {
			Debug.LogError ("slider对象为找到!!");
		}
		uisb = tsf.GetComponent<UISetBodySlider> ();
		if (null == uisb) {
			return;
		}
		uisb.InitVlua (_value);
		
		uibs = tsf.GetComponent<UIBodySlider> ();
		if (null == uibs) {
			return;
		}
		uibs.Reset ();
	}
	
	/**	<保存按钮点击操作，此功能为备用>*/
	static void SaveBodyParam () {
		bodyInfo = null;
	}
	/**	<获取单个数值对象的当前值>*/
	static void SaveBodyParam (Transform curTran) {
		UISetBodySlider uisb = null;
		
		Transform tran = curTran;
		
		if (null == tran) {
			Debug.LogError ("slider未找到");
		}
		
		Transform slider = tran.Find ("Slider");
		
		if (null == slider) {
			Debug.LogError ("slider对象为找到!!");
		}
		uisb = slider.GetComponent<UISetBodySlider> ();
		if (null == uisb) {
			return;
		}
		string str = uisb.changVlaue;
		//如果使用label输入框就走if，如果使用slider滚动条就走else
		if (str == string.Empty || str == null) {
			str = uisb.curVlaue.ToString ();
		}
		// Remove then Add replaces an existing value for the same key.
		if (bodyInfoDic.ContainsKey (tran.name)) {
			bodyInfoDic.Remove (tran.name);
		}
		bodyInfoDic.Add (tran.name, str);
		
		SetUserInfo ("body", tran.name);
		// Throws KeyNotFoundException for part names not in the key map.
		jsonDate [myBodyKeyName[tran.name]] = str;
	}
	
	/**	<暂时搁置>*/
	static void SetUserInfo (string bodyPos, string key) {
		if (bodyPos == "body") {
			
			// The label key is group plus part name, as stored by GetUserInfo.
			UILabel uil = bodyUserInfoDic[bodyPos+key];
			uil.text = bodyInfoDic[key].ToString () + "cm";
		} else if (bodyPos == "cloth") {
			
		} else if (bodyPos == "tieshi") {
			
		}
	}
	
	/**	<设置服装尺码界面和试衣效果界面的尺码参数>*/
	static void SetUserInfo () {
		UILabel uil;
		double shengao = double.Parse (bodyInfoDic["shengao"]);
		double tizhong = double.Parse (bodyInfoDic["tizhong"]);
		string u_sex = bodyInfoDic["u_sex"];
		print ("性别:" + u_sex);
		

		if (u_sex == "女") {
			
			uil = bodyUserInfoDic ["tieshiqunku2"];
			uil.text = UserClothsInfo.calSize (shengao, tizhong);
			
			UILabel uil1 = bodyUserInfoDic ["tieshiqunku1"];
			print ("裙裤尺码:" + uil.text);
			// The clothSize indexer throws if calSize returns a size that has no entry.
			uil1.text = UserClothsInfo.clothSize [uil.text];
			
			
			uil = bodyUserInfoDic ["tieshishangyi2"];
			uil.text = UserClothsInfo.calSize (shengao, tizhong);
			
			uil1 = bodyUserInfoDic ["tieshishangyi1"];
			print ("上衣尺码:" + uil.text);
			uil1.text = UserClothsInfo.clothSize [uil.text];
			
			UILabel uil2 = bodyUserInfoDic ["tieshileixing"];
			uil2.text = UserClothsInfo.Leixing (uil.text);
			
			
		} else {
			
			uil = bodyUserInfoDic ["tieshiqunku2"];
			uil.text = UserClothsInfo.calSize (shengao, tizhong);
			
			UILabel uil1 = bodyUserInfoDic ["tieshiqunku1"];
			print ("裙裤尺码:" + uil.text);
			uil1.text = UserClothsInfo.clothSize [uil.text];
			
			
			uil = bodyUserInfoDic ["tieshishangyi2"];
			uil.text = UserClothsInfo.calSize (shengao, tizhong);
			
			uil1 = bodyUserInfoDic ["tieshishangyi1"];
			print ("上衣尺码:" + uil.text);
			uil1.text = UserClothsInfo.clothSize [uil.text];
			
			UILabel uil2 = bodyUserInfoDic ["tieshileixing"];
			uil2.text = UserClothsInfo.Leixing (uil.text);
			
			
		}
		SetUserCloth ();
		
	}
	
	/**	<设置服装尺码界面的Label>*/
	static void SetUserCloth () {
		// Copies UserClothsInfo's measurement strings into the "cloth" group labels.
		UILabel uil = bodyUserInfoDic ["clothjiankuan"];
		uil.text = UserClothsInfo.jiankuan;
		uil = bodyUserInfoDic ["clothxiuchang"];
		uil.text = UserClothsInfo.xiuchang;
		uil = bodyUserInfoDic ["clothxiongwei"];
		uil.text = UserClothsInfo.xiongwei;
		uil = bodyUserInfoDic ["clothyaowei"];
		uil.text = UserClothsInfo.yaowei;
		uil = bodyUserInfoDic ["clothkuchang"];
		uil.text = UserClothsInfo.kuchang;
	}
	
	/**	<UI界面点击跳转>*/
	public static void UIGOTO (string uiNameKey, ref GameObject obj) {
		if (uiNameKey == "ui3") {
			yichu.SetActive (false);

		} else if (uiNameKey == "ui1" || uiNameKey == "ui2") {
			if (HumanUserControlInfo.isSingleBtn) {
				yichu.SetActive (true);
			}
			
		}
		
		// A key with no entry casts to null here.
		GameObject tempObj = (GameObject)uiStateHash [uiNameKey];
		if (HumanUserControlInfo.isSingleBtn) {
			tempObj.SetActive (true);
		}
		
		lastUIObj = obj;
	}
	
	/**	<UI功能实现>*/
	public static void UIFunc (GameObject obj) {
		// Dispatches on the clicked object's name; names not listed do nothing.
		if (obj.name == "liulan") {
			BrowesCloths ();
		}else if (obj.name == "titai") {
			titai ();
		} else if (obj.name == "tixing") {
			Tixing ();
		} else if (obj.name == "tuo") {
			Tuo ();
		} else if (obj.name == "backMobile") {
			QuitMobile ();
		} else if (obj.name == "backHomePage") {
			BackMobile ();
		}
	}
	
	/**	<推模型功能>*/
	static void titai () {
		GameObject go = HumanUserControlInfo.humanObj;
		// Removes every SkinnedCloth component under the human model before DoSomething(1).
		SkinnedCloth [] skcs=	go.GetComponentsInChildren<SkinnedCloth> ();
		for (int i=0; i<skcs.Length; i++) {
			Destroy (skcs [i]);
		}

		GetModleTShow.instance.DoSomething (1);
	}
	/**	<脱衣功能>*/
	public static void Tuo () {
		ClearClothCount ();
	}

	
	/**	<显示身体比例调解面板>*/
	static void Tixing () {
		GameObject go = (GameObject)uiStateHash ["bodychangeUI"];
		if (null == go) {
			Debug.LogError ("bodychangeUI不存在");
		}
		// Only turns the panel on; an open panel stays as it is.
		if (go.activeSelf) {
		} else {
			go.SetActive (true);
		}
		
		if (HumanUserControlInfo.isSingleBtn) {
			yichu.SetActive (true);
		}
	}
	
	/**	<调用外部函数，退出手机端程序并回到首页>*/
	static void BackMobile () {
		
		SendScript.BackMobile ();
	}
	/**	<调用外部函数，退出手机端程序>*/
	static void QuitMobile () {
		Application.Quit ();
	}
	
	/**	<调用外部函数，反回Web界面>*/
	static void BrowesCloths () {
		
		SendScript.BrowesCloths ();
	}
	
	/**	<分装保存操作>*/
	public static void SaveBody (bool op) {
		SaveBodyParam ();
	}
	
	/**	<获取比例id数据>*/
	public static void RecieveRegistryBodyInfo () {
		// The value is URL-decoded; the "default" fallback marks a missing key, so both it and
		// blank text return early.
		string str = WWW.UnEscapeURL (PlayerPrefs.GetString ("bodyparam", "default"));
		
		// TrimEnd strips only trailing whitespace, so all-whitespace text also counts as empty.
		if (str == null || str.TrimEnd ()==string.Empty || str == "default") {
			return;
		}
		// Order matters: parsing fills bodyInfoDic, which SetBodyVlaue and SetUserInfo then read.
		AnalysisBodyInfo (str);
		SetBodyVlaue ();
		SetUserInfo ();
		uiFlash.Init ();
	}
	/**	<获取比例编辑数据>*/
	public static void RecieveBodyInfo () {
		// GetString returns an empty string, not null, when the key is missing.
		string str = PlayerPrefs.GetString ("bodyEditorparam");
		
		// Unlike RecieveRegistryBodyInfo, this value is not URL-decoded and has no "default"
		// sentinel.
		if (str == null || str.TrimEnd () == string.Empty) {
			return;
		}
		
		AnalysisBodyInfo (str);
		SetBodyVlaue ();
		SetUserInfo ();
		uiFlash.Init ();
	}

	/**	<获取身体参数，并添加中文字典转换>*/
	static void AnalysisBodyInfo (string strInfo) {
		// A fresh map each call, so the Count check below always passes.
		myBodyKeyName = new Dictionary<string, string> ();
		if (myBodyKeyName.Count < 1) {
			myBodyKeyName.Add ("shengao", "mod_height");
			myBodyKeyName.Add ("yaowei", "mod_waist");
			myBodyKeyName.Add ("xiongwei", "mod_bust");
			myBodyKeyName.Add ("tunwei", "mod_hip");
			myBodyKeyName.Add ("tizhong", "mod_weight");
			myBodyKeyName.Add ("jiankuan", "mod_shoulder");
			myBodyKeyName.Add ("bichang", "arm_len");
			myBodyKeyName.Add ("datui", "mod_thigh");
			myBodyKeyName.Add ("tuichang", "leg_len");
		}
		bodyInfoDic = new Dictionary<string, string> ();
		
		// LitJson throws if the text is not valid JSON, and the indexers below throw if a field is
		// missing.
		jsonDate = JsonMapper.ToObject (strInfo);
		bodyInfoDic.Add ("mod_id", jsonDate ["mod_id"].ToString());
		bodyInfoDic.Add ("u_id", jsonDate ["u_id"].ToString());
		bodyInfoDic.Add ("u_sex", jsonDate ["u_sex"].ToString());
		bodyInfoDic.Add ("mod_size", jsonDate ["mod_size"].ToString());
		
		// Body parts are stored under the slider names, so SetBodyVlaue can match them with
		// bodyPosDic; "mod_height": 170 becomes bodyInfoDic["shengao"]="170".
		bodyInfoDic.Add ("shengao", jsonDate ["mod_height"].ToString());
		bodyInfoDic.Add ("yaowei", jsonDate ["mod_waist"].ToString());
		bodyInfoDic.Add ("xiongwei", jsonDate ["mod_bust"].ToString());
		bodyInfoDic.Add ("tunwei", jsonDate ["mod_hip"].ToString());
		bodyInfoDic.Add ("tizhong", jsonDate ["mod_weight"].ToString());
		bodyInfoDic.Add ("jiankuan", jsonDate ["mod_shoulder"].ToString());
		bodyInfoDic.Add ("bichang", jsonDate ["arm_len"].ToString());
		bodyInfoDic.Add ("datui", jsonDate ["mod_thigh"].ToString());
		bodyInfoDic.Add ("tuichang", jsonDate ["leg_len"].ToString());

	}

	public static void SetBodyVlaue () {
		// Only keys with a registered slider are applied; mod_id, u_id, u_sex and mod_size pass
		// through unless a slider has that name.
		foreach (KeyValuePair<string, string> kvp in bodyInfoDic) {
			string key = kvp.Key;
			if (!bodyPosDic.ContainsKey (key)) {
				
				continue;
			} else {
				
				Transform tran = bodyPosDic [key];
				if (null == tran) {
					continue;
				}
				// The key equals tran.name because AddbodyPosDic registers sliders under their
				// parent's name; float.Parse throws on non-numeric text.
				string str = bodyInfoDic [tran.name];
				SetBodyParam (tran, float.Parse (str));
			}
			
		}
	}
	
	/**	<判断点击UI后，用于屏蔽3D场景点击的bool返回值>*/
	public static bool IsClickButton () {
		// Returns true when CameraOrbit reports no active control, and logs isLoadedClothModel.
		if (CameraOrbit.curControl == CameraOrbit.CONTROL.NULL) {
			print ("屏蔽点击" + isLoadedClothModel);
			return true;
		}
		return false;

	}

	/// <summary>
	/// Shows or hides the pingbi overlay and returns true until the cloth model is marked loaded.
	/// </summary>
	public static bool IsLoadAssets (bool op) {
		pingbi.SetActive (op);


		if (!isLoadedClothModel) {
			return true;
		}
		
		return false;
	}
	
	
	/**	<判断允许点击3D场景的bool返回值 >*/
	public static bool IsClickSenec () {
		// True only while scene control is active and the mouse is down.
		if (CameraOrbit.curControl == CameraOrbit.CONTROL.SCENE && CameraOrbit.curMouse == CameraOrbit.MOUSESTATE.MOUSEDOWN) {
			
			return true;
		}
		return false;
	}
	
	/**	<添加显示已使用件数>*/
	public static void ShowClothCount (int count) {
		
		// count is a delta; with 1 worn and -2 passed the total is -1, clamped to 0.
		HumanUserControlInfo.clothCount += count;
		if (HumanUserControlInfo.clothCount < 0) {//一键脱衣操作归零时，可能出错，所以添加归0
			HumanUserControlInfo.clothCount = 0;
		}
		HumanUserControlInfo.clothCountLabl.text = HumanUserControlInfo.clothCount.ToString ();
	}
	
	
	/**	<清零UI件数显示>*/
	public static void ClearClothCount () {
		foreach (KeyValuePair<string, GameObject> kvp in SendScript.clothType.clothObjByStyle) {
			// Destroying the objects leaves the dictionary intact, so iterating it here is
			// allowed; it is cleared afterwards.
			DestroyImmediate (kvp.Value);
		}
		SendScript.clothType.clothObjByStyle.Clear ();
		
		ZeroUIClothCount ();
		
		SendScript.clothType.ClearDic ();
	}
	
	/**	<重置UI件数显示>*/
	public static void ResetUIClothCount () {
		// Redraws the label from the current count without changing it.
		HumanUserControlInfo.clothCountLabl.text = HumanUserControlInfo.clothCount.ToString ();
	}
	
	/**	<清零UI件数的私有函数>*/
	static void ZeroUIClothCount () {
		HumanUserControlInfo.clothCount = 0;
		HumanUserControlInfo.clothCountLabl.text = HumanUserControlInfo.clothCount.ToString ();
	}

	public static void RecieveHuamnInfo () {
		// PlayerPrefs.GetString gives an empty string when "humanInfo" is missing, and that is
		// still passed on.
		string path = PlayerPrefs.GetString ("humanInfo");
		
		LoadHumanModel (path);
	}

	public static void LoadHumanModel (string path) {
		DownLoadAssets.instance.GetHumanModel (path);
	}

	#region 数值参数功能函数
	public static void AddbodyPosDic (string key, Transform tran) {
		// Called from UISetBodySlider.Awake; Add throws on a duplicate part name.
		bodyPosDic.Add (key, tran);
	}
	
	
	#endregion

	public static void tishishagnping (bool op) {
		// op true shows backgroundNull and hides background1, plus yichu in single-button mode.
		nullAny.SetActive (op);
		Any.SetActive (!op);
		if (HumanUserControlInfo.isSingleBtn) {
			yichu.SetActive (!op);
		}
	}
}
