/*
 * A fort tech whose finished study makes the battle manager raise character properties through its
 * shared instance.
 */
namespace GameLogic.Scene.BattleScene.Tech
{
    class CSUpPropertyTech : CSBaseFortTech
    {
        public CSUpPropertyTech(string sName, bool bPlayer = false)
            : base(sName, bPlayer)
        {
        }

        protected override void StudyFinish()
        {
            CSBattleMgr.f_instance.UpCharacterProperty(false);
        }
    }
}
