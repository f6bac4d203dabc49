/*
 * Declares an internal delegate that takes no parameters and returns nothing.
 */
namespace GameLogic.Engine.ActionLimit
{
    delegate void ActionLimitDelegate();
}
