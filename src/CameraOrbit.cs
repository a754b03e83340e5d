using UnityEngine;

/// <summary>
/// On the main camera: records whether a press was on the UI or in the scene, and orbits the
/// camera round the figure while the scene is dragged.
/// </summary>
public class CameraOrbit : MonoBehaviour {

	public enum CONTROL {
		NULL,
		SCENE
	}
	public enum MOUSESTATE {
		MOUSEDOWN,
		MOUSEMOVE
	}
	public static CONTROL curControl;
	// Kept after the release, so HumanHip.LateUpdate still reads it on that frame.
	public static MOUSESTATE curMouse;

	/**	<每像素旋转的角度>*/
	public float speed = 0.5f;

	Transform target;
	Vector3 lastMouse;

	/// <summary>
	/// Takes the figure as the orbit target.
	/// </summary>
	public void InitHumanBone () {
		target = HumanUserControlInfo.humanObj.transform;
	}

	void Start () {
		// A figure kept from the T-show is already there when level 0 comes back.
		if (null != HumanUserControlInfo.humanObj) {
			InitHumanBone ();
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			curControl = UICamera.hoveredObject != null ? CONTROL.NULL : CONTROL.SCENE;
			curMouse = MOUSESTATE.MOUSEDOWN;
			lastMouse = Input.mousePosition;
		}
		if (Input.GetMouseButton (0) && Input.mousePosition != lastMouse) {
			curMouse = MOUSESTATE.MOUSEMOVE;
			if (curControl == CONTROL.SCENE && null != target) {
				// Yaws round the world up axis through the figure, then faces it again.
				float angle = (Input.mousePosition.x - lastMouse.x) * speed;
				transform.position = Quaternion.AngleAxis (angle, Vector3.up) * (transform.position - target.position) + target.position;
				transform.LookAt (target);
			}
			lastMouse = Input.mousePosition;
		}
	}
}
