/*
 * Hurts every target found by a sector check around the casting character, once each. The caster
 * is read from the SCR_Character two levels above the effect object. The checker reports targets
 * through CallBack, which fills lstTarget, and Do then applies damage and the attack effect to
 * each target.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameLogic.AI.CheckTarget;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Fight.Sufferer;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSCircleMOP : CSDoMOP
    {
        private List<CSBaseSufferer> lstTarget = new List<CSBaseSufferer>();

        public void CallBack(CSBaseSufferer target)
        {
            // Drops repeats, so a target reported twice is hurt only once.
            if (!this.lstTarget.Contains(target))
            {
                this.lstTarget.Add(target);
            }
        }

        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter f_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            // Cleared first because the same list is reused on every cast.
            this.lstTarget.Clear();
            CSCheckTarget.CheckSectorHurtTarget(f_character, new CSCheckTarget.OnChecktargetDelegate(this.CallBack), true);
            if (this.lstTarget.Count > 0)
            {
                for (int i = 0; i < this.lstTarget.Count; i++)
                {
                    // Gap between the two bodies' edges: centres 5 apart with radii 1 and 0.5 give
                    // 3.5, which is passed to Hurt.
                    float fBattleDis = Vector3.Distance(this.lstTarget[i].f_position, f_character.f_position) - f_character.f_fRadius;
                    fBattleDis -= this.lstTarget[i].f_fRadius;
                    this.lstTarget[i].Hurt(f_character, Vector3.zero, Vector3.zero, fBattleDis, false, 0f, false, " ", " ", 1f);
                    f_character.AddAttackEffect(this.lstTarget[i], false);
                }
            }
        }
    }
}
