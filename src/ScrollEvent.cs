/*
 * Sends one picture request when the bar reaches its end with a bar size of 0.44 or less; isSend
 * stays false after that, so later scrolls send nothing.
 */
#region//手动修改
using UnityEngine;

public class ScrollEvent : MonoBehaviour
{

    static UIScrollBar _uisBar;
    public static bool isSend = true;

	void Start () {
        _uisBar = GetComponent<UIScrollBar>();
	}
    public void ValueChange()
    {
        if (ScrollEvent.isSend)
        {
            if ((_uisBar.value == 1 && _uisBar.barSize <= 0.44f))
            {
                SendScript.SendRequestPic(string.Empty);
                ScrollEvent.isSend = false;
            }
        }
    }
	
    public static void SetfillAmount(int unm)
    {
        // _uisBar is static, so this resets the bar of the last ScrollEvent that started.
        _uisBar.value = 0;
    }
}
#endregion
