using UnityEngine;

/// <summary>
/// Debug switches set in the inspector of the first scene.
/// </summary>
public class SCR_AddDebugScript : MonoBehaviour
{
    //显示对象数及魔法值
    public bool _bShowObjAndMagicValue = false;

    private static bool ms_bShowObjAndMagicValue = false;

    public static bool f_bShowObjAndMagicValue
    {
        get { return ms_bShowObjAndMagicValue; }
    }

    void Awake()
    {
        ms_bShowObjAndMagicValue = _bShowObjAndMagicValue;
    }
}
