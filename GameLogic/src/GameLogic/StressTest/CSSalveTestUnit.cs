/*
 * Card-draw step: Start requests a random card, the SetRandomCard reply triggers SaveCardInfo with
 * the scroll consume type, and the ReturnCardInfo reply ends the unit.
 */
using GameEngine.NetWork.TCP;
using GameEngine.Tick;
using UnityEngine;

namespace GameLogic.StressTest
{
    /// <summary>
    /// 战斗测试模块
    /// </summary>
    public class CSSalveTestUnit : CSBaseTestUnit
    {
        /// <summary>
        /// 开始.
        /// </summary>
        public override void Start()
        {
            CSGac2GasStressShellCall.GetRandomCard(f_eConnID);
        }

        /// <summary>
        /// 存储卡牌信息
        /// </summary>
        public void SaveCardInfo()
        {
            CSGac2GasStressShellCall.SaveCardInfo(f_eConnID, (int)ConsumeType.Scroll);
        }

        /// <summary>
        /// 返回抽卡信息.
        /// </summary>
        public void OnReturnCardInfo()
        {
            End();
        }

        protected override void OnError(string errMsg)
        {
        }
    }
}
