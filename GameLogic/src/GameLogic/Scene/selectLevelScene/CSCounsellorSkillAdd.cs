/*
 * Walks the on-battle counsellor's skill-add entries against the deployed heroes when a battle
 * starts. A lazily created singleton exposes EnterBattleAddCounsellorSkill. That method reads the
 * counsellor name from CSCounsellor, the comma-separated hero list from client data and the
 * counsellor's config. For each entry whose type names heroes or a race, it visits every deployed
 * hero's soldier config and property data.
 */
using System;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Item.Counsellor;
using GameLogic.Framework;

namespace GameLogic.Scene.selectLevelScene
{
    class CSCounsellorSkillAdd
    {
        private CSCounsellorSkillAdd()
        {

        }
        /// <summary>
        /// Created on first access; the private constructor makes this property the only way to get
        /// an instance.
        /// </summary>
        public static CSCounsellorSkillAdd f_instace
        {
            get
            {
                if (ms_instance == null)
                    ms_instance = new CSCounsellorSkillAdd();
                return ms_instance;
            }
        }

        public void EnterBattleAddCounsellorSkill()
        {
            InitHeroProperty();
            // Nothing happens without an on-battle counsellor. With one, its CSCounsellorCfg row
            // must exist, since counsellorCfg is used without a check.
            if (CSCounsellor._sOnBattleCounsellorName != null)
            {
                string sName = CSCounsellor._sOnBattleCounsellorName;
                string heros = I_Unity2Dll.RetClientDataInfo("上阵英雄");
                // An empty hero string splits into one empty name, which is still looked up.
                string[] heroTemp = heros.Split(',');
                CSCounsellorCfg counsellorCfg = CSCounsellorCfg.GetData(sName);
                for (int i = 0; i < counsellorCfg.addInfoNum; i++)
                {
                    string sAddType;
                    string sSkillType;
                    float sAddNum;
                    // Each index below addInfoNum yields the target type, the skill type and the
                    // amount through out parameters.
                    counsellorCfg.GetASkillAddInfo(i, out sAddType, out sSkillType, out sAddNum);
                    //英雄，技能都属于英雄行列的基本看类别相同就可以了
                    if (sAddType.Contains("英雄")
                        || sAddType.Contains("人类")
                        || sAddType.Contains("机器人")
                        || sAddType.Contains("精灵"))
                    {
                        for (int j = 0; j < heroTemp.Length; j++)
                        {
                            CSSoldierCfg soldinercfg = CSSoldierCfg.GetData(heroTemp[j]);
                            CSHeroProperyData property = CSHeroProperyData.GetData(heroTemp[j],true);

                            if (!sAddType.Contains("英雄"))
                            {
                                if (soldinercfg.f_sRace == "人类")
                                {
                                    sAddType.Contains("人类");
                                }
                                if (soldinercfg.f_sRace == "机器人")
                                {
                                    sAddType.Contains("机器人");
                                }
                                if (soldinercfg.f_sRace == "精灵")
                                {
                                    sAddType.Contains("精灵");
                                }
                            }
                        }
                    }
                }
            }
        }

        void InitHeroProperty()
        {

        }

        static CSCounsellorSkillAdd ms_instance;
    }
}
