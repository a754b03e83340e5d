/*
 * Links a body measurement to an NGUI slider as a ratio to its initial value. Awake clamps
 * curVlaue into [minVlaue, maxVlaue], keeps it as initCur, sets the slider, finds the sibling
 * "countLabel" and registers the parent with UIManager. scaleMin and scaleMax are min/cur and
 * max/cur, and a value v maps to (v/cur - scaleMin)/(scaleMax - scaleMin). With min 150, max 200,
 * cur 170: scaleMin about 0.882, scaleMax about 1.176, 170 maps to 0.400 and 180 to 0.600.
 */
using UnityEngine;

public class UISetBodySlider : MonoBehaviour {

	public float minVlaue;
	public float maxVlaue;
	public float curVlaue;
	public string changVlaue;

	public float scaleMin;
	public float scaleMax;

	[HideInInspector]public UISlider uislider;
	[HideInInspector]public UILabel uil;
	float initCur;
	/**	<觉察执行数值修改时调用的函数>*/
	void Awake () {
		
		if (minVlaue == 0) {
			Debug.LogError ("不能为零");
		}
		
		if (maxVlaue == 0) {
			Debug.LogError ("不能为零");
		}
		
		if (curVlaue < minVlaue) {
			curVlaue = minVlaue;
		} else if (curVlaue > maxVlaue) {
			curVlaue = maxVlaue;
		}
		initCur = curVlaue;
		uislider = GetComponent<UISlider> ();
		uislider.value = sliderValue (minVlaue, maxVlaue, curVlaue);
		
		
		Transform tsf = uislider.transform.parent.Find ("countLabel");
		if (null == tsf) {
			Debug.LogError (uislider.transform.parent.name + "未找到!");
		}
		uil = tsf.GetComponent<UILabel> ();
		uil.text =curVlaue.ToString ();
		
		UIManager.AddbodyPosDic (transform.parent.name, transform.parent);
		
		ChangeCurValue ();
	}
	/**	<重置初始数值>*/
	public void InitVlua () {
		
		curVlaue = initCur;
		
		uislider.value = sliderValue (minVlaue, maxVlaue, curVlaue);
		
		uil.text =curVlaue.ToString ();
	}
	/**	<重置为执行数值>*/
	public void InitVlua (float _value) {
		// -1 is the sentinel UIManager.ResetBodyParam sends for "restore the initial value".
		if (_value == -1) {
			_value = initCur;
		}
		float param = _value / curVlaue;
		float min = param - scaleMin;
		
		min /= scaleMax - scaleMin;
		
		uislider.value = min;
		
		uil.text = _value.ToString ();
	}

	public float UISliderValue (float _value) {

		float param = _value / curVlaue;
		float min = param - scaleMin;
		
		min /= scaleMax - scaleMin;

		uil.text = _value.ToString ();

		return min;
	}

	/**	<计算数值逻辑>*/
	float sliderValue (float min, float max, float curValue) {
		// Reads the fields, not its arguments, and recomputes scaleMin and scaleMax as a side
		// effect.
		scaleMin = minVlaue/curVlaue;
		scaleMax = maxVlaue/curVlaue;

		float curBL = (1-scaleMin)/(scaleMax - scaleMin);

		return curBL;
	}
	
	/**	<改变初始值执行数值>*/
	public void ChangeCurValue () {
		if (null == uil) {
			return;
		}
		// Keeps the label text that UIManager.SaveBodyParam prefers over curVlaue.
		changVlaue = uil.text;

	}
}
