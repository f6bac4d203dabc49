/*
 * Attack rule whose only custom behaviour is its action: each attack plays the first skill
 * animation through PlayAni, with its second argument set to true.
 */
namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSBarrelAttackRuie : CSBaseAttackRule
    {
        public CSBarrelAttackRuie(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        { }
        override protected void PlayAction()
        {
            CSCharacter tempChar = m_character as CSCharacter;
            tempChar.PlayAni(EActionState.eAS_Skill01, true);
        } 
    }
}
