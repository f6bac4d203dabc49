/*
 * Warning banner shown when soldiers refresh. StartShowWarn advances the battle's stage counter,
 * shows the current stage and plays the warning animation. After 0.25 s the banner starts flying
 * toward local position (310,0,0) at 650 units per second. On arrival it destroys itself and
 * invokes the callback once.
 */
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene.Statistics;
using GameLogic.Scene.BattleScene;
using GameLogic.Common;

public class SCR_RefreshSoliderWarnShow : MonoBehaviour {

    private RefreshWarnCallBack m_callBack;
    /// <summary>
    /// Flight target in local coordinates; m_bFly gates the movement until StartFlashWarn runs.
    /// </summary>
    private Vector3 m_vecFinalPos = new Vector3(310, 0, 0);
    private bool m_bFly = false;
    private float m_fSpeed = 650f;
	
	public void StartShowWarn(RefreshWarnCallBack callBack)
    {
        SCR_BattleDuration.f_instance.f_fCountDex += 1;
        
        m_callBack = callBack;
        Animation animName = GetComponent<Animation>();
        animName.Play("RefreshArnWarn");
        SCR_BattleDuration.f_instance.ShowCurStage(SCR_BattleDuration.f_instance.f_fCountDex);
        Invoke("StartFlashWarn", 0.25f);
    }

    void Update()
    {
        if (m_bFly)
        {
            Vector3 vecDir = m_vecFinalPos - transform.localPosition;
            // The threshold adds one frame's travel so the banner cannot overshoot; at 60 fps it
            // is about 5 + 650/60 ≈ 15.8 units.
            if (vecDir.magnitude < 5f + m_fSpeed * Time.deltaTime)
            {
                // Destroy is deferred to the end of the frame, so the callback below still runs.
                Destroy(this.gameObject);
                if (m_callBack != null)
                {
                    m_callBack();
                }
            }
            else
            {
                transform.localPosition = transform.localPosition + vecDir.normalized * m_fSpeed * Time.deltaTime;
            }
        }
    }

    void StartFlashWarn()
    {
        m_bFly = true;
    }
}
