using GameLogic.ConcretEntity.Effect;
using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// Pool of particle effects. Each instance is built as CSPrefabMgr builds an unpooled effect:
    /// a controller object named after the template, whose only child is the clone, named
    /// "Effect", carrying SCR_Effect initialised with the controller.
    /// </summary>
    public class CSParticleEffectPrefabPool : CSPrefabPool
    {
        public CSParticleEffectPrefabPool(GameObject goPrefab, string sName, int iLimit, int uPreAlloc, string sChangeLimit)
            : base(goPrefab, sName, iLimit, uPreAlloc, sChangeLimit)
        {
        }

        protected override GameObject CreateInstance()
        {
            GameObject goEffectController = new GameObject(m_goPrefab.name);
            GameObject goEffect = Object.Instantiate(m_goPrefab) as GameObject;
            SCR_Effect effect = goEffect.AddComponent<SCR_Effect>();
            goEffect.name = "Effect";
            goEffect.transform.parent = goEffectController.transform;
            goEffect.transform.localPosition = Vector3.zero;
            effect.Init(goEffectController);
            return goEffectController;
        }
    }
}
