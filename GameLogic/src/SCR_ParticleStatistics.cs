/*
 * Tracks every live GameObject carrying this component in one static list. The objects are added
 * in Start and removed in OnDisable or OnDestroy. The static methods count particle systems and
 * live particles on each tracked object and its direct children.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character;

public class SCR_ParticleStatistics : MonoBehaviour 
{
	
	/// <summary>
	/// Shared by every instance. A component disabled and then re-enabled is not added back, since
	/// Start runs only once per component.
	/// </summary>
	static List<GameObject> m_EffectObjs = new List<GameObject>();
	
	void Start () 
	{
		m_EffectObjs.Add(this.gameObject);
	}
	
	void OnDestroy()
	{
		m_EffectObjs.Remove(this.gameObject);
	}
	
	//是为了歼灭战，因为歼灭战结束之后，所产生的所有Character实例被清理掉
	void OnDisable()
	{
		m_EffectObjs.Remove(this.gameObject);
	}
	
	
	/// <summary>
	/// Only the object and its direct children are checked, not deeper descendants. A root with a
	/// system plus two children with systems counts 3.
	/// </summary>
	public static int GetParticleSystemCounts()
	{
		int particleSysCounts = 0;
		for(int i=0;i<m_EffectObjs.Count;++i)
		{
			GameObject parent = m_EffectObjs[i].transform.gameObject; 
			ParticleSystem parentParticle = parent.GetComponent<ParticleSystem>();
			if(parentParticle)
			{
				particleSysCounts++;
			}
			for(int j=0;j<m_EffectObjs[i].transform.childCount;++j)
			{
				GameObject child = m_EffectObjs[i].transform.GetChild(j).gameObject; 
				ParticleSystem childParticle = child.GetComponent<ParticleSystem>();
				if(childParticle)
				{
					particleSysCounts++;
				}
			}
		}
		return particleSysCounts;
	}
	
	/// <summary>
	/// Sums live particles over the same scope as GetParticleSystemCounts.
	/// </summary>
	public static int GetParticleCounts()
	{
		int particleCounts = 0;
		for(int i=0;i<m_EffectObjs.Count;++i)
		{
			GameObject parent = m_EffectObjs[i].transform.gameObject; 
			ParticleSystem parentParticle = parent.GetComponent<ParticleSystem>();
			if(parentParticle)
			{
				particleCounts += parentParticle.particleCount;
			}
			for(int j=0;j<m_EffectObjs[i].transform.childCount;++j)
			{
				GameObject child = m_EffectObjs[i].transform.GetChild(j).gameObject; 
				ParticleSystem childParticle = child.GetComponent<ParticleSystem>();
				if(childParticle)
				{
					particleCounts += childParticle.particleCount;
				}
			}
		}
		return particleCounts;
	}
	
}
