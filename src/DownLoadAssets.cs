using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Down load assets.
/// </summary>
public class DownLoadAssets : MonoBehaviour {

	/// <summary>
	/// This is set in Start, so DownLoadAssets.instance is null for any caller that runs before
	/// then.
	/// </summary>
	public static DownLoadAssets instance;
	UIClothLoad uiclohtload;
	private bool humanLoadedOK;
	public int banbenhao = 3;
	int loadCount = 0;

	void Start(){

		loadCount = 0;
		instance = this;
		uiclohtload = gameObject.GetComponent<UIClothLoad>();
		banbenhao =  PlayerPrefs.GetInt("banbenhao");

	}
	
	/// <summary>
	/// Download the Model
	/// </summary>
	/// <returns>The main cache game object.</returns>
	/// <param name="path">Path.</param>
	IEnumerator LoadMainCacheGameObject(string path){

		banbenhao =  PlayerPrefs.GetInt("banbenhao");
		// The stored banbenhao is passed as the cache version, so bundles cached under another
		// value are downloaded again. It is reread on every load.
		WWW bundle = WWW.LoadFromCacheOrDownload(path, banbenhao);
		yield return bundle;

		if (bundle.isDone && bundle.error == null) {
		
			GameObject curObj = Instantiate (bundle.assetBundle.mainAsset) as GameObject;
			// The model is named after its URL. CheckContainModURLModelType uses that name to find
			// the entry in modURLBYModelType.
			curObj.name = path;
			// This copies the fields last set on SendScript.clothType, so a click made during the
			// download tags the model with that later click's data.
			SendScript.clothType.GetInfoBymodel (curObj);
			ModelManage.Instance.ClothModelMap (curObj);
			UIManager.isLoadedClothModel = true;
			UIManager.IsLoadAssets(false);

		} else {

			// The loading flags are cleared on failure too, so the UI is not left waiting.
			UIManager.isLoadedClothModel = true;
			UIManager.IsLoadAssets(false);
			yield break;
		}
		bundle.assetBundle.Unload(false);

	}
	/// <summary>
	/// Gets the cloth model.
	/// </summary>
	/// <param name="clothName">Cloth name.</param>
	public void GetModelGameObject(string clothName){

		UIManager.isLoadedClothModel = false;
		UIManager.IsLoadAssets(true);
		StartCoroutine(LoadMainCacheGameObject(clothName));

	}

	
	/// <summary>
	/// Download the Texture Pic
	/// </summary>
	/// <param name="path">Path.</param>
	IEnumerator LoadMainTextureObject(string path){
		
		banbenhao =  PlayerPrefs.GetInt("banbenhao");
		WWW bundle = WWW.LoadFromCacheOrDownload(path, banbenhao);
		yield return bundle;

		System.Object _obj = bundle.assetBundle != null ? bundle.assetBundle.mainAsset : null;
		Texture curPic = _obj as Texture;
		
		if (bundle.isDone && bundle.error == null) {
		
			ClothModelMapPicInfo _info = null;
			// Thumbnails load one at a time. Each success takes clothInfo[curIndex] and advances
			// curIndex, then starts the next one until receivePicCount is reached.
			_info = HumanUserControlInfo.clothInfo [uiclohtload.curIndex];
			uiclohtload.StartMathPicShowUI (curPic, _info);
			uiclohtload.curIndex++;
		
			if (uiclohtload.curIndex < UIManager.receivePicCount) {
				uiclohtload.StartLoadPic (uiclohtload.curIndex);
			}else{
				// Sending is allowed again only after the last thumbnail.
				ScrollEvent.isSend = true;
				UIManager.isLoadedClothModel = true;
				UIManager.IsLoadAssets(false);
			}

		}else{
			UIManager.IsLoadAssets(false);
			Debug.LogError (path + "路径有问题！");
			// A failed thumbnail is skipped: the next one loads, and after the last sending is
			// allowed again.
			uiclohtload.curIndex++;
			if (uiclohtload.curIndex < UIManager.receivePicCount) {
				uiclohtload.StartLoadPic (uiclohtload.curIndex);
			}else{
				ScrollEvent.isSend = true;
				UIManager.isLoadedClothModel = true;
			}
			yield break;
		}
		bundle.assetBundle.Unload(false);
		
	}
	/// <summary>
	/// Gets the texture.
	/// </summary>
	/// <param name="fileName">File name.</param>
	public void GetTextrueObject(string fileName){
		UIManager.isLoadedClothModel = false;
		UIManager.IsLoadAssets(true);
		StartCoroutine (LoadMainTextureObject (fileName));
	}

