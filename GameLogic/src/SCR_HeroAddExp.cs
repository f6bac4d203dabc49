/*
 * Feeds the selected experience item to one hero slot in a feeding panel. A tap runs UseExpItem
 * once. A held press starts a repeating timer whose UseItems sets m_bOnPress, so FixedUpdate
 * repeats the same feeding sequence, and a drag stops the timer. Each feeding computes how many
 * items fill the hero's current level, then refuses on the hero or player level caps or an empty
 * bag and stops when the bag holds too few. Otherwise it calls I_Unity2Dll.UseExpItem and updates
 * the shared remaining-count label. FixedUpdate also turns flags set during feeding into floating
 * notices. While the public m_bUpgrade is true it builds a level-up panel and two property labels,
 * then drifts them upward until they are destroyed. SCR_HeroAddExpMgr supplies the selected item
 * name, the f_lstUpgrade list and the f_scrHeroAddExp slot that the slots share.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Common;

public class SCR_HeroAddExp : MonoBehaviour {

    #region Local Data

    /// <summary>
    /// Holds the first instance whose Awake ran; later instances do not replace it, and nothing
    /// here clears it.
    /// </summary>
    static SCR_HeroAddExp ms_instance;

    public GameObject _LevelUp;
    public GameObject _goSpecialParent;
    public GameObject _goPressSmallBtn;

    /// <summary>
    /// Fill is the hero's current experience divided by the level's maximum, raised to at least
    /// 0.19 in ShowHeroData.
    /// </summary>
    public UISprite _HeroExpBar;

    public UILabel _HeroName;
    /// <summary>
    /// Shows either the number of items needed to finish the current level or the text MAX.
    /// </summary>
    public UILabel _ItemNum;

    /// <summary>
    /// Read once per fixed step; when true, the level-up panel is built and the flag is cleared, so
    /// the build runs once per setting.
    /// </summary>
    public bool m_bUpgrade = false;
    public bool m_bTrana = false;
    public bool m_blevelCon = false;
    public bool m_bBag = false;

    public string m_sItemNext;

    public GameObject _goHeroPicParent;

    //显示背包中的每一个物品
    private Dictionary<int, GameObject> m_dicBagItem = new Dictionary<int, GameObject>();
    private Dictionary<string, GameObject> m_dicBagIta = new Dictionary<string, GameObject>();
    private List<string> m_lstItemName = new List<string>();
    private List<int> m_lstItemCount = new List<int>();

    //按钮显示
    private Vector3 VecPos = Vector3.one;
    private Vector3 VecAPos = Vector3.one;
    private Vector3 VecScale = Vector3.one;
    private Vector3 VecPosa = Vector3.one;
    private Vector3 VecPosb = Vector3.one;
    //飘字
    private Vector3 VecPosc = Vector3.one;
    /// <summary>
    /// VecPosd moves the level-up panel and VecPose keeps its starting point. VecPosc/VecPosf and
    /// VecPosg/VecPosh are the same moving/start pairs for the two property labels. The distance
    /// within each pair decides when an object is shown or destroyed.
    /// </summary>
    private Vector3 VecPosd = Vector3.one;
    private Vector3 VecPose = Vector3.one;
    private Vector3 VecPosf = Vector3.one;
    private Vector3 VecPosg = Vector3.one;
    private Vector3 VecPosh = Vector3.one;

    /// <summary>
    /// Assigned only in ShowHeroData, and Start already dereferences it, so ShowHeroData has to run
    /// before this component's Start.
    /// </summary>
    private SCR_HeroAddExpMgr m_scrHeroAddExpMgr;

    //背包中物品显示坐标
    private Vector3 VecIndexPos = new Vector3(220f,-150f,0f);
    private Vector3[] arrvPos = new Vector3[5];
    private Vector3[] arrPosY = new Vector3[5];
    //加等级提示
    private GameObject m_goUpgrade;
    /// <summary>
    /// These objects are also added to the manager's f_lstUpgrade and may be destroyed through it.
    /// Unity's == treats a destroyed object as null, so the null checks before Destroy skip objects
    /// that are already gone.
    /// </summary>
    private GameObject m_goUpLabelOne;
    private GameObject m_goUpLabelTwo;
    /// <summary>
    /// Used to convert this slot's world position into UIRoot local space, where the floating
    /// notices are placed.
    /// </summary>
    private Transform m_transUIroot;
    private UISprite m_spriteUpgrade;
    /// <summary>
    /// The manager's label for the selected item's remaining count, written by every slot that
    /// feeds.
    /// </summary>
    private UILabel m_labelItem;

    /// <summary>
    /// Key for the CSHeroData, CSSoldierCfg and CSHeroProperyData lookups. It is reloaded from
    /// _HeroName on each input, and in the upgrade block from a child label of m_HeroObj.
    /// </summary>
    private string m_sHeroName = "";
    private string m_sItemNamea;
    private string m_sAddPropertyOne;
    private string m_sAddPropertyTwo;

    /// <summary>
    /// Set by the UseItems timer and consumed by the next FixedUpdate, which runs one feeding per
    /// setting.
    /// </summary>
    private bool m_bOnPress = false;
    /// <summary>
    /// True while the level-up float animation runs; it is cleared when the panel is destroyed.
    /// </summary>
    private bool m_bTrans = false;
    /// <summary>
    /// m_bWaveCon, m_bLevelLimit and m_bLabelLimit mark a refused feeding. FixedUpdate shows the
    /// matching notice once and clears the flag.
    /// </summary>
    private bool m_bWaveCon = false;
    private bool m_bLevelLimit = false;
    /// <summary>
    /// Becomes true once the bag held enough items. While it is true, every fixed step ends by
    /// clearing m_bOnPress.
    /// </summary>
    private bool m_bBagItem = false;
    private bool m_bLabelLimit = false;

    private float m_fPosX = 0;
    private float m_fPosY = 0;
    /// <summary>
    /// Experience granted by one unit of the selected item, taken from the first CSItemPropertyCfg
    /// entry. NumCountNext reuses it.
    /// </summary>
    private float m_fExpCount = 0;

    /// <summary>
    /// Number of items to use in the current feeding. It is recomputed before each use.
    /// </summary>
    private int ExpCount = 1;
    /// <summary>
    /// Counts feedings that passed the level checks. The remaining-count label is written early
    /// only on the first one.
    /// </summary>
    private int ClickCount = 0; 

    /// <summary>
    /// Created once in ShowHeroData and reused on later calls, so repeated calls do not stack
    /// pictures.
    /// </summary>
    private GameObject m_heroPic = null;
    /// <summary>
    /// GameObject that received the last tap or press. The upgrade block reads the hero name from
    /// its third child.
    /// </summary>
    private GameObject m_HeroObj = null;
    private UILabel m_heroLevelLabel;
    #endregion

    #region Mono Function
    /// <summary>
    /// Keeps only the first instance as ms_instance and starts with no pending press.
    /// </summary>
    private void Awake()
    {
        #region Local Data Init


        if (ms_instance == null)
        {
            ms_instance = this;
        }

        m_bOnPress = false;
        #endregion
    }

    //用来销毁导流中的Prefab
    private void Start()
    {
        if(m_goUpgrade != null)
        {
            Destroy(m_goUpgrade);
        }
        if(m_goUpLabelOne != null)
        {
            Destroy(m_goUpLabelOne);
        }
        if (m_goUpLabelTwo != null)
        {
            Destroy(m_goUpLabelTwo);
        }

        // NGUI routes a tap to a single feeding and a press to the hold timer (true on press down,
        // false on release). A drag cancels the hold.
        UIEventListener.Get(gameObject).onClick += UseExpItem;
          UIEventListener.Get(gameObject).onPress += UseExpItems;

          UIEventListener.Get(gameObject).onDrag += NotUseExpItems;
        
        // Requires an object tagged UIRoot in the scene; if none exists, reading .transform on the
        // null result throws.
        m_transUIroot = GameObject.FindGameObjectWithTag("UIRoot").transform;

        // Starts the shared count label at the full number of the selected item in the bag.
        m_sItemNamea = SCR_HeroAddExpMgr.f_instance.f_sItemName;
        int _Getitliem = CSInitHeroData.GetBagItemCount(m_sItemNamea);
        m_labelItem = m_scrHeroAddExpMgr._FoodItemNameFirstNum;
        m_labelItem.text = _Getitliem.ToString();
          
    }

    /// <summary>
    /// Re-reads the selected item and its label from the manager before each feeding, so a change
    /// of item between feedings is picked up.
    /// </summary>
    private void ItemNameInDex()
    {
        m_sItemNamea = SCR_HeroAddExpMgr.f_instance.f_sItemName;
            
        m_labelItem = m_scrHeroAddExpMgr._FoodItemNameFirstNum;
           
    }
    /// <summary>
    /// Spawns the effect as a child at local (-180, 0, 0), shifts it by (37, 2) to (-143, 2, 0),
    /// and destroys it after one second.
    /// </summary>
    public  void HeroExpYaoFXs()
    {
        GameObject _LevelUpyao = CSPrefabMgr.CreateGameObject("HeroExpYaoFX");
        _LevelUpyao.transform.parent = gameObject.transform;
        _LevelUpyao.transform.localScale = Vector3.one;
        _LevelUpyao.transform.localPosition = Vector3.left * 180.0f;
        Vector3 _Scale = _LevelUpyao.transform.localPosition;
        _Scale.x = _Scale.x + 37.0f;
        _Scale.y = _Scale.y + 2.0f;
        _LevelUpyao.transform.localPosition = _Scale;
        Destroy(_LevelUpyao, 1);
    }

    /// <summary>
    /// Runs every fixed timestep. The feeding block runs only on steps after UseItems has set
    /// m_bOnPress, and the notice and animation blocks run on every step.
    /// </summary>
    private void FixedUpdate()
    {
        #region Semi-Hole OnPress
        if (m_bOnPress)
        {
            ItemNameInDex();
            SCR_HeroAddExpMgr.f_instance.ShowNextList(m_sItemNamea, false, true);
            //销毁背包中的Item
            if (m_dicBagItem.Count != 0 || m_dicBagItem != null)
            {
                for (int i = 0; i < m_dicBagItem.Count; i++)
                {
                    Destroy(m_dicBagItem[i]);
                }
            }
            m_dicBagItem.Clear();

            // A pending f_bCheckCurState is consumed here, and the step returns before m_bOnPress
            // is cleared, so the feeding is retried on the next fixed step.
            if (SCR_HeroAddExpMgr.f_instance.f_bCheckCurState)
            {
                SCR_HeroAddExpMgr.f_instance.f_bCheckCurState = false;
                return;
            }
            // Clears the request so that one timer tick produces at most one feeding.
            m_bOnPress = false;
            // Feeding goes on only while the manager's f_scrHeroAddExp slot is empty. This block
            // fills it just before feeding and empties it again on the too-few-items path.
            if (m_scrHeroAddExpMgr.f_scrHeroAddExp != null)
            {
                return;
            }
            // Index 0 assumes the item has at least one property entry.
            m_fExpCount = CSItemPropertyCfg.GetData(m_sItemNamea)[0].f_uPropertyValue;//取出食物经验值

            // Experience still missing to finish the current level.
            float fHeroExpYu = CSHeroData.GetHeroData(m_sHeroName).f_uMaxHeroLevelExp - CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevelExp;

            float fHeroExpYu2 = fHeroExpYu / m_fExpCount;
            // Rounds the item count up. For example, max 100, current 35 and item value 20 give 65
            // / 20 = 3.25 against the truncated 3, so ExpCount is 4. Both operands are cast before
            // dividing, so an item value below 1 makes the integer division throw.
            int fHeroExpYu3 = (int)fHeroExpYu / (int)m_fExpCount;
            if (fHeroExpYu2 - fHeroExpYu3 > 0)
            {
                ExpCount = 1 + fHeroExpYu3;
            }
            else
            {
                ExpCount = fHeroExpYu3;
            }
            #region 限制英雄的最大等级 英雄等级不超过玩家等级

            //限制兵种最大等级
            if (CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel >= CSSoldierCfg.GetData(m_sHeroName).f_uMaxLevel)
            {
                ExpCount = 0;
                m_bLevelLimit = true;
                return;
            }
            m_bLevelLimit = false;
            //限制兵种最大等级不超过玩家等级
            int _UserLevel = CSUserData.f_uLevel;
            // The hero's level is also capped by the soldier level allowed for the player's
            // current level in CSUserLevelExpCfg.
            if (CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel >= CSUserLevelExpCfg.GetData(_UserLevel).f_uSoliderLevel)
            {
                ExpCount = 0;
                m_bWaveCon = true;
                m_bOnPress = false;
                return;
            }
            m_bWaveCon = false;
            #endregion
            // Records this slot in the manager, which blocks further feedings through the check
            // above.
            m_scrHeroAddExpMgr.f_scrHeroAddExp = this;
            ClickCount++;
            //判断食物是否足够
            int _OwnItem = CSInitHeroData.GetBagItemCount(m_sItemNamea);
            // With none of the item left, only a floating notice naming the item is shown and
            // nothing is consumed.
            if (_OwnItem <= 0)
            {
                m_scrHeroAddExpMgr.m_scrHeroAddExp = null;

                string _Itmpan = CSBaseItemCfg.GetData(m_sItemNamea).f_sDisPlayName;
                string _Dist = _Itmpan + "已经吃完，换一种试试吧";

                Vector3 _VecSc = m_transUIroot.InverseTransformPoint(transform.position);
                CSShowWaveLabel.ShowWaveLabel(_Dist, _VecSc, false, 0.8f);
                return;
            }

            // Removes any level-up panel and labels from a previous feeding before a new one can
            // create them.
            if (m_goUpgrade != null)
            {
                Destroy(m_goUpgrade);
            }
            if (m_goUpLabelOne != null)
            {
                Destroy(m_goUpLabelOne);
            }
            if (m_goUpLabelTwo != null)
            {
                Destroy(m_goUpLabelTwo);
            }
          
            //判断经验是否足够消耗
            if (_OwnItem > 0 && _OwnItem - ExpCount < 0)
            {
                ExpCount = _OwnItem;
                m_bLabelLimit = true;
                m_scrHeroAddExpMgr.f_scrHeroAddExp = null;
                return;
            }
            //判断食物是否足够消耗
            if (_OwnItem - ExpCount >= 0)
            {
                m_bBagItem = true;
            }
            if (ClickCount == 1)
            {
                if (_OwnItem - ExpCount < 0)
                {
                    m_labelItem.text = "0";
                }
                else
                {
                    m_labelItem.text = (_OwnItem - ExpCount).ToString();
                }
            }

            // Sets the manager's level-up marker and disables the scroll view while the feeding is
            // sent through I_Unity2Dll.UseExpItem.
            SCR_HeroAddExpMgr.f_instance.f_fLevelUp = 1;
            SCR_HeroAddExpMgr.f_instance.SetScrollViewState(false);
            I_Unity2Dll.UseExpItem(m_sItemNamea, m_sHeroName, ExpCount);
            // The label shows the count read after the call minus ExpCount, clamped at zero.
            int nBagItemCount = CSInitHeroData.GetBagItemCount(m_sItemNamea);
            if (nBagItemCount - ExpCount < 0)
            {
                nBagItemCount = 0;
            }
            else
            {
                nBagItemCount -= ExpCount;
            }
            m_labelItem.text = nBagItemCount.ToString();
            // Here NumCountNext runs after the use call, with the hero level read at that moment.
            NumCountNext(m_sItemNamea, CSHeroData.GetHeroData(sHeroName: m_sHeroName).f_uCurHeroLevel, m_sHeroName);
            m_scrHeroAddExpMgr.m_bUseItems = true;
        }
        #endregion

        #region Wave OnPress
        // The notice blocks each place their text at this slot's UIRoot-local position and clear
        // their own flag, so each refusal is shown once.
        if (m_bWaveCon)
        {
            Vector3 _VecSc = m_transUIroot.InverseTransformPoint(transform.position);
            CSShowWaveLabel.ShowWaveLabel("兵种等级不能高于玩家等级", _VecSc, false, 0.8f);
            m_bWaveCon = false;
        }
        #endregion

        #region Property Level Up OnPress
        if (m_bLevelLimit)
        {
            Vector3 _VecSc = m_transUIroot.InverseTransformPoint(transform.position);
            CSShowWaveLabel.ShowWaveLabel("已达到该兵种最大等级", _VecSc, false, 0.8f);
            m_bLevelLimit = false;
        }
        #endregion

        #region Label OnPress
        if (m_bLabelLimit)
        {
            Vector3 _VecSc = m_transUIroot.InverseTransformPoint(transform.position);
            CSShowWaveLabel.ShowWaveLabel("当前剩余食物不足以升级", _VecSc, false, 0.8f);
            m_bLabelLimit = false;
        }
        #endregion

        #region Bag OnPress
        // Ends held feeding after a successful feeding until the next timer tick sets m_bOnPress
        // again.
        if (m_bBagItem)
        {
            m_bOnPress = false;
        }
        #endregion

        #region Semi_Hole OnClick
            // Builds the level-up panel under the PVP-tagged object when one exists, otherwise
            // under UIRoot, after clearing the manager's previous level-up objects.
            if (m_bUpgrade)
        {
            #region Upgrade
            //销毁前一个英雄升级
            if (SCR_HeroAddExpMgr.f_instance.f_lstUpgrade != null && SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Count > 0)
            {
                for (int i = 0; i < SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Count; i++)
                {
                    Destroy(SCR_HeroAddExpMgr.f_instance.f_lstUpgrade[i]);
                }
                SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Clear();
            }
            if (m_goUpLabelOne != null)
            {
                Destroy(m_goUpLabelOne);
            }
            if (m_goUpLabelTwo != null)
            {
                Destroy(m_goUpLabelTwo);
            }

            //创建升级面板
            GameObject _target = GameObject.FindGameObjectWithTag("PVP");
            if (_target == null)
            {
                _target = GameObject.FindGameObjectWithTag("UIRoot");
            }

            GameObject _HeroLvl = CSPrefabMgr.CreateGameObject("HeroUpgrade");
            _HeroLvl.transform.parent = _target.transform;
            _HeroLvl.transform.localScale = new Vector3(1f, 1f, 1f);

            m_spriteUpgrade = _HeroLvl.GetComponent<UISprite>() ;

            // Treats the picture's level label as the new level. For example, "5" asks for the
            // property change from level 4 to 5; non-numeric text makes int.Parse throw.
            int _nextLevel = int.Parse(m_heroLevelLabel.text);
            int _curLevel = _nextLevel - 1;
            
            // Needs m_HeroObj from an earlier tap or press, and its third child must carry a
            // UILabel holding the hero name.
            m_sHeroName = m_HeroObj.transform.GetChild(2).gameObject.GetComponent<UILabel>().text;

            // The returned dictionary must contain both property keys read below, or the indexer
            // throws.
            Dictionary<string, string> _heroPropertyIndex =
                CSHeroProperyData.GetData(m_sHeroName, true).GetChangPro(_curLevel, _nextLevel, "Upgrade");

            m_sAddPropertyOne = "生命值 + " + _heroPropertyIndex["生命值"];
            m_sAddPropertyTwo = "攻击力 + " + _heroPropertyIndex["攻击"];

            m_goUpgrade = _HeroLvl;

            int _OwnItem = CSInitHeroData.GetBagItemCount(m_sItemNamea);
            // Total experience of every owned unit of the item, compared with the experience
            // missing for the level.
            float _EatExp = m_fExpCount * _OwnItem;
            float fHeroExpYu = CSHeroData.GetHeroData(m_sHeroName).f_uMaxHeroLevelExp - CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevelExp;

            int _curPlayerLevel = CSUserData.f_uLevel;
            if (m_goUpgrade != null)
            {
                UILabel _LevelUpLabel = m_goUpgrade.transform.GetChild(2).gameObject.GetComponent<UILabel>();
                // The condition uses ||, so a text is chosen while the hero is below either cap.
                // Random.Range with ints excludes the upper bound, so the static text index is one
                // of 10020 to 10029. When the bag cannot cover the level, the prefab's own text
                // stays.
                if (CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel < CSSoldierCfg.GetData(m_sHeroName).f_uMaxLevel
                    || CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel < CSUserLevelExpCfg.GetData(_curPlayerLevel).f_uSoliderLevel)
                {
                    if (fHeroExpYu < _EatExp)
                    {
                        int Index1 = Random.Range(10020, 10030);
                        _LevelUpLabel.text = I_StaticTextCfg.GetStaticText(Index1);
                    }
                }
                else
                {
                    _LevelUpLabel.text = "";
                }
            }
            // Registering the panel lets other slots destroy it through the manager list; m_bTrans
            // starts the float animation.
            SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Add(m_goUpgrade);
            m_bTrans = true;
           
            m_bUpgrade = false;

            // Starting points in UIRoot space: the panel sits 10 left and 100 up, the first label
            // 32 left and 10 up, and the second label 32 left and 30 down. Each starting point is
            // copied into its start vector.
            VecPosd = m_transUIroot.InverseTransformPoint(transform.position);
            VecPosd.x -= 10;
            VecPosd.y += 100;
            VecPose = VecPosd;

            //英雄属性增加值1
            VecPosc = m_transUIroot.InverseTransformPoint(transform.position);
            VecPosc.x -= 32;
            VecPosc.y += 10;
            VecPosf = VecPosc;

            VecPosg = m_transUIroot.InverseTransformPoint(transform.position);
            VecPosg.x -= 32;
            VecPosg.y -= 30;
            VecPosh = VecPosg;

            GameObject _HeroPro1 = CSPrefabMgr.CreateGameObject("HeroProperty");
            _HeroPro1.transform.parent = _target.transform;
            _HeroPro1.transform.localScale = Vector3.one;
            _HeroPro1.GetComponent<UILabel>().text = m_sAddPropertyOne;
            // TweenPosition is disabled because FixedUpdate sets the position directly each step,
            // while TweenAlpha fades the label over 3.
            _HeroPro1.GetComponent<TweenPosition>().enabled = false;
            _HeroPro1.GetComponent<TweenAlpha>().duration = 3f;
            m_goUpLabelOne = _HeroPro1;

            GameObject _HeroPro2 = CSPrefabMgr.CreateGameObject("HeroProperty");
            _HeroPro2.transform.parent = _target.transform;
            _HeroPro2.transform.localScale = Vector3.one;
            _HeroPro2.GetComponent<TweenPosition>().enabled = false;
            _HeroPro2.GetComponent<TweenAlpha>().duration = 3f;
            _HeroPro2.GetComponent<UILabel>().text = m_sAddPropertyTwo;
            m_goUpLabelTwo = _HeroPro2;

            // The second label stays hidden until the first has risen more than 1 unit.
            m_goUpLabelTwo.SetActive(false);

            SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Add(m_goUpLabelOne);
            SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Add(m_goUpLabelTwo);
            #endregion
        }
        #endregion

        #region Semi_Hole FixedUpdate
        // Advances the float animation by a fixed amount per step.
        if (m_bTrans)
        {
            #region 升级属性飘字
            if (m_goUpLabelOne != null)
            {
                m_goUpLabelOne.transform.localPosition = VecPosc;
                // Rising by 0.2 per step, the first label reveals the second after about six steps
                // and is destroyed after about 33 steps (more than 6.5 units).
                VecPosc.y += 0.2f;
                if (Mathf.Abs(VecPosc.y - VecPosf.y) > 1)
                {
                    if (m_goUpLabelTwo != null)
                    {
                        m_goUpLabelTwo.SetActive(true);
                    }
                }
                if (Mathf.Abs(VecPosc.y - VecPosf.y) > 6.5f)
                {
                    Destroy(m_goUpLabelOne);
                }
            }

            //第2个属性飘出 以及两个属性飘消失
            if (m_goUpLabelTwo != null)
            {
                m_goUpLabelTwo.transform.localPosition = VecPosg;
                // VecPosg also advances while the second label is hidden, so it appears partway up
                // and is destroyed after about 48 steps (more than 9.5 units).
                VecPosg.y += 0.2f;
                if (Mathf.Abs(VecPosg.y - VecPosh.y) > 9.5f)
                {
                    Destroy(m_goUpLabelTwo);
                }
            }
            #endregion

            #region 升级飘字
            if (m_goUpgrade != null)
            {
                m_goUpgrade.transform.localPosition = VecPosd;
                // The panel rises by 0.01 per step and is destroyed after about 201 steps (more
                // than 2 units). That ends the animation and resets VecPosd for the next run.
                VecPosd.y += 0.01f;

                if (VecPosd.y - VecPose.y > 2)
                {
                    Destroy(m_goUpgrade);
                    m_bTrans = false;
                    VecPosd.y = VecPose.y;
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion
    #region Local Function
    /// <summary>
    /// Sets up the slot: the hero picture, the manager reference, the hero name, the experience bar
    /// and the label with items needed. The picture is shown at 1.2 times its scale under
    /// _goHeroPicParent.
    /// </summary>
    public void ShowHeroData(SCR_HeroAddExpMgr scrHeroAddExpMgr, string sHeroName, string sHeroImg, string sHeroQuality, int uHeroLevel, int uHeroStarLevel, float uHeroCurExp, float uHeroMaxExp, int lstHeroStage, Vector3 VecPos)
    {
        if (m_heroPic == null)
        {
            m_heroPic = CSPrefabMgr.CreateGameObject("HeroPicture");
        }

        m_heroPic.transform.parent = _goHeroPicParent.transform;
        m_heroPic.transform.localPosition = Vector3.zero;
        m_heroPic.transform.localScale = Vector3.one * 1.2f;

        
        float fScale = CSBaseScaleValueCfg.GetData("喂食头像缩放").f_fItemScale;
        SCR_HeroPicture heroPicture = m_heroPic.GetComponent<SCR_HeroPicture>();
        heroPicture.InitHeroPicture(sHeroImg, sHeroQuality, uHeroLevel, uHeroStarLevel, fScale, false, "", false);

        m_heroLevelLabel = heroPicture.f_goLevelLabel;
        
        m_scrHeroAddExpMgr = scrHeroAddExpMgr;

        m_sHeroName = sHeroName;

        _HeroName.text = m_sHeroName;

        _HeroExpBar.fillAmount = uHeroCurExp / uHeroMaxExp;

        if (_HeroExpBar.fillAmount <= 0.19f)
        {
            _HeroExpBar.fillAmount = 0.19f;
        }

        int _iHeroMaxLevel = CSSoldierCfg.GetData(sHeroName).f_uMaxLevel;
        int _iPlayerLevel = CSUserData.f_uLevel;
        // The effective cap is the lower of the soldier's maximum level and the level the player
        // allows. For example, 60 and 40 give 40.
        int _iPlayerSoldierMaxLevel = CSUserLevelExpCfg.GetData(_iPlayerLevel).f_uSoliderLevel >= _iHeroMaxLevel ? _iHeroMaxLevel : CSUserLevelExpCfg.GetData(_iPlayerLevel).f_uSoliderLevel;

        m_sItemNamea = SCR_HeroAddExpMgr.f_instance.f_sItemName;

        // Within 1 point of a full bar at the effective cap counts as maxed, so current 99 of 100
        // shows MAX in yellow.
        if (uHeroLevel == _iPlayerSoldierMaxLevel &&  uHeroCurExp + 1 >= uHeroMaxExp)
        {
            _HeroExpBar.color = Color.yellow;
            _ItemNum.gameObject.SetActive(true);
            _ItemNum.text = "MAX";
        }
        else
        {
            float fExp = CSItemPropertyCfg.GetData(m_sItemNamea)[0].f_uPropertyValue;//取出食物经验值
            float fHeroExpYu = CSHeroData.GetHeroData(m_sHeroName).f_uMaxHeroLevelExp - CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevelExp;
            // Rounds the item count up in the same way as the feeding code, for example 65 missing
            // at 20 per item gives 4.
            float fHeroExpYu2 = fHeroExpYu / fExp;
            int fHeroExpYu3 = (int)fHeroExpYu / (int)fExp;
            int _CcItemNum = 0;
            if (fHeroExpYu2 - fHeroExpYu3 > 0)
            {
                _CcItemNum = fHeroExpYu3 + 1;
            }
            else
            {
                _CcItemNum = fHeroExpYu3;
            }
            _ItemNum.gameObject.SetActive(true);
            _ItemNum.text = _CcItemNum.ToString();
            //设置标签颜色
            _ItemNum.color = (_CcItemNum > CSInitHeroData.GetBagItemCount(m_sItemNamea)) ? new Color(1f, 0f, 0f, 1f) : new Color(1f, 0.757f, 0.603f, 1f);
        }

        int uHeroCurLevel = CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel;
        int uHeroMaxLevel = CSSoldierCfg.GetData(m_sHeroName).f_uMaxLevel;
    }

    /// <summary>
    /// A drag ends held feeding: it clears the pending flag, stops the timer, clears the manager's
    /// m_bUseItems and re-enables the scroll view.
    /// </summary>
    private void NotUseExpItems(GameObject go, Vector2 delta)
    {
        m_bOnPress = false;

        m_scrHeroAddExpMgr.m_bUseItems = false;

        CancelInvoke("UseItems");

        SCR_HeroAddExpMgr.f_instance.SetScrollViewState(true);

    }
    //给英雄喂食
    private void UseExpItems(GameObject go, bool bPressed)
    {
        // Offsets the pressed object's local position by (-230, -50) for VecAPos and by (+42, +50)
        // for VecPos.
        m_HeroObj = go;
        m_fPosX = go.transform.localPosition.x - 230;
        m_fPosY = go.transform.localPosition.y - 50;
        VecAPos.x = m_fPosX;
        VecAPos.y = m_fPosY;
        VecPos.x = m_fPosX + 272;
        VecPos.y = m_fPosY + 100;

        //显示被喂食的英雄的姓名
        m_sHeroName = _HeroName.text;
        SCR_HeroAddExpMgr.f_instance.f_HeroEatFood = m_sHeroName;

        if (bPressed)
        {
           
            // The first tick comes after 0.3 seconds, so a press shorter than that never sets
            // m_bOnPress. The method is named by string, so renaming UseItems breaks this call
            // silently.
            InvokeRepeating("UseItems", 0.3f, 0.3f);
        }
        else
        {
            CancelInvoke("UseItems");
            m_bOnPress = false;
           
        }
    }

    /// <summary>
    /// Only sets the flag; the feeding itself runs on the next fixed step.
    /// </summary>
    private void UseItems()
    {

        m_bOnPress = true;
    }

    /// <summary>
    /// A single feeding on tap, with the same ceiling count, level caps and bag checks as the press
    /// path in FixedUpdate. It also clears the manager's earlier level-up objects before computing.
    /// </summary>
    private void UseExpItem(GameObject go)
    {
        m_HeroObj = go;

        ItemNameInDex();
        SCR_HeroAddExpMgr.f_instance.ShowNextList(m_sItemNamea, false, true);

        //销毁背包中的Item
        if (m_dicBagItem.Count != 0 || m_dicBagItem != null)
        {
            for (int i = 0; i < m_dicBagItem.Count; i++)
            {
                Destroy(m_dicBagItem[i]);
            }
        }
        m_dicBagItem.Clear();

        //显示被喂食的英雄的姓名
        m_sHeroName = _HeroName.text;
        SCR_HeroAddExpMgr.f_instance.f_HeroEatFood = m_sHeroName;

        //检查有没有升级
        if (SCR_HeroAddExpMgr.f_instance.f_bCheckCurState)
        {
            SCR_HeroAddExpMgr.f_instance.f_bCheckCurState = false;
            return;
        }

        //销毁前一个英雄升级
        if (SCR_HeroAddExpMgr.f_instance.f_lstUpgrade != null && SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Count > 0)
        {
            for (int i = 0; i < SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Count; i++)
            {
                Destroy(SCR_HeroAddExpMgr.f_instance.f_lstUpgrade[i]);
            }
            SCR_HeroAddExpMgr.f_instance.f_lstUpgrade.Clear();
        }

    
        m_fExpCount = CSItemPropertyCfg.GetData(m_sItemNamea)[0].f_uPropertyValue;//取出食物经验值

        float fHeroExpYu = CSHeroData.GetHeroData(m_sHeroName).f_uMaxHeroLevelExp - CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevelExp;

        float fHeroExpYu2 = fHeroExpYu / m_fExpCount;
        int fHeroExpYu3 = (int)fHeroExpYu / (int)m_fExpCount;
        if (fHeroExpYu2 - fHeroExpYu3 > 0)
        {
            ExpCount = 1 + fHeroExpYu3;
        }
        else
        {
            ExpCount = fHeroExpYu3;
        }

        #region 限制英雄的最大等级 英雄等级不超过玩家等级

        //限制兵种最大等级
        if (CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel >= CSSoldierCfg.GetData(m_sHeroName).f_uMaxLevel)
        {
            ExpCount = 0;
            m_bLevelLimit = true;
            return;
        }
        m_bLevelLimit = false;
        //限制兵种最大等级不超过玩家等级
        int _UserLevel = CSUserData.f_uLevel;
        if (CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel >= CSUserLevelExpCfg.GetData(_UserLevel).f_uSoliderLevel)
        {
            ExpCount = 0;
            m_bWaveCon = true;
            return;
        }
        m_bWaveCon = false;
        #endregion
        m_fPosX = go.transform.localPosition.x - 230;
        m_fPosY = go.transform.localPosition.y - 50;
        VecAPos.x = m_fPosX;
        VecAPos.y = m_fPosY;
        VecPos.x = m_fPosX + 272;
        VecPos.y = m_fPosY + 100;
        VecPosb = go.transform.position;
        VecPosb.x -= 388;
        VecPosb.y += 130;

        // A slot recorded in the manager's m_scrHeroAddExp stops the tap before anything is
        // consumed.
        if (m_scrHeroAddExpMgr.m_scrHeroAddExp != null)
        {
            return;
        }
        //判断食物是否足够
        int _OwnItem = CSInitHeroData.GetBagItemCount(m_sItemNamea);
        ClickCount++;
        if (_OwnItem <= 0)
        {
            m_scrHeroAddExpMgr.m_scrHeroAddExp = null;

            string _Itmpan = CSBaseItemCfg.GetData(m_sItemNamea).f_sDisPlayName;
            string _Dist = _Itmpan + "已经吃完，换一种试试吧";

            Vector3 _VecSc = m_transUIroot.InverseTransformPoint(transform.position);
            CSShowWaveLabel.ShowWaveLabel(_Dist, _VecSc, false, 0.8f);
            return;
        }


        m_scrHeroAddExpMgr.m_uUseItemNum = 0;


        if (m_scrHeroAddExpMgr.m_uUseItemNum > 0)
        {
         
            m_scrHeroAddExpMgr.m_bUseItems = false;
            m_scrHeroAddExpMgr.m_uUseItemNum = 0;

            return;
        }

        // Claims the manager slot for this slot before the bag shortage check, which frees it
        // again.
        m_scrHeroAddExpMgr.f_scrHeroAddExp = this;

        //销毁前一个消息提示
        if (m_goUpgrade != null)
        {
            Destroy(m_goUpgrade);
        }

        m_scrHeroAddExpMgr.m_bUseItems = true;
       
       
        //判断经验是否足够消耗
        if (_OwnItem > 0 && _OwnItem - ExpCount < 0)
        {
            m_scrHeroAddExpMgr.f_scrHeroAddExp = null;
            ExpCount = _OwnItem;
            m_bLabelLimit = true;
           
            return;
        }
        //判断食物是否足够消耗
        if (_OwnItem - ExpCount >= 0)
        {
            m_bBagItem = true;
        }
        if (ClickCount == 1)
        {
            if (_OwnItem - ExpCount < 0)
            {
                m_labelItem.text = "0";
            }
            else
            {
                m_labelItem.text = (_OwnItem - ExpCount).ToString();
            }
        }

        SCR_HeroAddExpMgr.f_instance.f_fLevelUp = 1;

        // Unlike the press path, NumCountNext runs before I_Unity2Dll.UseExpItem here, so it uses
        // the hero's level and experience from before this feeding.
        NumCountNext(m_sItemNamea, CSHeroData.GetHeroData(sHeroName: m_sHeroName).f_uCurHeroLevel, m_sHeroName);

        SCR_HeroAddExpMgr.f_instance.SetScrollViewState(false);
        I_Unity2Dll.UseExpItem(m_sItemNamea, m_sHeroName, ExpCount);

        // The label becomes the owned count minus ExpCount, clamped at zero.
        if (_OwnItem - ExpCount < 0)
        {
            _OwnItem = 0;
        }
        else
        {
            _OwnItem -= ExpCount;
        }

        m_labelItem.text = _OwnItem.ToString();
    }

   

    /// <summary>
    /// Computes how many items the next level will need after this feeding and stores it in the
    /// manager. It reads the item and hero from the fields m_sItemNamea and m_sHeroName; only
    /// HeroLevel comes from the arguments.
    /// </summary>
    private void NumCountNext(string m_sItemName, int HeroLevel, string sHeroName)
    {
        float fExp = CSItemPropertyCfg.GetData(m_sItemNamea)[0].f_uPropertyValue;//取出食物经验值
        // Experience carried past the current level. For example, 4 items of 20 with 35 of 100
        // already held give 80 + 35 - 100 = 15.
        float fHeroExpYu =ExpCount* fExp+ CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevelExp - CSHeroData.GetHeroData(m_sHeroName).f_uMaxHeroLevelExp;

        // The next level's requirement minus the carried experience. A requirement of 120 gives
        // 105, and 105 / 20 = 5.25, which rounds up to 6 items.
        float HeroMaxNum = CSLevelParametersCfg.GetData(HeroLevel + 1).f_uExpOfCurLevelUp - fHeroExpYu;
        float HeroMaxNum2 = HeroMaxNum / fExp;
        // The integer part divides by the cached m_fExpCount, while the float part uses fExp, so
        // both must come from the same item.
        int HeroMaxNum3 = (int)HeroMaxNum / (int)m_fExpCount;

        int _CCItemNum = 0;
        if (HeroMaxNum2 - HeroMaxNum3 > 0)
        {
            _CCItemNum = 1 + HeroMaxNum3;
        }
        else
        {
            _CCItemNum = HeroMaxNum3;
        }
       
        // A result of exactly 0 is raised to 1. This also comes from a small negative remainder,
        // for example -5 / 20.
        if(_CCItemNum==0)
        {
            _CCItemNum = 1;
        }

        _ItemNum.gameObject.SetActive(true);
        // Only the manager's m_uUseItemNum is updated; _ItemNum is made visible but its text is
        // left unchanged.
        m_scrHeroAddExpMgr.m_uUseItemNum = _CCItemNum;
    }
    #endregion

    #region Modify Value

    public string f_sHeroName
    {
        get
        {
            return m_sHeroName;
        }
    }

    public GameObject f_goUpGrade
    {
        get
        {
            return m_goUpgrade;
        }
    }
    public GameObject f_heroPic
    {
        get
        {
            return m_heroPic;
        }
    }

    public string f_sItemName
    {
        get
        {
            return m_sItemNamea;
        }
    }

    public UILabel f_heroLevelLabel
    {
        get { return m_heroLevelLabel; }
    }
    /// <summary>
    /// Returns the first instance that ran Awake, which may not be the slot currently being fed.
    /// </summary>
    public static SCR_HeroAddExp f_instance
    {
        get
        {
            return ms_instance;
        }
    }
    #endregion




}
