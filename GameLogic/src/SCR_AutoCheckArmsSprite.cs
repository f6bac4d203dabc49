/*
 * Slides a progress marker along a row of grid cells and tints it yellow while a soldier can be
 * added. Start places the marker at the grid's left edge, with different vertical offsets for the
 * player and enemy sides, and subscribes to the matching progress event. Each event moves the
 * marker by its rate across the whole row. A yellow tint reverts to green after a configured
 * delay, or sooner once the reported card index changes. OnDestroy detaches from both events.
 */
using UnityEngine;
using GameLogic.Scene;

public class SCR_AutoCheckArmsSprite : MonoBehaviour {

    public GameObject _goAnchorTarget;
    public UISprite _spriteBar;
    public UISprite _spriteBig;
    public UISprite _spriteSmall;
    public bool _bIsPlayer = false;

    private UIGrid m_ArmsBtnWndgrid;
    private UISprite m_spriteProgress;
    private Vector3 m_vecGridPos;
    private Vector3 m_vecTempPos;

    private int m_uCardCount = -1;
    private int m_uCardIndex = 0;
    private int m_uPreCardIndex = -1;

    private float m_fShowTime = 0;

    private bool m_bIsYellow = false;

    private void Start() {
        // Seconds that a yellow tint lasts before Green runs.
        m_fShowTime = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("自动战斗滑块变色时长");

        m_spriteProgress = this.GetComponent<UISprite>();
        m_ArmsBtnWndgrid = _goAnchorTarget.GetComponent<UIGrid>();

        m_vecGridPos = _goAnchorTarget.transform.localPosition;
        if (_bIsPlayer == true)
        {
            m_vecTempPos = m_vecGridPos;
            // Half a cell to the left of the grid position, which is the same x that a rate of 0
            // yields in SetAutoCheckArmsProgress.
            m_vecTempPos.x -= _goAnchorTarget.GetComponent<UIGrid>().cellWidth / 2;
            // Lowers the marker by half of the gap between the cell height and the big sprite's
            // height.
            m_vecTempPos.y -= (m_ArmsBtnWndgrid.cellHeight - _spriteBig.height) / 2.0f;
            transform.localPosition = m_vecTempPos;

            SCR_Dll2Unity.AutoCheckPlayerProgressEvent += SetAutoCheckArmsProgress;
        }
        else
        {
            m_vecTempPos = m_vecGridPos;
            // The enemy marker takes its height from the bar sprite instead.
            m_vecTempPos.y = _spriteBar.transform.localPosition.y;
            m_vecTempPos.x -= m_ArmsBtnWndgrid.cellWidth / 2;
            transform.localPosition = m_vecTempPos;
            SCR_Dll2Unity.AutoCheckEnemyProgressEvent += SetAutoCheckArmsProgress;
        }
    }
	
	private void SetAutoCheckArmsProgress(float fRate, int uIndex, bool bCanAddSoldier)
    {
        m_uCardIndex = uIndex;
        fRate = Mathf.Clamp01(fRate);

        // -1 means not read yet, so the arms count is fetched from SCR_ArmsBtnMgr on the first
        // event and then cached.
        if(m_uCardCount < 0)
        {
            m_uCardCount = _goAnchorTarget.GetComponent<SCR_ArmsBtnMgr>().f_ArmsCount;
        }
        m_vecTempPos = transform.localPosition;
        // For example, with grid x 0, rate 0.5, 4 cards and cell width 100, the result is 0 +
        // 0.5*4*100 - 50 = 150.
        m_vecTempPos.x = m_vecGridPos.x + fRate * m_uCardCount * m_ArmsBtnWndgrid.cellWidth - m_ArmsBtnWndgrid.cellWidth / 2;
        transform.localPosition = m_vecTempPos;

        if(bCanAddSoldier)
        {
            m_bIsYellow = true;
            Yellow();

            // Each addable report queues another delayed Green, and the first Green to run cancels
            // any that are still pending.
            Invoke("Green", m_fShowTime);
        }
        else if(m_bIsYellow && m_uPreCardIndex != m_uCardIndex)
        {
            Green();
        }
        m_uPreCardIndex = m_uCardIndex;
    }

    private void Yellow()
    {
        m_spriteProgress.spriteName = "小滑块（黄）";
        _spriteBig.spriteName = "小黄球";
        _spriteSmall.spriteName = "小黄球";
    }

    private void Green()
    {
        m_bIsYellow = false;
        CancelInvoke("Green");

        m_spriteProgress.spriteName = "小滑块";
        _spriteBig.spriteName = "小绿球";
        _spriteSmall.spriteName = "小绿球";
    }

    private void OnDestroy()
    {
        // Both events are detached because Start attached to just one of them, chosen by
        // _bIsPlayer.
        SCR_Dll2Unity.AutoCheckPlayerProgressEvent -= SetAutoCheckArmsProgress;
        SCR_Dll2Unity.AutoCheckEnemyProgressEvent -= SetAutoCheckArmsProgress;
    }
}
