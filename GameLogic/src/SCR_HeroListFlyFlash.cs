/*
 * Moves one hero list entry up from a start height to its resting height, bending it sideways
 * along a curve, then removes itself and lowers the owning list's fly count.
 */
using UnityEngine;
using GameLogic.Config;

public class SCR_HeroListFlyFlash : MonoBehaviour 
{
	SCR_HeroListScroll m_heroLstScroll;
	Transform m_transUIRoot;
	float m_fCurPosY;
	float m_fEndPosY;
	float m_fDis;
	bool m_bPlay;

	public void Init(Transform transUIRoot, float fCurPosY, float fEndPosY, SCR_HeroListScroll heroLstScroll)
	{
		m_transUIRoot = transUIRoot;
		m_fCurPosY = fCurPosY;
		m_fEndPosY = fEndPosY;
		m_fDis = 432f;
		m_bPlay = true;
		m_heroLstScroll = heroLstScroll;
	}

	void Update () 
	{
		if (m_bPlay && m_transUIRoot != null)
		{
			// On arrival the entry snaps to the end height, hiding any overshoot.
			if (m_fCurPosY >= m_fEndPosY)
			{
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_fEndPosY, 0f);
				DestroyImmediate(this);
				m_heroLstScroll.m_uFlyCount -= 1;
				
				return;
			}
			
			transform.localPosition = new Vector3(0f, m_fCurPosY, 0f);
			
			Vector3 vecPos = m_transUIRoot.InverseTransformPoint(transform.position);
			
			if (vecPos.y > -500f && vecPos.y < 500f)
			{
				float zero = 0f;
				float fPosY = vecPos.y;
				// Same curve as SCR_HeroListScroll.onClipMove; y = 0 gives x = -220.
				float fPosX = 0.0014285714f * fPosY * fPosY + 0.5f * fPosY - 220f;		
				
				transform.localPosition = new Vector3(fPosX, transform.localPosition.y, zero);
			}
			else
			{
				transform.localPosition = new Vector3(0f, transform.localPosition.y, 0f);
			}
			
			
			float fMoveDis = m_fMaxSpeed * Time.deltaTime;
			
			if (Mathf.Abs(m_fEndPosY - m_fCurPosY) < m_fDis)
			{
				// Within 432 units of the end, speed scales by remaining distance / 432 + 0.2; 216
				// left gives 0.7 × 5000 = 3500 per second.
				fMoveDis *= Mathf.Abs(m_fEndPosY - m_fCurPosY) / m_fDis + 0.2f;
			}
			
			m_fCurPosY += fMoveDis;
		}
	}
	
	float m_fMaxSpeed = 5000f;
}
