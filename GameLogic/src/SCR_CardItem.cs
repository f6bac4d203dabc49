using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;

/// <summary>
/// One card floating in the draw pool. f_uIndex is the draw-card id and f_uStarLevel its stars;
/// the race fields are set by the help button, the life ring and the race.
/// </summary>
public class SCR_CardItem : MonoBehaviour
{
    public GameObject _goCard;          //卡牌(带TweenPosition, TweenRotation)
    public GameObject[] _goStar;        //星星
    public GameObject _goStoneSprite;
    public GameObject _goQuality;
    public GameObject _goWave;
    public GameObject _goCry;
    public UILabel _labelName;

    private int m_uIndex;
    private int m_uStarLevel;
    private bool m_bIsWinner = false;
    private bool m_bIsChangeStone = false;
    private bool m_bIsInRange = false;
    private float m_fPushTargetDis;
    private int m_uAllStage;
    private int m_fProjectIndex;
    private float m_fStageSpeed;
    private bool m_bIsAlterDepth = true;

    //摇摆角度与漂移距离的上限
    private const float ms_fMaxRotate = 10f;
    private const float ms_fMaxMove = 8f;

    /// <summary>
    /// Shows the card of f_uIndex: its picture, its stars, and its name (hidden until the race).
    /// </summary>
    public void Init()
    {
        string sName = I_Unity2Dll.GetCardName(m_uIndex);
        CSCardSpriteCfg cardSprite = CSCardSpriteCfg.GetData(sName);
        UISprite spriteCard = _goCard.GetComponent<UISprite>();
        if (cardSprite != null)
        {
            spriteCard.spriteName = cardSprite.f_sSelectSprite;
        }
        else if (CSBaseItemCfg.GetData(sName) != null)
        {
            spriteCard.spriteName = CSBaseItemCfg.GetData(sName).f_sColorIconId;
        }

        for (int i = 0; i < _goStar.Length; i++)
        {
            _goStar[i].SetActive(i < m_uStarLevel);
        }

        if (_labelName != null)
        {
            CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(sName);
            _labelName.text = soldierCfg != null ? soldierCfg.f_sDisplayName : sName;
        }
        ShowOrHideName(false);
    }

    /// <summary>
    /// The card sways around its upright pose, each card at its own pace.
    /// </summary>
    public void RandomRotate()
    {
        TweenRotation tweenRot = _goCard.GetComponent<TweenRotation>();
        float fAngle = Random.Range(ms_fMaxRotate * 0.5f, ms_fMaxRotate);
        tweenRot.from = new Vector3(0, 0, -fAngle);
        tweenRot.to = new Vector3(0, 0, fAngle);
        tweenRot.duration = Random.Range(1.0f, 2.0f);
        tweenRot.style = UITweener.Style.PingPong;
        tweenRot.enabled = true;
    }

    /// <summary>
    /// The card drifts a little around its place.
    /// </summary>
    public void RandomPosition()
    {
        TweenPosition tweenPos = _goCard.GetComponent<TweenPosition>();
        Vector3 vecPos = _goCard.transform.localPosition;
        tweenPos.from = vecPos;
        tweenPos.to = vecPos + new Vector3(Random.Range(-ms_fMaxMove, ms_fMaxMove), Random.Range(-ms_fMaxMove, ms_fMaxMove), 0);
        tweenPos.duration = Random.Range(1.0f, 2.0f);
        tweenPos.style = UITweener.Style.PingPong;
        tweenPos.enabled = true;
    }

    public void ShowOrHideName(bool bShow)
    {
        if (_labelName != null)
        {
            _labelName.gameObject.SetActive(bShow);
        }
    }

    /// <summary>
    /// While the cards float, lower cards draw over higher ones; the race turns this off and sets
    /// its own depths.
    /// </summary>
    void Update()
    {
        if (!m_bIsAlterDepth)
        {
            return;
        }
        int depth = Mathf.Max(2, 20 - (int)(transform.localPosition.y / 20f));
        _goStoneSprite.GetComponent<UISprite>().depth = depth;
        _goCard.GetComponent<UISprite>().depth = depth + 1;
        _goQuality.GetComponent<UISprite>().depth = depth - 1;
        for (int i = 0; i < _goStar.Length; i++)
        {
            _goStar[i].GetComponent<UISprite>().depth = depth + 1;
        }
    }

    public int f_uIndex
    {
        get { return m_uIndex; }
        set { m_uIndex = value; }
    }

    public int f_uStarLevel
    {
        get { return m_uStarLevel; }
        set { m_uStarLevel = value; }
    }

    public bool f_bIsWinner
    {
        get { return m_bIsWinner; }
        set { m_bIsWinner = value; }
    }

    //转为灵魂石
    public bool f_bIsChangeStone
    {
        get { return m_bIsChangeStone; }
        set { m_bIsChangeStone = value; }
    }

    //在救生圈范围内
    public bool f_bIsInRange
    {
        get { return m_bIsInRange; }
        set { m_bIsInRange = value; }
    }

    public float f_fPushTargetDis
    {
        get { return m_fPushTargetDis; }
        set { m_fPushTargetDis = value; }
    }

    public int f_uAllStage
    {
        get { return m_uAllStage; }
        set { m_uAllStage = value; }
    }

    public int f_fProjectIndex
    {
        get { return m_fProjectIndex; }
        set { m_fProjectIndex = value; }
    }

    public float f_fStageSpeed
    {
        get { return m_fStageSpeed; }
        set { m_fStageSpeed = value; }
    }

    public bool f_bIsAlterDepth
    {
        get { return m_bIsAlterDepth; }
        set { m_bIsAlterDepth = value; }
    }
}
