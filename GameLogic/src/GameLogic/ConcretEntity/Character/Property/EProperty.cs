/*
 * Names ten character stats as int-backed values, from 0 (eP_MaxHp) to 9 (eP_HurtCount), in
 * declaration order.
 */
namespace GameLogic.ConcretEntity.Character.Property
{
    public enum EProperty
    {
        eP_MaxHp,
        eP_ATK,
        eP_PhyCrit,
        eP_Avoid,
        eP_AttackSpeed,
        eP_MoveSpeed,
        eP_AttackRange,
        eP_HurtRange,
        eP_HurtAngle,
        eP_HurtCount
    }
}
