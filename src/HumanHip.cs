/*
 * Sets up a rigged figure when it starts and records the data that body sliders and clothing
 * binding need later. Start places the figure at the origin and builds bone lookups through
 * SearchBones. RecordBonesByPos fills the static HumanUserControlInfo.recordBonePos with a list of
 * transforms for each body-part key. RecordScore stores each transform's starting scale so later
 * scaling can work from fixed values and ReSetBody can restore them. StartInit sets the static
 * instance that ModelManage reads. LateUpdate asks for animation clip 1 on each left-button
 * release.
 */
#region //手动修改
using UnityEngine;
using System.Collections.Generic;

public class HumanHip : MonoBehaviour
{
    Transform[] boneArr;   
    private Transform[] AllTran;
    /// <summary>
    /// Local scale of every transform under the figure as it was in Start, keyed by transform;
    /// ReSetBody writes these values back.
    /// </summary>
    public Dictionary<Transform, Vector3> AllTranScale = new Dictionary<Transform, Vector3>();
    /// <summary>
    /// Bone lookup by name built by SearchBones; RecordBonesByPos reads it with the indexer, so
    /// each bone name used there has to be in it.
    /// </summary>
    public Dictionary<string, Transform> hipDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Base scale that ModelManage starts from on every slider move, so slider changes don't build
    /// on each other: the root holds its lossyScale, and each transform under Bip001 holds its
    /// localScale.
    /// </summary>
    public Dictionary<Transform, Vector3> hipScaleVlaue = new Dictionary<Transform, Vector3>();
    /// <summary>
    /// Transforms under Bip001 keyed by name; ModelManage.MatchBonePoint uses it to find the figure
    /// bone that a clothing bone with the same name should follow.
    /// </summary>
    public Dictionary<string, Transform> hipBoneDic = new Dictionary<string, Transform>();
 
    public static HumanHip instance = null;
    Animation anima;

    void Awake()
    {       
    }

    void Start()
    {
        InitGamePos();
        StartInit();
        // Set only after StartInit, so code that reads humanObj finds the lookups and instance
        // already filled.
        HumanUserControlInfo.humanObj = gameObject;
        //初始化人体 部件
        UIManager.cameraOrbit.InitHumanBone();

        gameObject.AddComponent<FixShader>();

    }

    private void InitGamePos()
    {
        transform.position = Vector3.zero;
        Quaternion qu = new Quaternion();
        qu.eulerAngles = Vector3.zero;
        transform.rotation = qu;
    }

    private void StartInit()
    {
        anima = GetComponent<Animation>();
        hipScaleVlaue.Clear();
        hipDic.Clear();
        hipBoneDic.Clear();
        instance = this;        
        boneArr = SearchBones.Search.GetBoneTranArr(transform);
        // hipDic has to be filled before RecordBonesByPos runs, because that method reads every
        // bone from it.
        hipDic = SearchBones.Search.GetBoneDic(boneArr);
        RecordBonesByPos();
        RecordScore();
    }



    private void RecordScore()
    {
        AllTran = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < AllTran.Length; i++)
        {
            // Dictionary.Add throws on an existing key, so a second RecordScore call on the same
            // component would throw here.
            AllTranScale.Add(AllTran[i], AllTran[i].localScale);
        }

