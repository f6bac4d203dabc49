/*
 * Registers itself with the update manager on construction, then on each update sends the fort
 * title's position to the Unity layer as the fort's slider position, but only while the account
 * owns the 基地增强3 entry.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Item.Counsellor;
using GameLogic.Scene;
using GameLogic.Framework;
using GameLogic.UI.Demo2Scene;
namespace GameLogic.ConcretEntity.Building.Fort
{
    class CSFortSlider : IUpdateObserver
    {
        CSFort m_fort;
        public CSFortSlider(CSFort fort)
        {
            m_fort = fort;
            CSUpdateMgr.RegisterUpdate(this);
        }
       public void OnUpdate()
       {
           if (m_fort != null)
           {
               if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("基地增强3"))
               {
                   CSDll2Unity.UpdateSliderPos(m_fort.f_uEntityId, m_fort.f_goTitle.transform.position);
               }
           }
       }
    }
}
