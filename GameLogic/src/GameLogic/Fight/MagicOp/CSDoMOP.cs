/*
 * Base for magic operations that act on a magic effect GameObject.
 */
namespace GameLogic.Fight.MagicOp
{
    abstract class CSDoMOP
    {
        public abstract void Do(UnityEngine.GameObject MagicEffectObject);
    }
}
