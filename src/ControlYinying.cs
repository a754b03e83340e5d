using UnityEngine;

public class ControlYinying : MonoBehaviour {

	public int curSenceIndex;
	bool active;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		curSenceIndex = Application.levelCount;
		active = renderer.enabled;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The renderer shows in level 0 and hides in level 1, and other levels keep the last
		// state. The active flag stops it being set again every frame.
		curSenceIndex = Application.loadedLevel;
		if (curSenceIndex == 0 && !active) {
			renderer.enabled = true;
			active = true;
		} else if(curSenceIndex == 1 && active){
			renderer.enabled = false;
			active = false;
		}
		
	}
}
