/*
 * Makes every attacker a sufferer too, adding only the inside-of-wall flag.
 */
namespace GameLogic.Fight.Attacker
{
    using GameLogic.Entity;
    using GameLogic.Fight.Sufferer;

    interface IBaseAttacker : IBaseSufferer
    {
        bool f_bInsideOfWall { get; }
    }
}