        Transform t = transform.Find("Bip001");
        if (null == t)
        {
            Debug.LogError("Bip001未找到对象");
        }
        //bip001下所有transform的点--方便换搭配后,不选择模型点击换装时,自动存到字典里,不需要重建
        Transform[] trans = t.GetComponentsInChildren<Transform>();
        hipScaleVlaue.Add(transform, transform.lossyScale);
        for (int i = 0; i < trans.Length; i++)
        {
            hipScaleVlaue.Add(trans[i], trans[i].localScale);
            // Add throws on a repeated name, so bone names under Bip001 must be unique.
            hipBoneDic.Add(trans[i].name, trans[i]);
        }
    }

    public void ReSetBody()
    {
        for ( int i = 0; i < AllTran.Length; i++)
        {
            // Only transforms captured in RecordScore are reset; objects parented to the figure
            // later, such as clothing attached by ModelManage, keep their current scale.
            AllTran[i].localScale = AllTranScale[AllTran[i]];
        }
    }

    void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            PlayAnimation();
        }
    }

    public void PlayAnimation()
    {
        // The clip plays only when UIManager.IsClickSenec returns true, so some releases do
        // nothing.
        if (UIManager.IsClickSenec())
        {
            HumanUserControlInfo._anim.PlayAnima(anima,1);            
        }
    }


    private void RecordBonesByPos()
    {
        // recordBonePos is static: a later figure replaces the earlier figure's transforms.
        if (HumanUserControlInfo.recordBonePos.Count != 0)
        {
            HumanUserControlInfo.recordBonePos.Clear();
        }

        // shengao maps to the root itself, so its slider scales the whole figure, starting from
        // the root's recorded lossyScale.
        List<Transform> paths = new List<Transform>(1);
        paths.Add(transform);
        HumanUserControlInfo.recordBonePos.Add("shengao", paths);

        List<Transform> yaowei = new List<Transform>();
        Transform yaopaths = hipDic["Bone041"];
        if (null == yaopaths)
        {
            Debug.LogError("Bone009未找到");
        }      
        yaowei.Add(yaopaths);
        HumanUserControlInfo.recordBonePos.Add("yaowei", yaowei);

        List<Transform> xiongwei = new List<Transform>(2);
        Transform xiongpaths1 = hipDic["Bone013"];
        if (null == xiongpaths1)
        {
            Debug.LogError("Bone013未找到");
        }
        xiongwei.Add(xiongpaths1);
        Transform xiongpaths2 = hipDic["Bone015"];
        if (null == xiongpaths2)
        {
            Debug.LogError("Bone015未找到");
        }
        xiongwei.Add(xiongpaths2);
        HumanUserControlInfo.recordBonePos.Add("xiongwei", xiongwei);

        List<Transform> tunwei = new List<Transform>(2);
        Transform tunpaths1 = hipDic["Bip02 R hip"];
        if (null == tunpaths1)
        {
            Debug.LogError("Bip02 R hip未找到");
        }
        tunwei.Add(tunpaths1);
        Transform tunpaths2 = hipDic["Bip02 L hip"];
        if (null == tunpaths2)
        {
            Debug.LogError("Bip02 L hip未找到");
        }
        tunwei.Add(tunpaths2);
        HumanUserControlInfo.recordBonePos.Add("tunwei", tunwei);

        List<Transform> jiankuan = new List<Transform>(2);
        Transform jiankuanpaths1 = hipDic["Bip001 L Clavicle"];
        if (null == jiankuanpaths1)
        {
            Debug.LogError("Bip001 L Clavicle未找到");
        }
        jiankuan.Add(jiankuanpaths1);
        Transform jiankuanpaths2 = hipDic["Bip001 R Clavicle"];
        if (null == jiankuanpaths2)
        {
            Debug.LogError("Bip001 R Clavicle未找到");
        }
        jiankuan.Add(jiankuanpaths2);
        HumanUserControlInfo.recordBonePos.Add("jiankuan", jiankuan);
        // bichang reuses the same list object as jiankuan, so both sliders act on the two
        // clavicles; ChangeBodyScaleByPos tells them apart by axis.
        HumanUserControlInfo.recordBonePos.Add("bichang", jiankuan);

        List<Transform> datui = new List<Transform>(2);
        Transform datuipaths = hipDic["Bip02 L Thigh"];
        if (null == datuipaths)
        {
            Debug.LogError("Bip02 L Thigh未找到");
        }
        datui.Add(datuipaths);
        Transform datuipaths1 = hipDic["Bip02 R Thigh"];
        if (null == datuipaths1)
        {
            Debug.LogError("Bip02 R Thigh未找到");
        }
        datui.Add(datuipaths1);
        HumanUserControlInfo.recordBonePos.Add("datui", datui);
                

        List<Transform> tuichang = new List<Transform>(2);
        // tuichang takes the parents of the two thigh bones, not the thighs that datui already
        // scales.
        tuichang.Add(datuipaths.parent);
        tuichang.Add(datuipaths1.parent);
        HumanUserControlInfo.recordBonePos.Add("tuichang", tuichang);      
    }
}
#endregion