	void GetUVTextrueObject(string path,string picStyle){
		
		StartCoroutine (LoadMainTextureObject (path));
		
	}
	
	/// <summary>
	/// Load the human model.
	/// </summary>
	/// <returns>The human model.</returns>
	/// <param name="path">Path.</param>
	IEnumerator LoadHuman(string path){

		banbenhao =  PlayerPrefs.GetInt("banbenhao");

		// For a path like "a@b", the body bundle is only "a". GetToufaModel loads "b".
		if (path.Contains ("@")) {
			path = path.Split ('@') [0];
		}
		WWW bundle = WWW.LoadFromCacheOrDownload(path, banbenhao);
		yield return bundle;
		if (bundle.error == null && bundle.isDone) {

			GameObject curObj = Instantiate (bundle.assetBundle.mainAsset) as GameObject;
			curObj.name = HumanUserControlInfo.humanName;
			ModelManage.Instance.HumanModeMap (curObj);

			UIManager.isLoadedClothModel = true;
			bundle.assetBundle.Unload(false);
			humanLoadedOK = true;
			loadCount = 0;
			UIManager.IsLoadAssets(false);
			// SetBody is deferred through Invoke, so it runs on a later frame than the
			// instantiation.
			Invoke ("SetBody", 0.002f);
			
		} else {

			UIManager.isLoadedClothModel = true;
			UIManager.IsLoadAssets(false);

			// Failures with loadCount at 0, 1 or 2 retry. The fourth failure resets the counter
			// and reports a network failure to the host; a success resets it too.
			if (loadCount <= 2) {
				loadCount ++;
				GetHumanModel(path);
			}else{
				loadCount = 0;
				SendScript.BackLastPage();
			}
		}
		
	}
	public void GetHumanModel(string path){
		
		UIManager.isLoadedClothModel = false;
		UIManager.IsLoadAssets(true);
		StartCoroutine (LoadHuman (path));
		
	}

	/// <summary>
	/// Sets the body.
	/// </summary>
	void SetBody(){
		UIManager.RecieveRegistryBodyInfo ();
	}

	/// <summary>
	/// Loads the toufa.
	/// </summary>
	/// <returns>The toufa.</returns>
	/// <param name="path">Path.</param>
	IEnumerator LoadToufa(string path){

		banbenhao =  PlayerPrefs.GetInt("banbenhao");

		WWW bundle = WWW.LoadFromCacheOrDownload(path, banbenhao);
		yield return bundle;
		
		if (bundle.isDone && bundle.error == null) {

			GameObject curObj = Instantiate (bundle.assetBundle.mainAsset) as GameObject;
			ModelManage.Instance.HeadModeMap (curObj);
			UIManager.isLoadedClothModel = true;
			bundle.assetBundle.Unload (false);
			UIManager.IsLoadAssets (false);
			SetBody ();
			print ("头发加载完毕");

		} else {

			UIManager.isLoadedClothModel = true;
			UIManager.IsLoadAssets (false);
			Debug.LogError ("下载失败，地址：" + path);
			yield break;

		}
	}

	/// <summary>
	/// Gets the toufa model.
	/// </summary>
	/// <param name="path">Path.</param>
	public void GetToufaModel(string path){
		// The path must contain '@'. Only the part after it is loaded.
		StartCoroutine(LoadToufa (path.Split('@')[1]));
	}

	void LateUpdate(){
		
		// Garment JSON from outside is applied only once the human model exists. It is then
		// cleared so it runs once.
		if (HumanUserControlInfo.humanObj!=null&&SendScript.clothType.singleGoodsJson != null) {
			SendScript.clothType.ClothTypeInfo(SendScript.clothType.singleGoodsJson);
			SendScript.clothType.singleGoodsJson = null;
		}
	}
}
