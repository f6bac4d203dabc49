namespace GameLogic.ConcretEntity.Character.AttackImpact
{
    /// <summary>
    /// 降低攻击速度: the same entry form as the move slow; the scale divides the attack speed, so
    /// 0.5 doubles the attack cooldown for the given time.
    /// </summary>
    class CSSlowAttackSpeedImpact : CSBaseAttackImpact
    {
        public CSSlowAttackSpeedImpact(string sNeedPro)
            : base(sNeedPro)
        {
        }

        protected override void SetScale(CSCharacter character, float fScale)
        {
            character.SetAttackCDScale(fScale);
        }
    }
}
