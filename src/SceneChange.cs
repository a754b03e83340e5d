/*
 * Runs a walk-through scene for the figure. On first use, GetModleTShow attaches itself to
 * HumanUserControlInfo.humanObj and keeps that object across level loads. When level 1 loads, it
 * adds TshowNew with the children of "TshowPath" as waypoints. TshowNew resets the figure's pose
 * and body scale, plays clip 2 and moves the figure along the path in ten seconds. It then removes
 * itself and loads level 0.
 */
#region//手动修改
using UnityEngine;

public class GetModleTShow : MonoBehaviour
{
    public static GetModleTShow instance;

    /// <summary>
    /// A static constructor runs on the first use of the type, so humanObj has to be set, which
    /// HumanHip.Start does, before anything touches GetModleTShow.
    /// </summary>
    static GetModleTShow()
    {
        instance = HumanUserControlInfo.humanObj.AddComponent<GetModleTShow>();       
        DontDestroyOnLoad(HumanUserControlInfo.humanObj);
    }

    public void DoSomething(int index)
    {
        Application.LoadLevel(index);
    }

    /// <summary>
    /// In level 1 the kept figure walks the children of "TshowPath", in order.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == 1)
        {
            Transform path = GameObject.Find("TshowPath").transform;
            TshowNew tshow = gameObject.AddComponent<TshowNew>();
            tshow.paths = new Transform[path.GetChildCount()];
            for (int i = 0; i < tshow.paths.Length; i++)
            {
                tshow.paths[i] = path.GetChild(i);
            }
        }
    }
}
#endregion

#region//手动修改
public class TshowNew : MonoBehaviour
{
    public Transform[] paths;
    Animation anima;
    AsyncOperation async;
    //走
    float needTimeMove = 10; 

    void Start()
    {
        transform.position = Vector3.zero;
        Quaternion qu = new Quaternion();
        qu.eulerAngles = Vector3.zero;
        transform.rotation = qu; 

        anima = GetComponent<Animation>();
 
        SetPlayAnimatinon();
        ItweenPaths(needTimeMove);
        // The figure's body scale is restored through ReSetBody before the walk.
        HumanUserControlInfo.isRequit = false;
        HumanHip hipHuman = GetComponent<HumanHip>();
        Transform[] boneTrans = GetComponentsInChildren<Transform>();

        hipHuman.ReSetBody();
      
    }

    void ItweenPaths(float needtime)
    {
        // The "oncomplete" value has to match the Oncomplete method name; the figure turns to face
        // its direction of travel at a constant speed.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", paths, "time", needtime, "easetype", iTween.EaseType.linear, "oncomplete", "Oncomplete", "movetopath", false, "orienttopath", true));
    }

    void Oncomplete()
    {
        // The component is removed right away, so a later visit to level 1 adds a fresh TshowNew.
        DestroyImmediate(this.GetComponent<TshowNew>());
        GetModleTShow.instance.DoSomething(0);
    }

    void OnDrawGizmos()
    {
        iTween.DrawLine(paths, Color.yellow);
        iTween.DrawPath(paths, Color.red);
    }

    void SetPlayAnimatinon()
    {
        print("开始=============行走");
        HumanUserControlInfo._anim.PlayAnima(anima, 2);
    }
}
#endregion
