/*
 * Attaches clothing, head and whole-figure models to the HumanHip figure and turns body-slider
 * values into bone scales. A slider reaches ChangeBody, is sent by its parent object's name, and
 * ChangeBodyByPostionName looks up that name in HumanUserControlInfo.recordBonePos. It then sets
 * each listed bone's scale from the base scale in HumanHip.instance.hipScaleVlaue, the slider's
 * range and per-part offsets. MatchBonePoint moves clothing bones under the figure bones with the
 * same name. AddSkinnedCloth starts a cloth flutter, and a call scheduled by name clears it four
 * seconds later. HumanHip.instance has to exist before any of these run.
 */
#region//手动修改
using UnityEngine;
using System.Collections.Generic;


public class ModelManage : MonoBehaviour
{
    //服装信息
    public string modelInfo;
    //人体部分信息
    public Dictionary<object, object> modelDictionary = new Dictionary<object, object>();
    /// <summary>
    /// Holds the first ModelManage whose Awake ran; it stays null until then.
    /// </summary>
    public static ModelManage Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Last shoulder scale computed for jiankuan or bichang; each of the two reads the axis the
    /// other one wrote, starting from (1,1,1).
    /// </summary>
    Vector3 curHumanBodyScale = Vector3.one;

    private static ModelManage instance = null;
    private SkinnedCloth skinCloth;
    private static Dictionary<string, int> bt;

 
    void Awake()
    {
        InitDate();
        // Only the first ModelManage to wake becomes the instance; later ones still run InitDate
        // but are not reachable through Instance.
        if (null == instance)
        {
            instance = this;
        }
    }

    private void InitDate()
    {
        SendScript.SendRequestModel();
        modelDictionary.Clear();
    }

    //加载服装模型
    public void LoadClothModel(GameObject btnObj)
    {
        SendScript.clothType.ChuliBtn(btnObj);
    }

    //匹配 UI 各部分模型
    public void ClothModelMap(GameObject obj)
    {
        ClothMathAndMap(obj);
    }

    //服装模型与对应bone对应
    public void ClothMathAndMap(GameObject clothObj)
    {
        ClothHip cloth = clothObj.GetComponent<ClothHip>();
        if (null == cloth)
        {
            cloth = clothObj.AddComponent<ClothHip>();
        }
        // The scale is copied from the figure before the clothing is parented under it.
        clothObj.transform.localScale = HumanUserControlInfo.humanObj.transform.localScale;
        clothObj.transform.parent = HumanHip.instance.gameObject.transform;
        AddSkinnedCloth(clothObj);
    }

    //将头部匹配到小人身上
    public void HeadModeMap(GameObject obj)
    {
        obj.transform.parent = HumanHip.instance.gameObject.transform;
        ClothHip cloth = obj.GetComponent<ClothHip>();
        if (null == cloth)
        {
            cloth = obj.AddComponent<ClothHip>();
        }
        AddCutOutShader(obj);
    }

    //将整体人匹配到UI
    public void HumanModeMap(GameObject obj)
    {
        UIManager.AddModelManageScript();
        HumanHip humanHip = obj.GetComponent<HumanHip>();
        if (null == humanHip)
        {

            humanHip =  obj.AddComponent<HumanHip>();
        }
        AddCutOutShader(obj);
    }

    public void AddCutOutShader(GameObject obj, Texture text)
    {
        // Looks up the cutout shader once and assigns it to every material of every skinned and
        // plain mesh renderer under obj.
        Shader shader = Shader.Find("Unlit/Transparent Cutout");
        SkinnedMeshRenderer[] skinnedMesher = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int j = 0; j < skinnedMesher.Length; j++)
        {
            for (int i = 0; i < skinnedMesher[j].materials.Length; i++)
            {
                // With a null texture only the shader changes and the existing main texture stays.
                if (null != text)
                {
                    skinnedMesher[j].materials[i].mainTexture = text;
                }
                skinnedMesher[j].materials[i].shader = shader;
            }
        }

