/*
 * Runs the animation played when the hero breakthrough screen opens and when it returns to the
 * previous stage. Before PlayEnterAni is called, the caller sets the equip root, both stage
 * buttons and the current stage through the properties. PlayEnterAni plays the enter clip, or
 * waits 1 second if there is no Animation component. It then calls CreateEquipCopy, which clones
 * the four equip slots into the main manager's list and restarts their tweens. After another
 * second, ResetParent moves the clones under this object. PlayReturnAni depends on the references
 * gathered in PlayEnterAni. It plays the return clip, after which DestoryEquip re-enables the
 * next-stage button, clears the equip and destroys this object.
 */
using UnityEngine;

//点击突破之后调出突破界面时播放的动画
public class SCR_HeroStageBgAni : MonoBehaviour
{
    private GameObject m_equip = null;
    private GameObject m_returnStageBtn = null;
    private GameObject m_nextStageBtn = null;
    private int m_uCurStage = 0;
    private SCR_HeroMainMgr m_scrHeroMainMgr = null;
    private Animation m_ani = null;
    private SCR_HeroMainSkill m_scrHeroMainSkill = null;

    //打开英雄进阶界面时播放
    public void PlayEnterAni()
    {
        // Both lookups need objects with these tags present in the scene; GetComponent on a
        // missing object would fail here.
        m_scrHeroMainMgr = GameObject.FindGameObjectWithTag("HeroMain").GetComponent<SCR_HeroMainMgr>();
        m_scrHeroMainSkill = GameObject.FindGameObjectWithTag("HeroMainSkill").GetComponent<SCR_HeroMainSkill>();
        // The stage is passed on before PlayAni so the skill panel animates for the right stage.
        m_scrHeroMainSkill.f_uCurStage = m_uCurStage;

        m_ani = gameObject.GetComponent<Animation>();
        //如果m_ani是null说明不需要移动英雄立绘，直接从头像出现
        if (m_ani != null)
        {
            m_ani.Play("HeroStageBG_Enter");
        }

        // Without an Animation component, a fixed 1-second wait stands in for the clip length.
        float playTime = m_ani == null ? 1 : m_ani["HeroStageBG_Enter"].length;
        Invoke("CreateEquipCopy", playTime);
        m_scrHeroMainSkill.PlayAni(true);
    }

    private void CreateEquipCopy()
    {
        foreach (Transform child in m_equip.transform)
        {
            // Only children named Equip1 to Equip4 are cloned; any other child of the equip root
            // is left alone.
            if (child.name == "Equip1" || child.name == "Equip2" || child.name == "Equip3" || child.name == "Equip4")
            {
                GameObject obj = Instantiate(child.gameObject) as GameObject;
                obj.transform.parent = child.parent;
                obj.transform.localPosition = child.localPosition;
                obj.transform.localScale = child.localScale;
                m_scrHeroMainMgr.f_lstEquip.Add(obj);
            }
        }

        // Every entry in the manager's list is restarted from its beginning, including entries
        // added before this call.
        for (int i = 0; i < m_scrHeroMainMgr.f_lstEquip.Count; i++)
        {
            TweenPosition pos = m_scrHeroMainMgr.f_lstEquip[i].GetComponent<TweenPosition>();
            pos.ResetToBeginning();
            pos.enabled = true;
        }

        Invoke("ResetParent", 1.0f);
    }

    private void ResetParent()
    {
        for (int i = 0; i < m_scrHeroMainMgr.f_lstEquip.Count; i++)
        {
            // Parenting the clones to this object makes them move with it and go away when it is
            // destroyed.
            m_scrHeroMainMgr.f_lstEquip[i].transform.parent = gameObject.transform;
        }

        m_returnStageBtn.GetComponent<UIButton>().isEnabled = true;
    }

    //切换到上一阶调用
    public void PlayReturnAni()
    {
        // m_ani and m_scrHeroMainSkill are only set in PlayEnterAni, so this must run after it.
        if (m_ani != null)
        {
            m_ani.Play("HeroStageBG_Return");
        }

        float playTime = m_ani == null ? 1 : m_ani["HeroStageBG_Return"].length;
        Invoke("DestoryEquip", playTime);
        m_scrHeroMainSkill.PlayAni(false);
    }

    private void DestoryEquip()
    {
        // The next-stage button is re-enabled before this object is destroyed, so the user can
        // advance again.
        m_nextStageBtn.GetComponent<UIButton>().isEnabled = true;
        m_scrHeroMainMgr.DestoryEquip();
        Destroy(gameObject);
    }

    public GameObject f_equip
    {
        get
        {
            return m_equip;
        }
        set
        {
            m_equip = value;
        }
    }

    public GameObject f_returnStageBtn
    {
        get
        {
            return m_returnStageBtn;
        }
        set
        {
            m_returnStageBtn = value;
        }
    }

    public GameObject f_nextStageBtn
    {
        get
        {
            return m_nextStageBtn;
        }
        set
        {
            m_nextStageBtn = value;
        }
    }

    public int f_uCurStage
    {
        get
        {
            return m_uCurStage;
        }
        set
        {
            m_uCurStage = value;
        }
    }
}
