/*
 * Shows one battle prompt window at a time and mirrors two screen effects from I_Unity2Dll. Start
 * subscribes to the prompt-creation and death events, turns off camera blur below high material
 * quality and reads the prompt display time. CreateFightPrompt replaces any open prompt, spawns a
 * left or right variant under UIRoot and fills its sprite and text. It then chains timed steps:
 * Remain after the birth animation, PlayReturn after the configured show time, and DestroyWnd
 * after the die animation. Once a death is reported, no new prompts appear. Update switches the
 * black background and exposure objects on or off to match the flags each frame.
 */
using GameLogic.Common;
using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Fort;
using UnityEngine;

public class SCR_FightPromptMgr : MonoBehaviour
{
    private static SCR_FightPromptMgr ms_instance;
    private GameObject m_promptWnd;
    private Animation m_Ani;
    private bool m_bIsPlayer;
    private bool m_bBattleIsEnd;

    public GameObject _goBackgroundBlack;
    public GameObject _goCameraExposure;
    private float m_fShowTime;

    void Awake()
    {
        // The first instance keeps the static slot; later instances still run but are not returned
        // by f_instance.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    void Start()
    {
        SCR_Dll2Unity.CreateFightPromptEvent += CreateFightPrompt;
        SCR_Dll2Unity.OnDieEvent += OnDie;
        if (CSMultiLevelMatEffect.f_CurMaterialLevel != EMaterialLevel.eML_High)
        {
            // Expects the main camera to carry SRC_CameraBlur.
            Camera.main.GetComponent<SRC_CameraBlur>().enabled = false;
        }
        // The number of seconds a prompt stays fully shown between its birth and die animations,
        // read once.
        m_fShowTime = GameLogic.Config.CSBattleValueCfg.GetData("战斗提示展示时间").f_fNum;
    }

    private void OnDie()
    {
        m_bBattleIsEnd = true;
    }

    private void Update()
    {
        if (I_Unity2Dll.GetBackgroundBlack() && !_goBackgroundBlack.activeSelf)
        {
            _goBackgroundBlack.SetActive(true);
        }
        else if (!I_Unity2Dll.GetBackgroundBlack() && _goBackgroundBlack.activeSelf)
        {
            _goBackgroundBlack.SetActive(false);
        }

        if (I_Unity2Dll.GetCameraExposure() && !_goCameraExposure.activeSelf)
        {
            _goCameraExposure.SetActive(true);
            // ReStart runs only on the frame the exposure object is switched on.
            _goCameraExposure.GetComponent<SCR_Exposure>().ReStart();
        }
        else if (!I_Unity2Dll.GetCameraExposure() && _goCameraExposure.activeSelf)
        {
            _goCameraExposure.SetActive(false);
        }
    }
    
    /// <summary>
    /// 创建战场提示
    /// </summary>
    /// <param name="bIsPlayer"></param>
    /// <param name="sType"></param>
    public void CreateFightPrompt(bool bIsPlayer, string sType, string sContent = "")
    {
        // After OnDie, prompt requests are ignored for the rest of this component's life.
        if (m_bBattleIsEnd)
            return;

        if (m_promptWnd != null)
        {
            Destroy(m_promptWnd);
            m_promptWnd = null;
            // Cancels every pending Remain, PlayReturn and DestroyWnd call of the old prompt, so
            // its timers cannot act on the new window.
            CancelInvoke();
            m_Ani = null;
        }
        
        m_bIsPlayer = bIsPlayer;

        // Needs an object tagged "UIRoot"; without one the parenting below fails.
        GameObject uiroot = GameObject.FindGameObjectWithTag("UIRoot");

        if (m_bIsPlayer)
        {
            m_promptWnd = I_Unity2Dll.CreateGameObject("FightPromptLeft");
        }
        else
        {
            m_promptWnd = I_Unity2Dll.CreateGameObject("FightPromptRight");
        }

        m_promptWnd.transform.parent = uiroot.transform;
        m_promptWnd.transform.localScale = new Vector3(1f, 1f, 1f);
        m_promptWnd.transform.localPosition = new Vector3(0f, 60f, 0f);

        var pSprite = I_Unity2Dll.GetNormalSprite(sType);
        var pContent = I_Unity2Dll.GetPromptContent(sType);

        Transform showWnd = m_promptWnd.transform.FindChild("ShowWnd");
        showWnd.FindChild("NormalSprite").GetComponent<UISprite>().spriteName = pSprite;

        // Custom content switches to a compact layout. It hides the plane and normal-sprite
        // children, moves the window to (68, -55), widens the label to 500, and picks an icon and
        // text colour by the population rate.
        if (sContent != "")
        {
            showWnd.FindChild("Content").GetComponent<UILabel>().text = sContent;
            // These widgets are found under the window's child at index 1, so the prefab's child
            // order matters.
            GameObject sprite = m_promptWnd.transform.GetChild(1).FindChild("Sprite").gameObject;
            GameObject content = m_promptWnd.transform.GetChild(1).FindChild("Content").gameObject;
            GameObject battleIcon = m_promptWnd.transform.GetChild(1).FindChild("Plane").gameObject;
            GameObject normalSprite = m_promptWnd.transform.GetChild(1).FindChild("NormalSprite").gameObject;
            sprite.transform.localScale = new Vector3(1f, 1f, 1f);
            sprite.transform.localPosition = new Vector3(-195.5f, 0f, 0f);
            content.transform.localPosition = new Vector3(34f, 0f, 0f);

            UISprite bgtSprite = battleIcon.GetComponent<UISprite>();
            bgtSprite.width = 70;
            bgtSprite.height = 70;
            battleIcon.transform.localPosition = new Vector3(-155f, 0f, 0f);
            battleIcon.SetActive(false);
            normalSprite.transform.localPosition = new Vector3(-155f, 4f, 0f);
            UISprite nSprite = normalSprite.GetComponent<UISprite>();
            nSprite.width = 50;
            nSprite.height = 60;
            normalSprite.SetActive(false);

            m_promptWnd.transform.localPosition = new Vector3(68f, -55f, 0f);

            UILabel label = content.GetComponent<UILabel>();
            label.width = 500;
            float fWaterRate = SCR_SetPopulationText.f_instance.f_fRate;
            string effectSprite = "";
            // The float is compared exactly. Rates other than 1 to 4 leave the icon name empty and
            // the label colour unchanged; a rate of 3 gives "黄水滴" with yellow text.
            if (fWaterRate == 1f)
            {
                effectSprite = "小魔法";
                label.color = Color.white;
            }
            else if (fWaterRate == 2f)
            {
                effectSprite = "绿水滴";
                label.color = Color.green;
            }
            else if (fWaterRate == 3f)
            {
                effectSprite = "黄水滴";
                label.color = Color.yellow;
            }
            else if (fWaterRate == 4f)
            {
                effectSprite = "红水滴";
                label.color = Color.red;
            }
            showWnd.FindChild("NormalSprite").GetComponent<UISprite>().spriteName = effectSprite;
        }
        else
        {
            showWnd.FindChild("Content").GetComponent<UILabel>().text = pContent;
        }
        
        m_Ani = m_promptWnd.GetComponent<Animation>();

        float fAni = 0.5f;
        string animationName = "FightPrompt_Birth";

        // Uses the "FightPrompt_Birth" clip length, or 0.5 s without an Animation component. With
        // a 0.5 s birth, 2 s show time and 0.5 s die, the window is gone 3 s after creation.
        fAni = m_Ani == null ? fAni : m_Ani[animationName].length;
        if (m_Ani != null)
        {
            m_Ani.Play(animationName);
        }
        Invoke("Remain", fAni);
    }

    /// <summary>
    /// 显示战斗提示后的状态
    /// </summary>
    void Remain()
    {
        Invoke("PlayReturn", m_fShowTime);
    }
    /// <summary>
    /// 播放提示消失的动画
    /// </summary>
    void PlayReturn()
    {
        string animationName = "FightPrompt_Die";
        if (m_Ani != null)
        {
            m_Ani.Play(animationName);
        }

        float fAni = 0.5f;
        // The die animation length, or 0.5 s without an Animation component, sets when the window
        // is destroyed.
        fAni = m_Ani == null ? fAni : m_Ani[animationName].length;
        Invoke("DestroyWnd", fAni);
    }
    /// <summary>
    /// 销毁对象
    /// </summary>
    void DestroyWnd()
    {
        Destroy(m_promptWnd);
        m_promptWnd = null;
        m_Ani = null;
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.CreateFightPromptEvent -= CreateFightPrompt;

    }

    public GameObject f_promptWnd
    {
        get { return m_promptWnd; }
    }

    public Animation f_Ani
    {
        get { return m_Ani; }
    }

    public static SCR_FightPromptMgr f_instance
    {
        get { return ms_instance; }
    }
}
