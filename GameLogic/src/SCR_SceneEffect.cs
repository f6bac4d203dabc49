/*
 * Fires one hit on this object's Forcefield at a fixed point 0.1 s after start. From 4 s on, it
 * asks I_Unity2Dll to destroy the scene effect on each frame.
 */
using UnityEngine;
using GameLogic.Framework;

public class SCR_SceneEffect : MonoBehaviour {
	
	float m_DisappearTime = 5;
	public float _HitPower = 10;
	public float _StartAlpha = 0.02f;

	bool m_bHit;
	float m_fTime;

	// Use this for initialization
	void Start () {

		m_bHit = false;
		m_fTime = 0;
		Forcefield shield = gameObject.GetComponent<Forcefield>();
		if (shield != null)
		{
			m_DisappearTime = shield.DecaySpeed;
		}
	}

	void CreateSceneEffect()
	{
		m_bHit = true;
		Vector3 pos = new Vector3(0.3f, 0.2f, -3.1f);
		Forcefield shield = gameObject.GetComponent<Forcefield>();
		if (shield != null)
		{
			shield.OnHit(pos, _HitPower, _StartAlpha);
		}
	}

	// Update is called once per frame
	void Update () {

		m_fTime += Time.deltaTime;
		if (m_fTime >= 0.1f && m_bHit == false)
		{
			CreateSceneEffect();
		}
		if (m_fTime >= 4 && m_bHit == true)
		{
			I_Unity2Dll.DestroySceneEffect();
		}
	}

}
