/*
 * Keeps a unit's slider placed at its title object. The constructor registers the slider for
 * per-frame updates and stores it on the unit. Each update then passes the entity id and the title
 * position to CSDll2Unity.UpdateSliderPos.
 */
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.ConcretEntity.Character
{
    class CSCharacterSlider : IUpdateObserver
    {
        CSCharacter m_character;
        public CSCharacterSlider(CSCharacter character)
        {
            m_character = character;
            CSUpdateMgr.RegisterUpdate(this);
            character.f_sliderCS = this;
        }

        public void OnUpdate()
        {
            // The position is sent only when a character is set, whatever the rest-time flag says.
            if (m_character != null || CSBattleMgr.f_instance.f_bIsRestTime)
            {
                if (m_character != null)
                {
                    CSDll2Unity.UpdateSliderPos(m_character.f_uEntityId, m_character.f_goTitle.transform.position);
                }
            }
        }
    }
}
