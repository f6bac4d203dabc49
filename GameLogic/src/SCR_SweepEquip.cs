/*
 * Shows one sweep equipment slot: an item icon with a collected/needed counter that grows as sweep
 * results arrive. Awake registers the instance with SCR_SweepMgr and OnDestroy unregisters it, so
 * the manager can reach it only while it exists.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Common.Icon;
using GameLogic.Framework;

public class SCR_SweepEquip : MonoBehaviour {
    public Transform _transEquip = null;        // 装备Icon位置对象
    public Animation _aniEquip = null;          // 播放成功后亮光效果
    public UILabel _equipCount = null;          // 装备数量

    private int m_uCurEquipCount = 0;           // 当前信息


    /// <summary>
    /// 绑定本身数据
    /// </summary>
    private void Awake()
    {
        SCR_SweepMgr.f_instance.RegisterSweepEquip(this);
    }

    /// <summary>
    /// 设置扫荡装备点信息
    /// </summary>
    /// <param name="sEquipName"></param>
    /// <param name="uNeedCount"></param>
    public void SetSweepEquip(string sEquipName, int uNeedCount)
    {
        // The counter starts from the running total, which is 0 on a new slot. The icon scale
        // comes from config.
        _equipCount.text = m_uCurEquipCount + "/" + uNeedCount;
        float fScale = CSBaseScaleValueCfg.GetData("关卡界面装备提示").f_fItemScale;
        GameObject goSweepEquipIcon = CSCommonBaseItem.f_instance.CreateCommonBaseItem(_transEquip, fScale);
        CSCommonBaseItem.f_instance.InitCommonBaseItem(
            goSweepEquipIcon,
            sEquipName,
            false,
            true,
            1f, 1f,
            1,
            false);
    }

    /// <summary>
    /// 添加装备，添加特效等
    /// </summary>
    /// <param name="uAddCount"></param>
    /// <param name="uNeedCount"></param>
    public void SetEquipCount(int uAddCount, int uNeedCount)
    {
        // Counts add up across calls: adding 1 and then 2 with a need of 5 shows "1/5" and then
        // "3/5". The glow plays only for positive additions, and zero only updates the text.
        m_uCurEquipCount += uAddCount;
        _equipCount.text = m_uCurEquipCount + "/" + uNeedCount;
        if (uAddCount > 0)
        {
            _aniEquip.Play();
        }
    }

    private void OnDestroy()
    {
        SCR_SweepMgr.f_instance.UnRegisterSweepEquip(this);
    }

}
