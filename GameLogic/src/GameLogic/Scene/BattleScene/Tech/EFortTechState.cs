/*
 * The explicit values 0 to 3 keep the numbering fixed even if members are reordered.
 */
namespace GameLogic.Scene.BattleScene.Tech
{
    enum EFortTechState
    {
        efts_NoStudy = 0,
        efts_Study = 1,
        efts_Studying = 2,
        efts_Using = 3
    }
}
