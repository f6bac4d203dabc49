/*
 * Shows an equipment reward with a zoom animation for a configured time, then tells the win window
 * to show the next defeated enemy and destroys itself. SetFbAwardEquip relies on Awake having
 * already cached the animation, the sprite and the display time.
 */
using UnityEngine;
using GameLogic.Config;

public class SCR_FbAwardEquip : MonoBehaviour
{
    public UISprite _QualitySprite;
    
    float m_fEquipShowTime;
    Animation m_aniZoom;
    UISprite m_EquipSprite;

    SCR_GameWinWnd m_scrGameWinWnd;

    void Awake()
    {
        m_fEquipShowTime = CSActivitiesValueCfg.GetData("限时杀敌奖励装备显示时长").f_fNum;
        m_aniZoom = GetComponent<Animation>();
        m_EquipSprite = GetComponent<UISprite>();
    }

    public void SetFbAwardEquip(SCR_GameWinWnd scrGameWin,string sEquipName)
    {
        m_scrGameWinWnd = scrGameWin;
        m_EquipSprite.spriteName = CSBaseItemCfg.GetData(sEquipName).f_sColorIconId;
        _QualitySprite.spriteName = CSBaseItemCfg.GetData(sEquipName).f_sQualityImageId;
        m_aniZoom.Play("AwardEquipZoom");
        Invoke("Hide", m_fEquipShowTime);
    }

    void Hide()
    {
        m_scrGameWinWnd.ShowNextDeathEnemy();
        Destroy(this.gameObject);
    }
}
