/*
 * Shows one hero model that the player can turn by dragging and tap to play a chain of up to three
 * configured animations. f_modelObj must be set before any drag or click reaches this component.
 * f_sModelName must be set for clicks to do anything. The click handler plays the first clip once
 * and schedules the next step with Invoke after that clip's length. The second and third steps
 * each advance m_uOrder and play their clip only if it exists.
 */
using UnityEngine;
using GameLogic.Framework;

/// <summary>
/// 	英雄模型展示
/// </summary>
public class SCR_ModelShow : MonoBehaviour 
{
	public SCR_SelectHeroMgr	_selectHeroMgr;

	private Animation			animation;
	private GameObject			modelObj;
	private string				m_sModelName    = "";
	private float				m_fRotateSpeed  = 300f;

    private string[]            m_sAniNameArr;          // 动作队列数组
    private int                 m_uOrder;

	void Start () 
	{
		// The config value replaces the field's default of 300.
		m_fRotateSpeed = I_Unity2Dll.RetMainLineValueCfgFloatNum ("模型移动速度");
		UIEventListener.Get (gameObject).onDrag += ModelRotate;
	}

	private void OnClick()
	{
        if (m_sModelName != "")
        {
            string sOnclickAniName = I_Unity2Dll.GetOnclickAni(m_sModelName);
            // The first and last characters are stripped before splitting. For example, "(a,b)"
            // becomes "a,b" and then ["a","b"].
            sOnclickAniName = sOnclickAniName.Substring(1, sOnclickAniName.Length - 2);
            m_sAniNameArr = sOnclickAniName.Split(',');
            m_uOrder = 0;
            // Cancels a timer left by an earlier click so the old chain cannot carry on into this
            // one.
            CancelInvoke();

            string sAniName1 = m_sAniNameArr[m_uOrder];
            // Rewinding lets a second click restart the clip even while it is still playing.
            animation[sAniName1].time = 0f;
            animation.Play(sAniName1);
            animation.wrapMode = WrapMode.Once;
            
            // 调动定时器播放第二段动画
            Invoke("InvokeSecondTime", animation[sAniName1].length);
        }
    }

    private void InvokeSecondTime()
    {
        m_uOrder++;
        if (m_uOrder >= m_sAniNameArr.Length)
        {
            return;
        }

        // 判断第二段动作是否存在且顺序正确
        string sAniName = m_sAniNameArr[m_uOrder];
        // A missing clip gives no state, which converts to false and ends the chain. The order
        // check keeps this step from running anywhere but second.
        if (animation[sAniName] && m_uOrder == 1)
        {
            animation.Play(sAniName, PlayMode.StopAll);
            animation.wrapMode = WrapMode.Once;

            // 调动定时器播放第三段动画
            Invoke("InvokeThirdtime", animation[sAniName].length);
        }
    }

    private void InvokeThirdtime()
    {
        m_uOrder++;
        if (m_uOrder >= m_sAniNameArr.Length)
        {
            return;
        }

        // 判断第三段动作是否存在且顺序正确
        string sAniName = m_sAniNameArr[m_uOrder];
        if (animation[sAniName] && m_uOrder == 2)
        {
            animation.Play(sAniName, PlayMode.StopAll);
            animation.wrapMode = WrapMode.Once;
        }
    }

	private void ModelRotate(GameObject obj,Vector2 delta)
	{
		Vector3 euler = modelObj.transform.localEulerAngles;
		// Turning uses a fixed rate times the frame time, not the drag length. Dragging right
		// lowers Y and any other drag raises it.
		if(delta.x > 0f)
		{
			euler.y -= m_fRotateSpeed * Time.deltaTime;
		}
		else
			euler.y += m_fRotateSpeed * Time.deltaTime;
		
		modelObj.transform.localEulerAngles = euler;
	}

	// 播放动画
	public GameObject f_modelObj
    {
        set
        {
            modelObj = value;
            animation = modelObj.GetComponent<Animation>();
        }
    }

	public string f_sModelName
	{
		set { m_sModelName = value; }
	}

 	void OnDestroy()
	{
		// Removes the handler added in Start from the listener on this object.
		UIEventListener.Get (gameObject).onDrag -= ModelRotate;
	}
}
