using UnityEngine;

public class UILoading : MonoBehaviour {

	public float speed = 6;

	// Update is called once per frame
	void Update () {
		// Rotates by speed degrees every frame, so spin rate follows frame rate; negative turns
		// clockwise.
		transform.Rotate(Vector3.forward, -speed);
	}

}
