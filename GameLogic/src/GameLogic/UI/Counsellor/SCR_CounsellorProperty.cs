/*
 * Holds the nickname attached to each carousel card, which the other counsellor scripts read to
 * identify the centred card.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;

namespace GameLogic.UI.Counsellor
{
    class SCR_CounsellorProperty : MonoBehaviour
    {
        private string m_sNikeName;

        public string SNikeName
        {
            get { return m_sNikeName; }
            set { m_sNikeName = value; }
        }

    }
}
