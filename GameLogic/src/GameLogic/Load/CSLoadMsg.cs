/*
 * Holds one queued bundle load request: the callback, the requested path, the bundle names to
 * open, and the asset type. SCR_ResourcesLoad creates these, queues them, and reads them back
 * through the read-only properties.
 */
using System;

using GameLogic.InitData;

namespace GameLogic.Load
{
    internal class CSLoadMsg
    {
        string[] m_arrfilePath;
        string m_sLoadfilePath;
        SCR_ResourcesLoad.ResourcesLoadCallback m_funCallBack;
        System.Type m_typeFile;
        public CSLoadMsg(SCR_ResourcesLoad.ResourcesLoadCallback funCallBack, string sPath, string[] arrfilePath, System.Type typeFile)
        {
            m_funCallBack = funCallBack;
            m_arrfilePath = arrfilePath;
            m_typeFile = typeFile;
            m_sLoadfilePath = sPath;
        }

        public SCR_ResourcesLoad.ResourcesLoadCallback f_funCallBack
        {
            get { return m_funCallBack; }
        }

        /// <summary>
        /// Bundle names in the order they are opened; the last name is the bundle whose main asset
        /// is returned.
        /// </summary>
        public string[] f_arrfilePath
        {
            get { return m_arrfilePath; }
        }

        public System.Type f_typeFile
        {
            get { return m_typeFile; }
        }

        public string f_sLoadfilePath
        {
            get { return m_sLoadfilePath; }
        }
    }
}
