/*
 * Plays a banner that slides horizontally from startVect.x to endVect.x over needTime seconds,
 * ShowTime times in a row, showing labels copied from the user_label fields. Init cancels pending
 * invokes and tweens, resets the position, and schedules PlayFlash after a random 2 to 4 seconds.
 * PlayFlash shows the background and starts the move one second later through an iTween ValueTo,
 * which calls OnupdateMove each frame and OncompleteMove at the end. OncompleteMove either counts
 * up and repeats through InitStart or hides the background and resets the counter; with ShowTime 2
 * there are two passes.
 */
using UnityEngine;

public class UIFlash : MonoBehaviour {

	public GameObject uiFlashBG;
	public Vector3 startVect;
	public Vector3 endVect;
	public int ShowTime = 2;
	public float needTime = 10;

	public UILabel label_shangyi;
	public UILabel label_shangyima;
	public UILabel label_qunku;
	public UILabel label_qunkuma;
	
	public UILabel user_label_shangyi;
	public UILabel user_label_shangyima;
	public UILabel user_label_qunku;
	public UILabel user_label_qunkuma;
	
	int curTime = 1;


	// Use this for initialization
	void Start () {
		if (null == uiFlashBG) {
			uiFlashBG = transform.parent.GetChild(0).gameObject;
		}
		uiFlashBG.SetActive (false);
		transform.localPosition = startVect;

		// Clamped so at least one pass runs and the tween time is at least one second.
		if (ShowTime < 1) {
			ShowTime = 1;
		}

		if (needTime < 1) {
			needTime = 1;
		}
	}

	public void Init(){
		StopState ();
		curTime = 1;
		Invoke ("PlayFlash", Random.Range(2f, 4f));

		SetUILabel ();
	}

	void StopState(){
		CancelInvoke ("PlayFlash");
		CancelInvoke ("StartMove");
		
		// The no-argument iTween.Stop stops every running iTween in the scene, not only this
		// object's.
		iTween.Stop ();
		uiFlashBG.SetActive (false);
		transform.localPosition = startVect;
	}

	void SetUILabel(){
		label_shangyi.text = user_label_shangyi.text;
		label_shangyima.text = user_label_shangyima.text;
		label_qunku.text = user_label_qunku.text;
		label_qunkuma.text = user_label_qunkuma.text;
	}

	void InitStart(){
		transform.localPosition = startVect;
		
		Invoke ("PlayFlash", 1f);

		SetUILabel ();
	}

	void ItweenValueTo(float needTime){
		iTween.ValueTo (gameObject, 
		                iTween.Hash(
						    "from", startVect.x, 
						    "to", endVect.x, 
						    "time", needTime,  
						    "easetype", iTween.EaseType.linear, 
						    "onupdate", "OnupdateMove", 
						    "oncomplete", "OncompleteMove"
			));
	}

	void OnupdateMove(float _value){
		// Only x follows the tween; y and z become 0 while moving.
		transform.localPosition = new Vector3 (_value, 0, 0);
	}

	void OncompleteMove(){
		if (curTime < ShowTime) {
			curTime ++;
			InitStart();
		} else {
			curTime = 1;
			uiFlashBG.SetActive(false);
		}

	}

	void PlayFlash(){
		uiFlashBG.SetActive (true);

		Invoke ("StartMove", 1f);
	}	
	
	void StartMove(){
		ItweenValueTo (needTime);
	}

}
