using UnityEngine;

namespace UI.Root
{
    /// <summary>
    /// One fort skill button: it can be pressed while the fort has the magic the skill costs.
    /// </summary>
    public class SCR_SkillBtn : MonoBehaviour
    {
        public Animation _aniSkill;

        /// <summary>
        /// 技能消耗的魔法值
        /// </summary>
        public int _uConsumeMP;

        public void SetMagicState(int uCurMP)
        {
            BoxCollider collider = GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = uCurMP >= _uConsumeMP;
            }
        }
    }
}
