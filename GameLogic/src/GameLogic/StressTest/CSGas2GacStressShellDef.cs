/*
 * Handles stress-test replies from the server, each reading its payload from dt in the order it
 * was written. EnterGame and ResumeGame go to the CSLoginTestUnit, and SetRandomCard and
 * ReturnCardInfo go to the CSSalveTestUnit. In each case the unit comes from the test-unit set
 * registered for the reply's connection id. These calls move each unit to its next step.
 */
using GameEngine.NetWork.TCP;
using GameLogic.Config;
using UnityEngine;
using GameLogic.StressTest;
using GameEngine.Tick;

namespace GameLogic.StressTest
{
    public class CSGas2GacStressShellDef
    {
        /// <summary>
        /// 注册成功返回
        /// </summary>
        public static void RegisterSuccess(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sMsg = dt.ReadString();
        }

        /// <summary>
        /// 注册失败返回
        /// </summary>
        public static void RegisterFailed(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sErrMsg = dt.ReadString();
        }

        /// <summary>
        /// 认证成功返回
        /// </summary>
        public static void AuthSuccess(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sMsg = dt.ReadString();
        }

        /// <summary>
        /// 认证失败返回
        /// </summary>
        public static void AuthFailed(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sMsgErr = dt.ReadString();
        }

        /// <summary>
        /// 登录成功，返回服务器信息.
        /// </summary>
        public static void LoginSuccess(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sServerInfor = dt.ReadString();
        }

        /// <summary>
        /// 进入游戏.
        /// </summary>
        /// <param name="eConnID"></param>
        public static void EnterGame(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sMsg = dt.ReadString();

            // The connection id selects this client's unit set, so replies for many simulated
            // clients reach the right login unit.
            CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSLoginTestUnit>().OnEnterGame();
        }

        /// <summary>
        /// 恢复游戏.
        /// </summary>
        /// <param name="eConnID"></param>
        public static void ResumeGame(ushort eConnID, CSDataTypeUnPack dt)
        {
            string sMsg = dt.ReadString();

            CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSLoginTestUnit>().OnResumeGame();
        }

        /// <summary>
        /// 保存卡牌.
        /// </summary>
        /// <param name="eConnID"></param>
        public static void SetRandomCard(ushort eConnID, CSDataTypeUnPack dt)
        {
            // The card id and the two integers are read in this order to consume the payload; the
            // card unit then sends its save request, continuing the draw cycle started by
            // GetRandomCard.
            string sCardId = dt.ReadString();
            int uWestInfo = dt.ReadInt32();
            int uResType = dt.ReadInt32();
            CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSSalveTestUnit>().SaveCardInfo();
        }

        /// <summary>
        /// 抽卡成功.
        /// </summary>
        /// <param name="eConnID"></param>
        public static void ReturnCardInfo(ushort eConnID, CSDataTypeUnPack dt)
        {
            int uSlave = dt.ReadInt32();
            bool bRes = dt.ReadBool();

            // The draw cycle ends here: the card unit calls End, which starts any next unit.
            CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[eConnID].GetTestUnit<CSSalveTestUnit>().OnReturnCardInfo();
        }
    }
}