        MeshRenderer[] mesher = obj.GetComponentsInChildren<MeshRenderer>();
        for (int j = 0; j < mesher.Length; j++)
        {
            for (int i = 0; i < mesher[j].materials.Length; i++)
            {
                if (null != text)
                {
                    mesher[j].materials[i].mainTexture = text;
                }
                mesher[j].materials[i].shader = shader;
            }
        }
    }

    private void AddCutOutShader (GameObject obj)
    {
    }

    private void CheckMaskShader(GameObject obj)
    {
        Shader shader = Shader.Find("Muffin/MaskShader");
        SkinnedMeshRenderer[] skinnedMesher = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int j = 0; j < skinnedMesher.Length; j++)
        {
            for (int i = 0; i < skinnedMesher[j].materials.Length; i++)
            {
                string bbb = skinnedMesher[j].materials[i].shader.name;
                // Only the first material on each renderer whose shader has this name is
                // reassigned, because break leaves the inner loop.
                if (bbb == "Muffin/MaskShader")
                {
                    skinnedMesher[j].materials[i].shader = shader;
                    break;
                }                
            }
        }

        MeshRenderer[] mesher = obj.GetComponentsInChildren<MeshRenderer>();
        for (int j = 0; j < mesher.Length; j++)
        {
            for (int i = 0; i < mesher[j].materials.Length; i++)
            {
                string bbb = mesher[j].materials[i].shader.name;
                if (bbb == "Muffin/MaskShader")
                {
                    mesher[j].materials[i].shader = shader;
                    break;
                }
            }
        }   
    }



    //改变身体部位比例

    public void ChangeBody(UISetBodySlider uibslider, UISlider uislider)
    {
        // A missing slider returns with no change to any bone.
        if (null == uislider)
        {
            return;
        }
        ChackBodyPos(uibslider, uislider.value);
    }

    //检测
    private void ChackBodyPos(UISetBodySlider uibslider, float _value)
    {
        // The case is chosen by the name of the slider's parent object, which also serves as the
        // recordBonePos key. Every case calls the same method, and unknown names fall through with
        // no effect.
        string tagName = uibslider.transform.parent.name;
        switch (tagName)
        { 
            case "shengao":
                shenggao(uibslider, _value);
                break;
            case "yaowei":
                yaowei(uibslider, _value);
                break;
            case "xiongwei":
                xiongwei(uibslider, _value);
                break;
            case "tunwei":
                tunwei(uibslider, _value);
                break;
            case "jiankuan":
                jiankuan(uibslider, _value);
                break;
            case "tuichang":
                tuichang(uibslider, _value);
                break;
            case "bichang":
                bichang(uibslider, _value);
                break;
            case "datui":
                datui(uibslider, _value);
                break;
            case "xiaotui":
                xiaotui(uibslider, _value);
                break;
            case "tixing":
                tixing(uibslider, _value);
                break;
            default:
                break;
        }
    }


    void shenggao(UISetBodySlider uibslider ,float _value)
    {        
        ChangeBodyByPostionName(uibslider, _value);     
    }

    void yaowei(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);        
    }

    void xiongwei(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }

    void tunwei(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);       
    }

    void jiankuan(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }

    void tuichang(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }

    void bichang(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }

    void datui(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);    
    }

    void xiaotui(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }

    void tixing(UISetBodySlider uibslider, float _value)
    {
        ChangeBodyByPostionName(uibslider, _value);
    }




    //利用模型压缩
    private void ChangeBodyByPostionName(UISetBodySlider uibslider, float _value)
    {
        string s = uibslider.gameObject.transform.parent.name;

        // Names that HumanHip.RecordBonesByPos does not register, such as xiaotui and tixing, stop
        // here with a logged error.
        if (!HumanUserControlInfo.recordBonePos.ContainsKey(s))
        {
            Debug.LogError(s + "不存在");
            return;
        }
        List<Transform> tranArr = HumanUserControlInfo.recordBonePos[s];
        if (tranArr.Count == 0)
        {
            Debug.LogError("字典为空或者未找到键值" + uibslider.transform.parent.name);
        }


        for (int i = 0; i < tranArr.Count; i++ )
        {
            Transform curTran = tranArr[i];
            // The new scale is built from the recorded base scale and not from the current one, so
            // moving the slider back and forth always gives the same result for the same value.
            // The indexer requires curTran to have been recorded in HumanHip.RecordScore.
            Vector3 originalSacle = HumanHip.instance.hipScaleVlaue[curTran];
            // scaleValue runs once for each bone, so the label is also set once for each bone with
            // the same number.
            curTran.localScale = ChangeBodyScaleByPos(originalSacle, uibslider.transform.parent.name, scaleValue(uibslider, _value));
        }
    }


    /// <summary>
    /// Chooses which axes the factor changes. Example with base (1,1,1) and curHumanBodyScale at
    /// (1,1,1): jiankuan with 1.1 gives (1.1,1,1); bichang with 0.9 then gives (1.1,1,0.9).
    /// tuichang scales only x, and every other part scales all three axes.
    /// </summary>
    private Vector3 ChangeBodyScaleByPos(Vector3 _scale, string bodyPosName, float calScaleValue)
    {
        Vector3 curValue = _scale;
        if (bodyPosName == "jiankuan")
        {
            curValue = new Vector3(curValue.x * calScaleValue, curValue.y, curHumanBodyScale.z);
            curHumanBodyScale = curValue;
        }
        else if (bodyPosName == "bichang")
        {
            curValue = new Vector3(curHumanBodyScale.x, curValue.y, curValue.z * calScaleValue);
            curHumanBodyScale = curValue;
        }
        else if (bodyPosName == "tuichang")
        {
            curValue = new Vector3(curValue.x * calScaleValue, curValue.y, curValue.z);
        }
        else
        {
            curValue *= calScaleValue;
        }
        return curValue;
    }

    float scaleValue(UISetBodySlider uibslider, float sliderValue)
    {
        float addValue = 0;
        float subValue = 0;
        string _Name = null;
        _Name = uibslider.transform.parent.name;
        float calValue = 0;
        // This plain linear value, from scaleMin at 0 to scaleMax at 1, is used only for the
        // label.
        calValue = (uibslider.scaleMax - uibslider.scaleMin) * sliderValue + uibslider.scaleMin;
        SetBodyLabel(uibslider, calValue);
        if (_Name == "jiankuan")
        {
            addValue = 0.13f;
            subValue = -0.35f;
        }
        else if (_Name == "bichang")
        {
            addValue = 0.05f;
            subValue = -0.3f;
        }
        else if (_Name == "tuichang")
        {
            addValue = 0.05f;
            subValue = -0.15f;
        }
        else if (_Name == "tunwei")
        {
            addValue = -0.1f;
            subValue = 0.08f;
        }
        else if (_Name == "datui")
        {
            addValue = 0;
            subValue = 0.8f;
        }
        else if (_Name == "xiongwei")
        {
            addValue = 0;
            subValue = 0.05f;
        }
        // The returned factor runs from scaleMin+addValue at 0 to scaleMax+subValue at 1. Example
        // for jiankuan with scaleMin 0.8, scaleMax 1.2 and slider 0.5: (0.85 - 0.93) * 0.5 + 0.93
        // = 0.89, while the label value is 1.0. Parts with no offsets, such as shengao and yaowei,
        // use the plain range.
        calValue = (uibslider.scaleMax + subValue - (uibslider.scaleMin + addValue)) * sliderValue + uibslider.scaleMin + addValue;
        return calValue;
    }

    public void SetBodyLabel(UISetBodySlider uibslider, float _value)
    {
        UILabel la = uibslider.uil;
        if (null == la)
        {
            return;
        }
        // The label shows the value times curVlaue with one decimal; for example, 1.0 with
        // curVlaue 170 shows "170.0".
        float value = _value * uibslider.curVlaue;
        la.text = value.ToString("0.0");
    }

    //待选服装与人偶骨骼绑定
    public void MatchBonePoint(Transform[] clothBones)
    {
        for (int i = 0; i < clothBones.Length; i++)
        {
            Transform cloth = clothBones[i];
            string bonePositonName = cloth.name;
            // Clothing bones with no figure bone of the same name are left where they are.
            if (HumanHip.instance.hipBoneDic.ContainsKey(bonePositonName))
            {
                Transform humanCur = HumanHip.instance.hipBoneDic[bonePositonName];
                Vector3 curScale = cloth.localPosition - humanCur.localPosition;
                // The clothing bone takes the figure bone's world position and rotation and is
                // then parented to it, so afterwards it follows that bone's animation and slider
                // scaling.
                cloth.position = humanCur.position;
                cloth.rotation = humanCur.rotation;
                cloth.localScale = humanCur.localScale;
                cloth.parent = humanCur;
            }
            else
            {
                continue;
            }
        }      
    }

    //检测该服装是否已加载模型
    private bool checkLoadClothModel(string clothName)
    {
        return false;
    }

    //服装飘动效果
    public void AddSkinnedCloth(GameObject clothSkin)
    {
        if (null == clothSkin)
        {
            return;
        }
        SkinnedCloth[] cloths = clothSkin.GetComponentsInChildren<SkinnedCloth>();
        for (int i = 0; i < cloths.Length; i++)
        {
            if (!cloths[i].enabled)
            {
               cloths[i].enabled = true;
            }
            // skinCloth is a single field, so after the loop it holds the last component found.
            skinCloth = cloths[i];

            // Each component found schedules its own reset in ShowSkinnedCloth.
            ShowSkinnedCloth();
        }      
 
    }


    public void ShowSkinnedCloth()
    {
        if (null == skinCloth)
        {
            return;
        }
        // Fades the cloth simulation in over 0.1 seconds and adds random acceleration on x and z
        // to start the flutter.
        skinCloth.SetEnabledFading(true, 0.1f);
        skinCloth.randomAcceleration = new Vector3(1, 0, 1);
        HideSkinnedCloth();
    }

    public void HideSkinnedCloth()
    {
        if (null == skinCloth)
        {
            return;
        }
        // The call is made by method name, so renaming FalseSkinnedCloth breaks it without a
        // compile error. It reads skinCloth when it fires, four seconds later.
        Invoke("FalseSkinnedCloth", 4);

    }
    private void FalseSkinnedCloth()
    {
        print("消除衣服效果");
        skinCloth.randomAcceleration = Vector3.zero;
    }

}
#endregion
