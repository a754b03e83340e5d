/*
 * Loads the human model info and keeps the body data and garment lists the other scripts use. On
 * Start it either downloads the model info, retrying on failure, or rebuilds the scene from state
 * kept in PlayerPrefs. Garment lists arrive as JSON arrays; each is parsed into
 * HumanUserControlInfo.clothInfo before thumbnail loading starts. LateUpdate checks
 * andriodWeb.jsonBodyRegisterInfo every frame and stores the body data it finds, URL-escaped,
 * under "bodyparam".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// Recieve script.
/// </summary>
public class RecieveScript : MonoBehaviour {


	public static RecieveScript instance = null;

	int loadCount = 0;

	public static string str;

	string testJson = "{\"mod_waist\": 67,\"mod_id\": 1,\"mod_size\": \"S\",\"mod_bust\": 80.44,\"mod_thigh\": 50,\"u_id\": 10001,\"u_sex\": \"女\",\"mod_shoulder\": 34,\"arm_len\": 46,\"mod_hip\": 84.27,\"mod_weight\": 45,\"mod_height\": 158,\"leg_len\": 75}";


	void Start(){

		writJson();

		instance = this;

		// isRequit picks between a network fetch of the human info and a rebuild from stored state
		// with no request.
		if (HumanUserControlInfo.isRequit) {

			StartCoroutine(HumanModel("http://api.fitting.example/unity/fitting/android_mod"));

		}else{

			string Receivejson = WWW.UnEscapeURL(PlayerPrefs.GetString("bodyparam", "default"));
			
			UIManager.RecieveRegistryBodyInfo ();
			UIManager.ResetUIClothCount ();
			HumanUserControlInfo.ResetHuman ();

		}
	}

	/// <summary>
	/// Humans the model.
	/// </summary>
	/// <returns>The model.</returns>
	/// <param name="url">URL.</param>
	IEnumerator HumanModel(string url){
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone && www.error == null ) {

            string humanPath = www.text;
			PlayerPrefs.SetString ("humanInfo", humanPath);
			RecieveModleInfo();
			
		}else{
			// loadCount 0, 1 or 2 retries, so up to four requests are made in all. The fourth
			// failure resets the counter and calls BackLastPage. Each retry starts a new coroutine
			// and the current one ends.
			if (loadCount <= 2) {
				loadCount ++;
				StartCoroutine(HumanModel("http://api.fitting.example/unity/fitting/android_mod"));
			}else{
				loadCount = 0;
				SendScript.BackLastPage();
			}
		}
	}

	public static void RecieveTextureInfo(string str){

		// Only "[]" after trimming trailing whitespace counts as an empty list; it clears the type
		// button and shows the prompt instead of loading thumbnails.
		if(str.TrimEnd() == "[]")
		{
			UIManager.cothTypeBtn = null;
			UIManager.tishishagnping(true);
		}else{
		
			// clothInfo must be filled first, because each loaded thumbnail looks up clothInfo at
			// the loader's current index.
			ClothTypeInfo(str);
			UIManager.uiClothload.UILoadPic (str);
		
		}

	}

	/// <summary>
	/// Recieves the model info.
	/// </summary>
	public void RecieveModleInfo(){
		
		UIManager.RecieveHuamnInfo ();
		
	}
	/// <summary>
	/// Recieves the user info.
	/// </summary>
	/// <param name="str">String.</param>
	private void RecieveRegistryBodyInfo(string str){

		if(str == null){
			return;
		}

		// Stored escaped; Start's rebuild branch unescapes the same key.
		str = WWW.EscapeURL(str);
		PlayerPrefs.SetString ("bodyparam", str);
	}
	/// <summary>
	/// Recieves the save body info.
	/// </summary>
	/// <param name="str">String.</param>
	private void RecieveSaveBodyInfo(string str){

		string bodyEditorparam = PlayerPrefs.GetString ("bodyEditorparam");

		// The stored value is written only when it changed, but RecieveBodyInfo runs either way.
		if (bodyEditorparam != str) {
			PlayerPrefs.SetString ("bodyEditorparam", str);
		}
		UIManager.RecieveBodyInfo ();
	}

	/// <summary>
	/// Clothe info.
	/// </summary>
	/// <param name="jsonStr">Json string.</param>
	private static void ClothTypeInfo(string jsonStr){

		// Each call replaces the whole list. jd must be an array; a missing or null field becomes
		// an empty string.
		HumanUserControlInfo.clothInfo = new List<ClothModelMapPicInfo> ();
		
		JsonData jd = JsonMapper.ToObject(jsonStr);
		
		for (int i = 0; i < jd.Count; i++) {

			ClothModelMapPicInfo clothMPInfo = new ClothModelMapPicInfo();
			
			string goods_id = !jd [i].ContainsKey ("goods_id") || jd [i] ["goods_id"] == null ? string.Empty : jd [i] ["goods_id"].ToString ();
			string type = !jd [i].ContainsKey ("type") || jd [i] ["type"] == null ? string.Empty : jd [i] ["type"].ToString ();
			string mod_id = !jd [i].ContainsKey ("mod_id") || jd [i] ["mod_id"] == null ? string.Empty : jd [i] ["mod_id"].ToString ();
			string ui_url = !jd [i].ContainsKey ("ui_url") || jd [i] ["ui_url"] == null ? string.Empty : jd [i] ["ui_url"].ToString ();
			string mod_url = !jd [i].ContainsKey ("mod_url") || jd [i] ["mod_url"] == null ? string.Empty : jd [i] ["mod_url"].ToString ();
			string type_name = !jd [i].ContainsKey ("type_name") || jd [i] ["type_name"] == null ? string.Empty : jd [i] ["type_name"].ToString ();
			
			clothMPInfo.goods_id = goods_id;
			clothMPInfo.type = type;
			clothMPInfo.mod_id = mod_id;
			clothMPInfo.ui_url = ui_url;
			clothMPInfo.mod_url = mod_url;
			clothMPInfo.type_name = type_name;
			
			HumanUserControlInfo.clothInfo.Add(clothMPInfo);
			
		}

	}
	
	/// <summary>
	/// Lates the update.
	/// </summary>
	void LateUpdate(){

		// The value is set to null once handled, so each arrival is stored only once. Parsing and
		// writing it back out gives the JSON in LitJson's own formatting.
		if (andriodWeb.jsonBodyRegisterInfo != null) {
		
			JsonData jd = JsonMapper.ToObject(andriodWeb.jsonBodyRegisterInfo);

			RecieveRegistryBodyInfo (JsonMapper.ToJson(jd).ToString());
			andriodWeb.jsonBodyRegisterInfo = null;
			
		} 

	}

	private void writJson(){

		JsonData pic1 = new JsonData();

		// Builds an object keyed "0" and "1" whose values are themselves serialized JSON strings,
		// so str ends up holding JSON nested inside string values.
		for (int i = 0; i < 2; i ++) {
			
			JsonData pic2 = new JsonData();
			
			pic2 ["url"] = "qunzi_lianyi_0" + 1 + ",0" + (i + 1) + "_ui";
			str = JsonMapper.ToJson(pic2);
			
			pic1 [""+i] = str;
			
		}
		
		str = JsonMapper.ToJson (pic1);
	
	}

	private void ResolveJsonInfo(string jsonStr){

		JsonData jd = JsonMapper.ToObject(jsonStr);

		for (int i = 0;i < jd.Count;i ++) {
			
			// Reads keys "0" up to Count-1 and parses each value again, matching the nested layout
			// that writJson builds.
			JsonData jd2 = JsonMapper.ToObject((string)jd[""+i]);
						
			Debug.Log(jd2["url"]);
			
		}
		
	}

	public void GetWebInfoRecieve(string path){
		StartCoroutine(GetWebInfo(path));
	}
	public IEnumerator GetWebInfo(string path){
		WWW wwwTxt = new WWW(path);

		yield return wwwTxt;
		// A failed request is only logged; unlike HumanModel there is no retry.
		if (wwwTxt.error != null) {
			Debug.Log(wwwTxt.error);
		} else if (wwwTxt.isDone) {

			RecieveTextureInfo(wwwTxt.text);

		}


	}

	

#region 写入本地文件方法

	/// <summary>
	/// Writes the json to file.
	/// </summary>
	/// <param name="fileName">File name.</param>
	/// <param name="content">Content.</param>
	private void WriteJsonToFile(string fileName,string content){

		StreamWriter sw;

		// Each call adds one line, appending to an existing file or creating a new one.
		if (File.Exists (fileName)) {
			sw = File.AppendText (fileName);
			Debug.Log("appendText");
		} else {
			sw = File.CreateText (fileName);
			Debug.Log("createText");
		}
		
		sw.WriteLine (content);
		sw.Close ();
	}

	
	/// <summary>
	/// Gets the name of the file.
	/// </summary>
	/// <returns>The file name.</returns>
	/// <param name="str">String.</param>
	private string GetFileName(string str){
		
		// With no "/" LastIndexOf gives -1, so the whole string is returned; "a/b/c.json" gives
		// "c.json".
		return str.Substring (str.LastIndexOf ("/") + 1);
		
	}

	/// <summary>
	/// Determines whether this instance is exist the specified fileName.
	/// </summary>
	/// <returns><c>true</c> if this instance is exist the specified fileName; otherwise, <c>false</c>.</returns>
	/// <param name="fileName">File name.</param>
	bool IsExist(string fileName){
		
		string fileUrl = "path\\" + fileName;
		
		return File.Exists (fileUrl);
		
	}

	JsonData GetJsonFromFile(string fileName){
		// Only the first line is parsed. Only an IOException is caught, giving null; other
		// exceptions pass on to the caller.
		try{
			
			using (StreamReader sr = new StreamReader (fileName)) {
				
				string text = sr.ReadLine ();
				
				JsonData json = JsonMapper.ToObject (text);
				
				return json;
				
			}
			
		}catch(IOException e){
			
			Debug.Log ("The file could not be read:");
			Debug.Log (e.Message);
		}
		return null;
	}
#endregion
}
