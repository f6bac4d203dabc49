/*
 * Draws a vertical line from this object down to its matching point on the floor graph each frame,
 * once InitSkyLine has run. Until then, Update does nothing.
 */
using UnityEngine;

public class SCR_SkyLineEffect : MonoBehaviour {

    private LineRenderer m_lineSkyEffect;
    private ParticleSystem m_particleSkyEffect;
    
    private bool m_bShow = false;

    void Awake()
    {
        m_bShow = false;
    }

    public void InitSkyLine()
    {
        m_bShow = true;
        m_lineSkyEffect = GetComponentInChildren<LineRenderer>();
        m_particleSkyEffect = GetComponentInChildren<ParticleSystem>();
        // The particle is placed 0.1 above the floor point only here, while the line end is
        // recomputed every frame in Update.
        Vector3 post = AstarPath.active.GetSuitGraphPostion(this.transform.position, "FloorGraph");
        m_particleSkyEffect.transform.position = post + Vector3.up * 0.1f;
    }

	void Update ()
    {
        if (!m_bShow)
            return;
        Vector3 post = AstarPath.active.GetSuitGraphPostion(this.transform.position,"FloorGraph");
        m_lineSkyEffect.SetPosition(0, this.transform.position);
        m_lineSkyEffect.SetPosition(1, post);
	}


}
