/*
 * Fades an exposure flash on this object's shared material and, while it lasts, moves camera
 * layers so that "TurnLight" objects are drawn by their own camera. ReStart copies _ExposureColor
 * into _Delta and sets a per-frame alpha step of alpha divided by _Time, and saves the three
 * cameras' culling masks. Each Update lowers _Delta alpha by that step and keeps the layer swap
 * applied. Once the alpha can no longer drop, it restores the saved masks if the DLL's exposure
 * flag is set and clears that flag.
 */
using UnityEngine;
using GameLogic.Framework;

public class SCR_Exposure : MonoBehaviour
{
    float m_deltaAlpha;

    /// <summary>
    /// 主摄像机
    /// </summary>
    public Camera m_mainCamera;

    /// <summary>
    /// Gameobject的相机
    /// </summary>
    public Camera m_gameobjectLightCamera;

    /// <summary>
    /// 场景特效相机
    /// </summary>
    public Camera m_effectCamera;

    int m_mainCamera_oldMask;
    int m_gameobject_LightCamera_oldMask;
    int m_effectCamera_oldMask;

    void Start()
    {
        ReStart();
    }

    public void ReStart()
    {
        //渐变_白天黑夜皆需要添加
        Renderer renderer = GetComponent<Renderer>();
        if (!renderer)
            return;

        // sharedMaterial is edited directly, so every renderer using this material sees the fade.
        Material material = renderer.sharedMaterial;
        if (!material)
            return;

        Color color = material.GetColor("_ExposureColor");
        //初始曝光度
        material.SetColor("_Delta", color);
        float Lenth = material.GetFloat("_Time");

        // The step is applied once per Update, not per second: alpha 1 with _Time 50 gives 0.02,
        // about 50 frames; it never drops below 0.0000001.
        m_deltaAlpha = color.a / Lenth > 0.0000001f ? color.a / Lenth : 0.0000001f;

        // A missing camera saves mask 0.
        m_mainCamera_oldMask = m_mainCamera ? m_mainCamera.cullingMask : 0;
        m_gameobject_LightCamera_oldMask = m_gameobjectLightCamera ? m_gameobjectLightCamera.cullingMask : 0;
        m_effectCamera_oldMask = m_effectCamera ? m_effectCamera.cullingMask : 0;
    }

    private void GameObjectTurnLight()
    {
        // Every value here comes from layer names or saved masks, so calling this every frame of
        // the fade keeps the same result.
        m_gameobjectLightCamera.cullingMask = 1 << LayerMask.NameToLayer("TurnLight");
        m_mainCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("TurnLight"));

        m_mainCamera.cullingMask |= m_effectCamera_oldMask;
        m_effectCamera.cullingMask &= ~m_effectCamera_oldMask;
    }

    private void GameObjectRecover()
    {
        m_gameobjectLightCamera.cullingMask = m_gameobject_LightCamera_oldMask;
        m_mainCamera.cullingMask = m_mainCamera_oldMask;
        m_effectCamera.cullingMask = m_effectCamera_oldMask;
    }

    void Update()
    {
        //渐变_白天黑夜皆需要添加
        Renderer renderer = GetComponent<Renderer>();
        if (!renderer)
            return;

        Material material = renderer.sharedMaterial;
        if (!material)
            return;

        // The swap needs all three cameras and runs only while the fade still has a full step
        // left.
        if (m_mainCamera && m_gameobjectLightCamera && m_effectCamera && material.GetColor("_Delta").a - m_deltaAlpha > 0.0000001f)
        {
            GameObjectTurnLight();
        }

        Color color = material.GetColor("_Delta");

        if (color.a - m_deltaAlpha > 0.0000001f)
        {
            color.a = color.a - m_deltaAlpha;
            material.SetColor("_Delta", color);
        }
        else
        {
            // The masks are restored once, when the fade is over, the DLL's exposure flag is set
            // and this object is active; clearing the flag keeps later frames from restoring
            // again.
            if (I_Unity2Dll.GetCameraExposure() && this.gameObject.activeSelf)
            {
                //gameObject 恢复
                if (m_mainCamera && m_gameobjectLightCamera && m_effectCamera)
                {
                    GameObjectRecover();
                }
                I_Unity2Dll.SetCameraExposure(false);
            }
        }
    }
}
