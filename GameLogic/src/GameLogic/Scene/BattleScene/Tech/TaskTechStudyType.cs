/*
 * Defines seven identifiers valued 0 to 6 in declaration order; the first one is the default
 * value.
 */
namespace GameLogic.Scene.BattleScene.Tech
{
    public enum TaskTechStudyType
    {
        出农民,
        电池,
        升级攻防,
        加速,
        轰炸,
        核武器,
        回城
    }
}
