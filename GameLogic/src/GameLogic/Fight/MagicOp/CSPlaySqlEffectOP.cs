/*
 * Spawns an animation particle effect on a sufferer using the settings in an SCR_AniFxData. The
 * effect attaches to the bone named in the data. That bone is taken from the sufferer, or from the
 * given object's SCR_CharacterReplace when SplEffectPos is passed. "Basepaodan" on a fort is
 * placed unbound at a random point around the fort's target. Any other effect is skipped when an
 * active object whose name contains the effect name already sits under the bind point, so the same
 * effect is not stacked.
 */
using GameLogic.Common;
using GameLogic.ConcretEntity;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.Fight.MagicOp
{
	/* 操作魔法-播放特效
	 * 
	 */
	internal class CSPlaySqlEffectOP
	{
		public void	Do( CSBaseSufferer suferer,Object objAniFxData, GameObject SplEffectPos = null  )
		{
			// objAniFxData must be an SCR_AniFxData. This cast runs before the sufferer null
			// check.
			SCR_AniFxData tmpScrAniFxData = (SCR_AniFxData)objAniFxData;
            if (null == suferer)
            {
                return;
            }
            Vector3 offsetPos = Vector3.zero;
            string sFxName = tmpScrAniFxData.f_m_aniFxData.f_sFxName;
            uint uFrame = tmpScrAniFxData.f_m_aniFxData.f_uFrame;
            string sBindBone = tmpScrAniFxData.f_m_aniFxData.f_sBindBone;
            bool bIsLoop = tmpScrAniFxData.f_m_aniFxData.f_bIsLoop;
            bool bIsBind = tmpScrAniFxData.f_m_aniFxData.f_bIsBind;
            bool bIsFollow = tmpScrAniFxData.f_m_aniFxData.f_bIsFollow;
            float fDestoryTime = tmpScrAniFxData.f_m_aniFxData.f_fDestoryTime;
            float fScale = tmpScrAniFxData.f_m_aniFxData.f_fScale;
            // A scale of 0 in the data is treated as 1, so the effect still shows at normal size.
            if (fScale == 0)
            {
                fScale = 1;
            }

            if (SplEffectPos == null)
            {
                //挂点
                SplEffectPos = suferer.GetChildren(sBindBone);
            }
            else
            {
                // When a position object is passed, it must carry SCR_CharacterReplace. The bone
                // is then looked up on that object rather than on the sufferer.
                SCR_CharacterReplace tmpCharacter = SplEffectPos.GetComponent<SCR_CharacterReplace>();
                SplEffectPos = tmpCharacter.GetChildren(sBindBone);
            }
            if ("Basepaodan" == sFxName)
            {
                CSFort tmpFort = suferer as CSFort;
                // A "Basepaodan" on a sufferer that is not a fort spawns nothing.
                if (tmpFort != null)
                {
                    CSBaseSufferer tmptar = tmpFort.f_target;
                    offsetPos = tmptar.f_position;
                    bIsBind = false;
                    SplEffectPos = null;
                    // Each offset falls between -3 and 3. For example, rolls of 4.2 and 1.0 give
                    // fx 1.2 and fz -2.0, and fz is applied on x while fx is applied on z.
                    float fx = UnityEngine.Random.Range(0f, 6f) - 3;
                    float fz = UnityEngine.Random.Range(0f, 6f) - 3;
                    offsetPos = offsetPos + new Vector3(fz, 0, fx);
                    // The effect is spawned with no parent, so it stays where it is placed instead
                    // of following anything.
                    CSEffectControler.CreateParticleEffect(sFxName, offsetPos, fDestoryTime, fScale, false, null);
                }
            }
            else
            {
                if (SplEffectPos != null)
                {
                    // The search covers the bind point itself and all of its descendants, and
                    // matches by substring.
                    Transform[] tmpChildrenGameObjects = SplEffectPos.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < tmpChildrenGameObjects.Length; i++)
                    {
                        if (tmpChildrenGameObjects[i].gameObject.name.Contains(sFxName))
                        {
                            bool bActive = tmpChildrenGameObjects[i].gameObject.activeSelf;
                            if (bActive == true)
                            {
                                return;
                            }
                        }
                    }
                }
                // offsetPos is still zero here, so the effect is placed through the bind point,
                // rotated to the sufferer and given the loop and follow flags.
                CSEffectControler.CreateParticleEffect(sFxName, offsetPos, fDestoryTime, fScale, bIsBind,
                  SplEffectPos, suferer.f_quaRotation, bIsLoop, bIsFollow, false);
            }
        }
	}
}
