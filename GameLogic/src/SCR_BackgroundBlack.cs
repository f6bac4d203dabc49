/*
 * Fades in a dark overlay while I_Unity2Dll.GetBackgroundBlack is true, and moves the "TurnLight"
 * layer onto its own camera. Start works out a per-frame alpha step, makes "_DeltaColor"
 * transparent and saves each camera's culling mask. While the flag holds, Update raises
 * "_DeltaColor" alpha until it reaches the "_Color" alpha. When the flag clears, the saved masks
 * are put back.
 */
using UnityEngine;

public class SCR_BackgroundBlack : MonoBehaviour
{
    private float m_deltaAlpha = 0;
    public Camera m_mainCamera;
    public Camera m_gameobjectLightCamera;
    public Camera m_effectCamera;

    private int m_mainCamera_oldMask;
    private int m_gameobject_LightCamera_oldMask;
    private int m_effectCamera_oldMask;

	void Start ()
    {
        if (false == GetComponent<Renderer>())
        {
            return;
        }
        Material material = GetComponent<Renderer>().sharedMaterial;
        if (false == material)
        {
            return;
        }
        Color finalColor = material.GetColor("_Color");
        float MaxRuntime = material.GetFloat("_Time");
        // The step is the target alpha divided by "_Time", with a floor of 0.0000001. It is added
        // once per Update, so "_Time" counts frames: alpha 0.8 with "_Time" 40 gives 0.02 per
        // frame, which reaches 0.8 in 40 frames.
        m_deltaAlpha = finalColor.a / MaxRuntime > 0.0000001f ? finalColor.a / MaxRuntime : 0.0000001f;
        finalColor.a = 0;
        material.SetColor("_DeltaColor", finalColor);

        m_mainCamera_oldMask = m_mainCamera ? m_mainCamera.cullingMask : 0;
        m_gameobject_LightCamera_oldMask = m_gameobjectLightCamera ? m_gameobjectLightCamera.cullingMask : 0;
        m_effectCamera_oldMask = m_effectCamera ? m_effectCamera.cullingMask : 0;
	}

    /// <summary>
    /// The light camera draws only TurnLight. The main camera drops TurnLight and takes the effect
    /// camera's saved layers, which the effect camera loses. Running this every frame gives the
    /// same masks each time.
    /// </summary>
    void GameObjectTurnLight()
    {
        m_gameobjectLightCamera.cullingMask = (1 << LayerMask.NameToLayer("TurnLight"));
        m_mainCamera.cullingMask = m_mainCamera.cullingMask & ~(1 << LayerMask.NameToLayer("TurnLight"));
        m_mainCamera.cullingMask = m_mainCamera.cullingMask | m_effectCamera_oldMask;
        m_effectCamera.cullingMask = m_effectCamera.cullingMask&~m_effectCamera_oldMask;
    }

    void GameObjectRecover()
    {
        m_gameobjectLightCamera.cullingMask = m_gameobject_LightCamera_oldMask;
        m_mainCamera.cullingMask = m_mainCamera_oldMask;
        m_effectCamera.cullingMask = m_effectCamera_oldMask;
    }
	
	void Update ()
    {
        if (true == GameLogic.Framework.I_Unity2Dll.GetBackgroundBlack())
        {
            if (false == GetComponent<Renderer>())
            {
                return;
            }
            Material material = GetComponent<Renderer>().sharedMaterial;
            if (false == material)
            {
                return;
            }

            if (m_mainCamera && m_gameobjectLightCamera && m_effectCamera)
            {
                GameObjectTurnLight();
            }
            Color deltaColor = material.GetColor("_DeltaColor");
            Color finalColor = material.GetColor("_Color");
            // The 0.0000001 margin lets the last step land on the target despite float rounding.
            if ((deltaColor.a + m_deltaAlpha) < (finalColor.a + 0.0000001f))
            {
                deltaColor.a += m_deltaAlpha;
                material.SetColor("_DeltaColor", deltaColor);
            }
        }
        else
        {
            if (m_mainCamera && m_gameobjectLightCamera && m_effectCamera)
            {
                GameObjectRecover();
            }
        }
	}
}
