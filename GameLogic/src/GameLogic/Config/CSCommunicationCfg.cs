/*
 * Turns each row of the guide dialogue table into one line of talk: the speaker and portrait, how
 * long it shows, on/off switches for the skip button, cards, serial birth and death, battle start,
 * wire frame and mask, and the wire-frame target and tip. Rows are loaded once by the static
 * constructor into a dictionary keyed by dialogue ID. The next-line cell is stored as text and is
 * not checked against the table. The tip position is kept as text and only converted to
 * CSWireFrame.TipPos when its property is read.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 指引对话：一行一句，带头像、显示选项和线框提示
    /// </summary>
    public class CSCommunicationCfg
    {
        private string m_sTalkIndex;
        private string m_sNextGuide;
        private string m_sPeopleImgID;
        private string m_sTalkDes;
        private string m_sPeopleName;
        private float m_fShowTime;
        private int m_uPicPos;
        private bool m_bShowSkipBtn;
        private bool m_bShowCard;
        private bool m_bBirtnSerial;
        private bool m_bDieSerial;
        private bool m_bStartBattle;
        private bool m_bShowWireFrame;
        private bool m_bShowMask;
        private string m_sCommunicationTip;
        /// <summary>
        /// Never null after Load; an empty cell gives an empty list.
        /// </summary>
        private List<string> m_lstShowHero;
        private string m_sAction;
        private float m_fWireFrameInvokeTime;
        private string m_sWireFrameTargetName;
        /// <summary>
        /// Raw text of a CSWireFrame.TipPos name, converted on each read of f_sWireFrameTipPos.
        /// </summary>
        private string m_sWireFrameTipPos;
        private string m_sWireFrameTipData;

        private static Dictionary<string, CSCommunicationCfg> m_dictTextData = new Dictionary<string, CSCommunicationCfg>();

        static CSCommunicationCfg()
        {
            Load("Guide/CommunicationCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSCommunicationCfg info = new CSCommunicationCfg();
                info.m_sTalkIndex = oneRecord["对话ID"];
                info.m_sNextGuide = oneRecord["下一句"];
                info.m_sPeopleImgID = oneRecord["头像"];
                info.m_sTalkDes = oneRecord["对话内容"];
                info.m_sPeopleName = oneRecord["人名"];
                // Display time and the wire-frame delay below are float cells and must hold a
                // number in every row, even rows that show no wire frame.
                info.m_fShowTime = float.Parse(oneRecord["显示时间"]);
                // int.Parse rejects decimals here, so "1.0" fails where "1" succeeds.
                info.m_uPicPos = int.Parse(oneRecord["头像位置"]);
                // Each switch is true only for the exact text 是; a blank or any other value gives
                // false.
                info.m_bShowSkipBtn = oneRecord["显示跳过按钮"] == "是";
                info.m_bShowCard = oneRecord["显示卡牌"] == "是";
                info.m_bBirtnSerial = oneRecord["出生串行"] == "是";
                info.m_bDieSerial = oneRecord["死亡串行"] == "是";
                info.m_bStartBattle = oneRecord["开始战斗"] == "是";
                info.m_bShowWireFrame = oneRecord["显示线框"] == "是";
                info.m_bShowMask = oneRecord["显示遮罩"] == "是";
                info.m_sCommunicationTip = oneRecord["对话提示"];
                // The empty check is needed because splitting "" yields one empty name; "a,b"
                // gives [a, b], and spaces next to commas stay in the names.
                info.m_lstShowHero = oneRecord["显示英雄"] == "" ? new List<string>() : new List<string>(oneRecord["显示英雄"].Split(','));
                info.m_sAction = oneRecord["动作"];
                info.m_fWireFrameInvokeTime = float.Parse(oneRecord["线框延时"]);
                info.m_sWireFrameTargetName = oneRecord["线框目标"];
                info.m_sWireFrameTipPos = oneRecord["线框提示位置"];
                info.m_sWireFrameTipData = oneRecord["线框提示内容"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sTalkIndex] = info;
            }
        }

        public string f_sTalkIndex
        {
            get { return m_sTalkIndex; }
        }

        public string f_sNextGuide
        {
            get { return m_sNextGuide; }
        }

        public string f_sPeopleImgID
        {
            get { return m_sPeopleImgID; }
        }

        public string f_sTalkDes
        {
            get { return m_sTalkDes; }
        }

        public string f_sPeopleName
        {
            get { return m_sPeopleName; }
        }

        public float f_fShowTime
        {
            get { return m_fShowTime; }
        }

        public int f_uPicPos
        {
            get { return m_uPicPos; }
        }

        public bool f_bShowSkipBtn
        {
            get { return m_bShowSkipBtn; }
        }

        public bool f_bShowCard
        {
            get { return m_bShowCard; }
        }

        public bool f_bBirtnSerial
        {
            get { return m_bBirtnSerial; }
        }

        public bool f_bDieSerial
        {
            get { return m_bDieSerial; }
        }

        public bool f_bStartBattle
        {
            get { return m_bStartBattle; }
        }

        public bool f_bShowWireFrame
        {
            get { return m_bShowWireFrame; }
        }

        public bool f_bShowMask
        {
            get { return m_bShowMask; }
        }

        public string f_sCommunicationTip
        {
            get { return m_sCommunicationTip; }
        }

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes show up for every later reader
        /// of this row.
        /// </summary>
        public List<string> f_lstShowHero
        {
            get { return m_lstShowHero; }
        }

        public string f_sAction
        {
            get { return m_sAction; }
        }

        public float f_fWireFrameInvokeTime
        {
            get { return m_fWireFrameInvokeTime; }
        }

        public string f_sWireFrameTargetName
        {
            get { return m_sWireFrameTargetName; }
        }

        public string f_sWireFrameTipData
        {
            get { return m_sWireFrameTipData; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSCommunicationCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("CommunicationCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Tip side by its enum name; an empty cell gives Center.
        /// </summary>
        public CSWireFrame.TipPos f_sWireFrameTipPos
        {
            get
            {
                // An empty cell falls back to Center without calling Enum.Parse, which would throw
                // on empty text.
                if (m_sWireFrameTipPos == "")
                    return CSWireFrame.TipPos.Center;
                // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not
                // a TipPos member, so a bad cell fails only when this property is read, not at
                // load; a numeric string is accepted as the underlying value.
                return (CSWireFrame.TipPos)System.Enum.Parse(typeof(CSWireFrame.TipPos), m_sWireFrameTipPos);
            }
        }
    }
}
