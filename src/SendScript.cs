/*
 * Static calls between Unity, the web API and the Android host activity. It holds the shared
 * ClothedCheckType that the download and UI code use. Thumbnail requests go through
 * RecieveScript.instance, so that script's Start must have run first. The worn goods ids and page
 * navigation go to the current Android activity through JNI.
 */
using UnityEngine;


/// <summary>
/// Send script.
/// </summary>
public class SendScript {

	public static ClothedCheckType clothType = new ClothedCheckType();
	
	public static string keyValue = "?key=YOUR_API_KEY";

    public static void SendRequest(){
		
	}

	public static void SendRequest(GameObject obj,string info){

	}
	public static void SendRequest(string info){

	}

	public static void SendRequestPic(string clothType){

		string templet = "http://api.fitting.example/unity/fitting/templet";
		templet += "?type=" + clothType + "&key=YOUR_API_KEY";

		RecieveScript.instance.GetWebInfoRecieve(templet);

	}

	/// <summary>
	/// Sends the request model.
	/// </summary>
	public static void SendRequestModel(){

	}
	/// <summary>
	/// Sends the request model.
	/// </summary>
	/// <param name="info">Info.</param>
	public static void SendRequestModel(string info){
	
	}


	public static void BrowesCloths(){

		// types starts null; in C# adding null to a string gives that string, so ids "12" and "34"
		// become "12,34," and the last comma is then cut to give "12,34". With no garments worn it
		// stays null and nothing is sent.
		string types = null;

		foreach (var item in SendScript.clothType.clothObjByStyle)
		{
			UIPictureInfo obj =  item.Value.GetComponent<UIPictureInfo>();
			types += obj.goods_id + ",";
		}

		if(types != null){
			types = types.Substring (0,types.Length - 1);
			Debug.Log(types);
			SendAndriodGoodsID(types);
		}
        
    }

	private static void SendAndriodGoodsID(string goodsID){

		// These calls reach the host activity only when the app runs on Android.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
				jo.Call("currentGoodsList",goodsID);
			}
		}
	}

	public static void SubmitBodyInfo(string strInfo){
		
		// Escaped the same way as the body data RecieveScript stores, so Start's unescape reads it
		// back.
		strInfo = WWW.EscapeURL(strInfo);
		
		PlayerPrefs.SetString ("bodyparam", strInfo);
		
	}

	public static void BackMobile(){
		BackHomePage ();
	}

	/// <summary>
	/// Backs the phone centor.
	/// </summary>
	public static void BackHomePage(){

		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
				jo.Call ("BackHomePage");
			}
			
		}
		
	}

	/// <summary>
	/// Sends the exception.
	/// </summary>
	public static void BackLastPage(){

		// Called when the model download retries run out; the host gets "NetException".
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
				jo.Call ("NetException");
			}
			
		}

	}
}
