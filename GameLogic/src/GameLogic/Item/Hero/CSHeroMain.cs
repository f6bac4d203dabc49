/*
 * Gathers the data shown on the hero main screen and works out whether any unlocked hero has an
 * action available. GetHeroMainData reads one hero's progress, configs and bag counts, builds
 * per-part equipment icon, frame and rune-state maps plus four skill slots, and pushes them to the
 * Unity side in three CSDll2Unity calls, together with the list built by CSHeroList. RetCanEquip
 * scans unlocked heroes for a part upgrade, stage break, star rise or skill upgrade, stores the
 * result in ms_bCanEquip and forwards it to the menu and chapter buttons when their instances
 * exist. The other helpers map equipment states to labels, gate rune state on stage and copy hero
 * properties into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.Framework;
using GameLogic.Rpc;

namespace GameLogic.Item.Hero
{
    /// <summary>
    /// 英雄主界面数据
    /// </summary>
    class CSHeroMain
    {
        #region 数据
        public static Dictionary<string, float> ms_dicHeroData = new Dictionary<string, float>();
        private static bool ms_bCanEquip = false;

        /// <summary>
        /// Exposed through f_SkillStage, one value per skill slot.
        /// </summary>
        private static int[] ms_arrSkillNeedStage = new int[4] { 1, 2, 3, 4 };

        /// <summary>
        /// Filled by SaveUnLockedHeroName with unlocked names that have hero data, in the order the
        /// source string gives.
        /// </summary>
        static public List<string> m_HeroNamelst = new List<string>();


        #endregion
        #region 外部接口
        #region 英雄信息获取
        /// <summary>
        /// 更新SkillLabel;
        ///2018.1.27
        /// </summary>
        /// <param name="heroName"></param>
        public static void GetHeroMainData(string heroName)
        {
            CSHeroData data = CSHeroData.GetHeroData(heroName);
            CSSoldierCfg tb = CSSoldierCfg.GetData(heroName);
            CSCardSpriteCfg cardSprite = CSCardSpriteCfg.GetData(heroName);
            Dictionary<int, string> lstEquipInlayName = CSInitHeroData.GetHeroEquipInlayMsg(heroName);

            // Without hero data, star and stage default to 1, so an unowned hero shows star-1
            // soul-stone needs and stage-1 advance items.
            int uHeroStarLevel = data != null ? data.f_uStarLevel : 1;
            int uHeroStage = data != null ? data.f_uHeroStage : 1;

            CSHeroSoulStoneCfg csHeroSoulStoneCfg = CSHeroSoulStoneCfg.GetData(heroName, uHeroStarLevel);
            // A missing soul-stone config gives 0 for both the owned and the needed count.
            int uHaveStoneNum = csHeroSoulStoneCfg != null ? CSBagItemData.GetItemCount(csHeroSoulStoneCfg.f_sRisingStarNeedStoneName) : 0;
            int uNeedStoneNum = csHeroSoulStoneCfg != null ? csHeroSoulStoneCfg.f_sRisingStarNeedStoneNum : 0;
            Dictionary<int, string> dicImgPath = new Dictionary<int, string>();//圆圈内部路径
            Dictionary<int, string> dicRecFrontPath = new Dictionary<int, string>();
            Dictionary<int, string> dicRecBgPath = new Dictionary<int, string>();
            Dictionary<int, int> dicRecRuneState = new Dictionary<int, int>();
            Dictionary<int, string> dicRecEquipsName = new Dictionary<int, string>();

            // The part count comes from the config entry "装备个数"; the loop index is zero-based for
            // the dictionaries and one-based for the equip, advance and rune queries.
            int uPartNum = CSMainLineValueCfg.GetData("装备个数").num;

            
            for (int uiIndex = 0; uiIndex < uPartNum; uiIndex++)
            {
                int uEquipState = I_Unity2Dll.RetEquipState(heroName, uiIndex + 1);       //装备状态
                dicRecBgPath.Add(uiIndex, GetEquipLabel(uEquipState));
                string sPath = ""; //圆圈内部路径
                // State 4 takes the colour icon and every other state the grey one. The advance
                // config key is the hero name, an underscore and the stage, so stage 3 looks up
                // "<name>_3".
                if (uEquipState == 4)
                {
                    // These chained lookups require advance and item configs for every part of the
                    // hero's current stage.
                    sPath = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(heroName + "_" + uHeroStage).GetNeedItemName(uiIndex + 1)).f_sColorIconId; //彩色

                }
                else
                {
                    sPath = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(heroName + "_" + uHeroStage).GetNeedItemName(uiIndex + 1)).f_sGreyIconId;//灰色
                }
                dicImgPath.Add(uiIndex, sPath);

                string qualityPath = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(heroName + "_" + uHeroStage).GetNeedItemName(uiIndex + 1)).f_sQualityImageId;
                dicRecFrontPath.Add(uiIndex, qualityPath);
                //存符文状态
                dicRecRuneState[uiIndex] = RetRuneState(heroName, uiIndex + 1);
            }

            #region 下方英雄选择列表显示
            // Reuses the list from the last CSHeroList build, so it reflects that build rather
            // than this call.
            List<string> arrSummonHeroList = CSHeroList.f_instance.f_lstsunmmonHeroList;
            #endregion

            CSDll2Unity.SetHeroMainData(
            heroName,
            dicImgPath,
            dicRecBgPath,
            dicRecFrontPath,
            uHaveStoneNum,
            uNeedStoneNum,
            arrSummonHeroList
            );

            #region 符文
            CSDll2Unity.SetHeroMainRuneData(dicRecRuneState, heroName);
            #endregion

            #region 4个技能的信息
            string[] arrSkillShortName = new string[4];//shortname 
            string[] arrSkillImg = new string[4];//4个技能的图片名字
            string[] arrSkillDesc = new string[4];//4个技能的描述
            string[] arrSkillQualityImg = new string[4];//4个技能的品质背景图片
            string[] arrSkillRuneName = new string[4];//4个技能的名字

            bool[] arrHaveSkill = new bool[4];// 是否有该技能

            // Skill config names are the hero name followed by 1 to 4. A missing config leaves the
            // short name and image empty and the slot absent, while description, rune name and
            // quality image stay null.
            for (int uSkillIndex = 0; uSkillIndex < 4; uSkillIndex++)
            {
                string sSkillName = heroName + (uSkillIndex + 1);
                CSHeroFightSkillCfg csHeroFightSkillCfg = CSHeroFightSkillCfg.GetData(sSkillName);
                if (csHeroFightSkillCfg == null)
                {
                    arrSkillShortName[uSkillIndex] = "";
                    arrSkillImg[uSkillIndex] = "";
                    arrHaveSkill[uSkillIndex] = false;

                }
                else
                {
                    arrSkillShortName[uSkillIndex] = sSkillName;
                    arrSkillImg[uSkillIndex] = csHeroFightSkillCfg.f_sSkillImg;
                    arrSkillDesc[uSkillIndex] = csHeroFightSkillCfg.f_sSkillDescription;
                    // Present only when CheckIsHaveSkill reports the skill, even if its config
                    // exists.
                    arrHaveSkill[uSkillIndex] = CSHeroSkillData.CheckIsHaveSkill(sSkillName, true);
                    arrSkillRuneName[uSkillIndex] = csHeroFightSkillCfg.f_sSkillName;
                    arrSkillQualityImg[uSkillIndex] = csHeroFightSkillCfg.f_sSkillQualityName;
                }
                
            }
            CSDll2Unity.SetHeroSkillData(
            heroName,
            arrSkillShortName,
            arrSkillRuneName,
            arrSkillQualityImg,
            arrSkillImg,
            arrSkillDesc,
            arrHaveSkill
            );

            #endregion
        }


        public static string GetEquipLabel(int uEquipState)
        {
            string label = "";
            // Any state not listed below returns an empty string.
            switch (uEquipState)
            {
                case (int)enumEquipState.None:
                    label = "无装备";
                    break;
                case (int)enumEquipState.UnEquiped:
                    label = "未装备";
                    break;
                case (int)enumEquipState.CanUse:
                    label = "可装备";
                    break;
                case (int)enumEquipState.CanSynthesis:
                    label = "可合成";
                    break;
                case (int)enumEquipState.Equiped:
                    label = "已装备";
                    break;
            }
            return label;
        }        

        /// <summary>
        /// 获得装备符文 状态
        /// </summary>
        /// 日期：2018-3-1
        /// <param name="sHeroName"></param>
        /// <param name="uPart"></param>
        /// <returns></returns>
        public static int RetRuneState(string sHeroName, int uPart)
        {
            CSHeroData csHeroData = CSHeroData.GetHeroData(sHeroName);
            int uheroStage = csHeroData != null ? csHeroData.f_uHeroStage : 0;
            if (csHeroData == null || uheroStage < 4)//没装备 或 英雄阶级不够默认为 符文未解锁状态
            {
                return 0 ; 
            }            
            // From stage 4 on, the state comes from CSInitEquipMsgGuide for the one-based part.
            return CSInitEquipMsgGuide.RetRuneState(sHeroName, uPart);
        }
        public static void SaveUnLockedHeroName()
        {
            // Cleared first so repeated calls do not pile up entries; an empty source leaves the
            // list empty.
            m_HeroNamelst.Clear();
            string AllUnlockedHeroName = CSInitHeroData.GetAllUnlockedHeroName();
            if (AllUnlockedHeroName.Length > 0)
            {
                string[] arrHeroName = AllUnlockedHeroName.Split(',');
                for (int i = 0; i < arrHeroName.Length; i++)
                {
                    CSHeroData data = CSHeroData.GetHeroData(arrHeroName[i]);
                    if (data != null)
                    {
                        m_HeroNamelst.Add(arrHeroName[i]);
                    }
                }
            }
        }
        /// <summary>
        /// 判断是否可强化，是否可升星
        /// </summary>
        /// 日期：2018-3-10
        public static void RetCanEquip()
        {
            // Reset before the scan; once set to true, nothing in the scan clears it again.
            ms_bCanEquip = false;
            string AllUnlockedHeroName = CSInitHeroData.GetAllUnlockedHeroName();
            if (AllUnlockedHeroName.Length > 0)
            {
                string[] arrHeroName = AllUnlockedHeroName.Split(',');
                for (int i = 0; i < arrHeroName.Length; i++)
                {
                    CSHeroData data = CSHeroData.GetHeroData(arrHeroName[i]);
                    // An unlocked hero without hero data is skipped.
                    if (data == null)
                        continue;
                    int uheroStage = data.f_uHeroStage;
                    int uRecEquipState = 0;
                    //判断装备是否可强化
                    for (int uiPart = 1; uiPart <= 4; uiPart++)
                    {
                        // The four part states are summed as they are read; states 2 and 3 count
                        // as an upgrade only when the hero level reaches the item's f_uNeedLevel.
                        int uEquipState = I_Unity2Dll.RetEquipState(arrHeroName[i], uiPart);
                        uRecEquipState += uEquipState;
                        if (uEquipState == 2 || uEquipState == 3)
                        {
                            int uplyerLevel = data.f_uCurHeroLevel;
                            int uNeedLv = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(arrHeroName[i] + "_" + uheroStage).GetNeedItemName(uiPart)).f_uNeedLevel;
                            if (uplyerLevel >= uNeedLv)
                            {
                                ms_bCanEquip = true;
                                break;
                            }
                        }
                    }
                    if (ms_bCanEquip)
                        break;
                    //判断是否可阶级突破
                    if (uRecEquipState >= 16 && uheroStage < 11)
                    {
                        // A stage break is offered when the four part states sum to at least 16
                        // and the stage is below 11.
                        ms_bCanEquip = true;
                        break;
                    }
	                    //判断是否可升星              
                    int uHeroStarLevel = data != null ? data.f_uStarLevel : 1;                  //武将星级
                    // A star rise needs the soul stones for the current star and a star below 5;
                    // with no soul-stone config both counts are 0, so the test passes for any hero
                    // below star 5.
                    CSHeroSoulStoneCfg HeroSoulStoneCfg = CSHeroSoulStoneCfg.GetData(arrHeroName[i], uHeroStarLevel);
                    int uHaveStoneNum = HeroSoulStoneCfg != null ? CSBagItemData.GetItemCount(HeroSoulStoneCfg.f_sRisingStarNeedStoneName) : 0;    //魂魄
                    int uNeedStoneNum = HeroSoulStoneCfg != null ? HeroSoulStoneCfg.f_sRisingStarNeedStoneNum : 0;                                 //需要魂魄
                    if (uHaveStoneNum >= uNeedStoneNum && uHeroStarLevel < 5)
                    {
                        ms_bCanEquip = true;
                        break;
                    }

                    //判断技能是否开启
                    bool[] arrHaveSkill = new bool[4];// 是否有该技能
                    string[] arrSkillShortName = new string[4];

                    for (int uSkillIndex = 0; uSkillIndex < 4; uSkillIndex++)
                    {
                        string sSkillName = arrHeroName[i] + (uSkillIndex + 1);
                        CSHeroFightSkillCfg csHeroFightSkillCfg = CSHeroFightSkillCfg.GetData(sSkillName);
                        if (csHeroFightSkillCfg == null)
                        {
                            arrSkillShortName[uSkillIndex] = "";
                            arrHaveSkill[uSkillIndex] = false;

                        }
                        else
                        {
                            arrSkillShortName[uSkillIndex] = sSkillName;
                            arrHaveSkill[uSkillIndex] = CSHeroSkillData.CheckIsHaveSkill(sSkillName,true);
                        }
                        //检测新手引导
                        if (SCR_GuideMgr.m_bGuideState)
                        {
                            // While a guide is running and the step "英雄技能升级" is unfinished, every
                            // slot is treated as absent, so no skill action is reported.
                            if (!I_Unity2Dll.CheckFinished("英雄技能升级"))
                            {
                                arrHaveSkill[uSkillIndex] = false;
                            }
                        }

                    }
                    //判断技能是否可升级
                    for (int uSkillIndex = 0; uSkillIndex < 4; uSkillIndex++)
                    {
                        int level = CSHeroSkillData.GetSkillLevel(arrSkillShortName[uSkillIndex]);
                        int uLimitLevel = CSHeroSkillData.RetSkillMaxLevel(data.f_uCurHeroLevel, uSkillIndex + 1);
                        int uNeedPoint = CSHeroMainSkillData.m_uSkillPointNum;
                        int uMaxPoint = CSBattleValueCfg.GetData("技能点上限").f_uNum;
                        // A present slot qualifies when its level is below both the cap for the
                        // hero level and the hero level itself, and skill points are above 0.
                        // Slots 2 to 4 also qualify when ms_SkillResearchCount is below 2.
                        if (level < uLimitLevel && level < data.f_uCurHeroLevel && uNeedPoint > 0 && arrHaveSkill[uSkillIndex] == true)
                        {
                            ms_bCanEquip = true;
                            break;
                        }
                        else if (CSHeroSkillData.ms_SkillResearchCount < 2 &&
                            arrHaveSkill[uSkillIndex] == true && uSkillIndex != 0)
                        {
                            ms_bCanEquip = true;
                            break;
                        }
                    }
                }
            }
                    // Forwarded even when no hero is unlocked, so both listeners receive false in
                    // that case.
                    if (SCR_MenuList.f_instance != null)
                    {
                        SCR_MenuList.f_instance.SetCanEquip(ms_bCanEquip);
                    }
                    if (SCR_AboveChapterBtn.f_instance != null)
                    {
                        SCR_AboveChapterBtn.f_instance.SetCanEquip(ms_bCanEquip);
                    }
        }
        /// <summary>
        /// 获得英雄 属性数据
        /// </summary>
        /// 日期：2018-3-8
        /// <param name="sHeroName"></param>
        /// <returns></returns>
        public static Dictionary<string, float> SetHeroData(string sHeroName)
        {
            // A new dictionary per call, keyed by the attribute labels below; the integer attack
            // speed is stored as a float.
            Dictionary<string, float> RecDate = new Dictionary<string, float>();
            CSHeroProperyData HeroData = CSHeroProperyData.GetData(sHeroName,true);
            RecDate["生命"] = HeroData.f_fMaxHP;
            RecDate["攻击力"] = HeroData.f_fATK;
            RecDate["物理暴击"] = HeroData.f_fPhyCrit;
            RecDate["闪避"] = HeroData.f_fAvoid;
            RecDate["攻击速度"] = HeroData.f_uAttackSpeed;
            RecDate["移动速度"] = HeroData.f_fMoveSpeed;
            RecDate["伤害范围"] = HeroData.f_fHurtRange;
            RecDate["范围角度"] = HeroData.f_fHurtAngle;
           
            return RecDate;
        }
        #endregion

        public static int[] f_SkillStage
        {
            // Returns the array itself, so writes through this property change the stored values.
            get { return ms_arrSkillNeedStage; }
        }

        public static bool f_bCanEquip
        {
            get { return ms_bCanEquip; }
        }
        #endregion
    }
}
