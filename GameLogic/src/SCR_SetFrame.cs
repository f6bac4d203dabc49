using UnityEngine;

/// <summary>
/// Frame rates set in the inspector: SCR_GameMain.SetPlatForm uses them on phones when a scene is
/// loaded.
/// </summary>
public class SCR_SetFrame : MonoBehaviour
{
    public int _uMainlineSceneFrame = 30;
    public int _uOthersSceneFrame = 60;

    private static SCR_SetFrame ms_instance;

    public static SCR_SetFrame f_instance
    {
        get { return ms_instance; }
    }

    void Awake()
    {
        ms_instance = this;
    }
}
