/*
 * Base for magic operations that act directly on a battler.
 */
using GameLogic.Fight.Sufferer;

namespace GameLogic.Fight.MagicOp
{
    abstract class CSFunctionMagicOp
    {
        public abstract void Do(CSBaseSufferer battler);
    }
}
