/*
 * Returns the static text string stored under the given id.
 */
namespace GameLogic.Config.ExposeToUnity
{
    public class I_StaticTextCfg
    {
        public static string GetStaticText(int uId)
        {
            return CSStaticTextCfg.GetData(uId).f_sStaticText;
        }
    }
}
