/*
 * Shows a hero model in a detail window. Dragging spins it around its Y axis, clicking plays a
 * chain of up to three click animations, and Update restarts a looping standby clip whenever
 * nothing is playing. The owner must assign f_modelObj, which caches the model's Animation and
 * sets SCR_MagicEffect flags, and f_sModelName, which selects the standby, click and inlay clips
 * from config. Click clips are chained with Invoke, each timed to the length of the clip before
 * it.
 */
using UnityEngine;
using GameLogic.Common;

public class SCR_ShowModelHeroDetialWnd : MonoBehaviour 
{
	private Animation m_animation;
	private GameObject m_modelObj;
	private string m_sModelName="";
	private string[] m_sAniNameArr;
	private int m_uOrder;
	
	/// <summary>
	/// Only a default; Start replaces it with a configured speed.
	/// </summary>
	private float m_fRotateSpeed=300;
	
    // Use this for initialization
    void Start () 
    {
        m_fRotateSpeed = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("模型移动速度");
		UIEventListener.Get(gameObject).onDrag+= ModelRotate;
        UIEventListener.Get(gameObject).onClick += ClickModel;
    }
	
    // Update is called once per frame
    void Update () 
    {
        if (m_modelObj != null)
        {
            // Keeps animating even while the model is off screen.
            m_animation.cullingType = AnimationCullingType.AlwaysAnimate;
            // When a Once clip from a click or inlay ends, this falls back to the looped standby
            // clip.
            if (!m_animation.isPlaying)
            {
                string clipName = GameLogic.Framework.I_Unity2Dll.GetStandbyAni(m_sModelName);
                m_animation.Play(clipName);
                m_animation.wrapMode = WrapMode.Loop;
            }
        }
    }

    public void InlaySucModelAni()
    {
        if (m_sModelName != "")
        {
            string sName = GameLogic.Config.CSModelShowCfg.GetData(m_sModelName).f_sInlaySucAni;
            m_animation[sName].time = 0;
            m_animation.Play(sName);
            m_animation.wrapMode = WrapMode.Once;
        }
    }

    private void ClickModel(GameObject go)
    {
        if (m_sModelName != "")
        {
            string sName = GameLogic.Framework.I_Unity2Dll.GetOnclickAni(m_sModelName);

            // The clip list loses its first and last character and is split by comma, so "{a,b,c}"
            // gives a, b and c.
            sName = sName.Substring(1, sName.Length - 2);
            m_sAniNameArr = sName.Split(',');

            m_uOrder = 0;
            // Cancels pending chained calls, so a new click starts again from the first clip.
            CancelInvoke();
            string clipName = m_sAniNameArr[m_uOrder];
            m_animation[clipName].time = 0;
            m_animation.Play(clipName);
            m_animation.wrapMode = WrapMode.Once;
            Invoke("InvokeSecondTime", m_animation[clipName].length);                 //延迟调用两个点击动画
        }
    }

    private void InvokeSecondTime()
    {
        m_uOrder++;
        // The list must hold at least two entries or this index throws; the order check limits
        // this step to the second clip.
        string clipName = m_sAniNameArr[m_uOrder];
        if (m_animation[clipName] && m_uOrder == 1)
        {
            m_animation.Play(clipName,PlayMode.StopAll);
            m_animation.wrapMode = WrapMode.Once;
            Invoke("InvokeThirdtime", m_animation[clipName].length);                 //延迟调用两个点击动画
        }
    }

    private void InvokeThirdtime()
    {
        m_uOrder++;
        string clipName = m_sAniNameArr[m_uOrder];
        if (m_animation[clipName] && m_uOrder == 2)
        {
            m_animation.Play(clipName, PlayMode.StopAll);
            m_animation.wrapMode = WrapMode.Once;
        }
    }

    private void ModelRotate(GameObject obj, Vector2 delta)
    {
        Vector3 vecAngle = m_modelObj.transform.localEulerAngles;

        if (delta.x > 0)
        {
            // Only the direction of the drag matters. Each drag event turns the model by speed
            // times frame time, e.g. 300 * 0.02 = 6 degrees, whatever the drag length.
            vecAngle.y -= m_fRotateSpeed * Time.deltaTime;
        }
        else
        {
            vecAngle.y += m_fRotateSpeed * Time.deltaTime;
        }

        m_modelObj.transform.localEulerAngles = vecAngle;
    }
	
	private void InitMagicParameter()
	{
		SCR_MagicEffect sme = m_modelObj.GetComponent<SCR_MagicEffect> ();
		if (sme != null) 
		{
			sme.f_bIsOpenMagicEffect = false;
			sme.f_bIsOpenSqlEffect = false;
			sme.f_bIsOpenAudio = true;
		}
	}
	
	#region accessors
	public GameObject f_modelObj
	{
		get
		{
			return m_modelObj;
		}
		// Also caches the Animation and sets the effect flags, so the model must be set before any
		// drag or click.
		set
		{
			m_modelObj = value;
			m_animation = m_modelObj.GetComponent<Animation>();
			InitMagicParameter();
		}
	}
	
	public string f_sModelName
	{
		set
		{
			m_sModelName = value;
		}
	}
	#endregion

    void OnDestroy()
    {
		UIEventListener.Get(gameObject).onDrag-= ModelRotate;
    }
}
