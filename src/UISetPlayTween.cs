using UnityEngine;

/// <summary>
/// Plays all child tweens whenever the left mouse button is pressed anywhere.
/// </summary>
public class UISetPlayTween : MonoBehaviour {

	public UIPlayTween[] uiPlayS;
	
	public bool op = true;

	// Use this for initialization
	void Start () {
		// Collected once at start; tweens added later are not played.
		uiPlayS = GetComponentsInChildren<UIPlayTween> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			for (int i=0; i<uiPlayS.Length; i++) {
				uiPlayS [i].Play (op);
			}
		}
	}
}
