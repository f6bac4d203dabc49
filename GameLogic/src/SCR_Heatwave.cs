/*
 * Plays a one-off heat-wave effect on a plane under this object, then leaves a steady heat
 * distortion in its place. Init builds or reuses the material and plane and turns the wave on.
 * Update then grows the plane from scale 0 to 1 over 0.7 units of time while the bump strength
 * falls from 64 to 0. When the time runs out, Update switches to a distortion shader, loads its
 * two textures and stops animating the wave.
 */
using GameEngine.TimeMgr;
using GameLogic.Load;
using GameLogic.Scene.BattleScene;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SCR_Heatwave : MonoBehaviour
{
    private GameObject m_objHeatwave;
    private Material m_material;
    private float m_fStartSize;
    private float m_fMaxSize;
    private float m_fBaseDuration;
    private float m_fElapsedTime;
    /// <summary>
    /// Elapsed time divided by duration; it passes 1 on the final wave frame.
    /// </summary>
    private float m_fNormalizedTime;
    /// <summary>
    /// False until Init runs, so Update does nothing before Init has created the time checkpoint.
    /// </summary>
    private bool m_bWave;
    private float m_fDistortion = 64f;
    private CSTimeCheckPoint m_timeCheckPoint;

    public void Init()
    {
        this.m_fStartSize = 0f;
        this.m_fMaxSize = 1f;
        this.m_bWave = true;
        this.m_fBaseDuration = 0.7f;
        this.m_fElapsedTime = 0f;
        this.m_fNormalizedTime = 0f;
        this.m_timeCheckPoint = new CSTimeCheckPoint();
        // A material kept from an earlier Init is reused with its shader reset to the wave shader,
        // because the end of the wave swaps that shader.
        if (this.m_material == null)
        {
            this.m_material = new Material(Shader.Find("BZWS/HeatWave"));
            this.m_material.name = "Heatwave-Default";
        }
        else
        {
            this.m_material.shader = Shader.Find("BZWS/HeatWave");
        }
        // The bump texture is applied whenever the load callback delivers it.
        SCR_ResourcesLoad.ResourcesLoadCallback resourcesLoadCallback = delegate (UnityEngine.Object obj) {
            Texture2D normalTexture = (Texture2D) obj;
            this.m_material.SetTexture("_BumpMap", normalTexture);
        };
        SCR_ResourcesLoad.ResourcesLoad(resourcesLoadCallback, "Textures/Effect/Heatwave", typeof(Texture2D));
        if (this.m_objHeatwave == null)
        {
            this.m_objHeatwave = GameObject.CreatePrimitive(PrimitiveType.Plane);
            this.m_objHeatwave.name = "Heatwave";
            this.m_objHeatwave.transform.rotation = new Quaternion();
            this.m_objHeatwave.transform.parent = base.transform;
            // Placed one unit below this object, with the collider removed so the plane has no
            // collision.
            this.m_objHeatwave.transform.localPosition = Vector3.zero + new Vector3(0f, -1f, 0f);
            UnityEngine.Object.Destroy(this.m_objHeatwave.GetComponent(typeof(MeshCollider)));
        }
        else if (base.transform.parent != null)
        {
            // When the plane field is already set and this object has a parent, Init looks the
            // child up again by name.
            this.m_objHeatwave = base.transform.FindChild("Heatwave").gameObject;
        }
        this.m_objHeatwave.renderer.material = this.m_material;
    }

    private void Update()
    {
        if (SystemInfo.supportsImageEffects && (bool) this.m_objHeatwave && this.m_bWave)
        {
            // Calling GetElapse and then SetCheckPoint adds only the time since the previous
            // frame.
            this.m_fElapsedTime += this.m_timeCheckPoint.GetElapse();
            this.m_timeCheckPoint.SetCheckPoint();
            this.m_fNormalizedTime = this.m_fElapsedTime / this.m_fBaseDuration;
            this.m_objHeatwave.renderer.material.SetFloat("_BumpAmt", (1f - this.m_fNormalizedTime) * this.m_fDistortion);
            // Example: elapsed 0.35 gives normalized 0.5, so bump 32 and scale 0.5. Mathf.Lerp
            // clamps, so the scale never exceeds 1.
            float x = Mathf.Lerp(this.m_fStartSize, this.m_fMaxSize, this.m_fNormalizedTime);
            this.m_objHeatwave.gameObject.transform.localScale = new Vector3(x, x, x);
            // Runs once: m_bWave is set false below, so later frames skip the whole block.
            if (this.m_fElapsedTime > this.m_fBaseDuration)
            {
                this.m_objHeatwave.renderer.material.shader = Shader.Find("BZWS/HeatDistortion");
                SCR_ResourcesLoad.ResourcesLoadCallback resourcesLoadCallback = delegate (UnityEngine.Object obj) {
                    Texture2D tex = (Texture2D) obj;
                    this.m_objHeatwave.renderer.material.SetTexture("_NoiseTex", tex);
                };
                SCR_ResourcesLoad.ResourcesLoad(resourcesLoadCallback, "Textures/Water/DistortionMap", typeof(Texture2D));
                SCR_ResourcesLoad.ResourcesLoadCallback callback2 = delegate (UnityEngine.Object obj) {
                    Texture2D tex = (Texture2D) obj;
                    this.m_objHeatwave.renderer.material.SetTexture("_AreaTex", tex);
                };
                SCR_ResourcesLoad.ResourcesLoad(callback2, "Textures/Effect/TEX_glow", typeof(Texture2D));
                this.m_bWave = false;
            }
        }
    }
}
