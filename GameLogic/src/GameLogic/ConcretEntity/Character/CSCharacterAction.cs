/*
 * Wraps a character so that action states are played by forwarding them to the character's
 * PlayAni.
 */
using GameLogic.ConcretEntity.Character;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character
{
    class CSCharacterAction
    {
        private CSCharacter m_character = null;

        public CSCharacterAction(CSCharacter character)
        {
            m_character = character;
        }

        /// <summary>
        /// bClampForever is passed through unchanged and defaults to false.
        /// </summary>
        public void DoActionState(EActionState eActionState, bool bClampForever = false)
        {
            m_character.PlayAni(eActionState, bClampForever);
        }
    }
}
