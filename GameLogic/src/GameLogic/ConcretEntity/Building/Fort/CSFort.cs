/*
 * Wraps a fort's scene object (IFort) as a combat attacker. CSFort passes animation, movement and
 * display calls through to m_fort. It keeps HP, MP, level and attack stats in a CSFortProperty and
 * mirrors HP to the team and to two Unity HP bars. Init creates the entity id those bars are keyed
 * by, so it has to run before RefreshHP. ShowFortFinish later scales the radius by fort state and
 * may start an AI and attack rule. When the fort dies, OnDie ends the battle and starts a
 * CSFortDeathEffect, which glides the main camera beside the fort, hides it and slows game time
 * briefly.
 */
namespace GameLogic.ConcretEntity.Building.Fort
{
    internal class CSFort : GameLogic.Fight.Attacker.CSBaseAttacker
    {
        /// <summary>
        /// Scene-side fort that most display, animation, movement and wall calls in this class are
        /// forwarded to.
        /// </summary>
        private IFort m_fort;
        /// <summary>
        /// Holds the fort's HP, MP, tech level, fort level and attack stats; created in the
        /// constructor with this fort as its owner.
        /// </summary>
        private CSFortProperty m_property;
        private string m_sFieldType;
        private float m_fHeight;
        private float m_fRadius;
        /// <summary>
        /// Fort state given at construction; InitFortDefense scales the radius from it and, when it
        /// is above 1, starts an AI.
        /// </summary>
        private int m_uFortState;
        /// <summary>
        /// Targets collected by the sector check in FortAttack; AddTarget keeps each sufferer at
        /// most once.
        /// </summary>
        private System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer> m_lstTarget;
        private GameLogic.AI.CSBaseAttackerAI m_ai;
        /// <summary>
        /// Single optional callback raised after every hit in Hurt; SetSufferCallBack replaces it,
        /// and null turns it off.
        /// </summary>
        private BehaviorDesigner.Runtime.Tasks.SufferCallBackDelegate m_sufferCallBack;

        /// <summary>
        /// The team passed here is stored, and Init stores a team again later.
        /// </summary>
        public CSFort(IFort fort, GameLogic.Scene.BattleScene.CSTeam team, int uFortState): 
                base(fort)
        {
            m_uFortState = uFortState;
            m_lstTarget = new System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>();
            m_suffererType = "箭塔";
            m_fort = fort;
            m_team = team;
            m_property = new CSFortProperty(this);
            SetAttackerProperty(m_property);
            m_sFieldType = GameLogic.Scene.CSSceneMgr.f_sCurFieldId;
            // Height and radius always come from the "基地" config entry, whatever model the fort
            // uses; InitFortDefense may enlarge the radius afterwards.
            m_fHeight = GameLogic.Config.CSBuildingCfg.GetData("基地").f_fHeight;
            m_fRadius = GameLogic.Config.CSBuildingCfg.GetData("基地").f_fRadius;
        }
        /// <summary>
        /// Run from ShowFortFinish. Each call multiplies m_fRadius again, so calling it twice would
        /// compound the scaling.
        /// </summary>
        private void InitFortDefense()
        {
            // Worked example with a config radius of 4: state 2 gives 4.8, state 3 or more gives
            // 6, and states 0 or 1 keep 4.
            if (m_uFortState == 2)
            {
                m_fRadius *= 1.2f;
            }
            else if (m_uFortState >= 3)
            {
                m_fRadius *= 1.5f;
            }
            // Forts in state 2 or higher get an AI and an attack rule taken from the "基地" config
            // entry.
            if (m_uFortState > 1)
            {
                m_sAIType = "基地";
                m_ai = GameLogic.AI.CSAIFactory.CreateAI(this);
                GameLogic.Config.CSBuildingCfg baseCfg = GameLogic.Config.CSBuildingCfg.GetData("基地");
                m_attackRule = GameLogic.ConcretEntity.Character.AttackRule.CSAttackRuleFactory.CreateAttackRule(baseCfg.f_sAttackRule, this);
                m_ai.StartAI();
            }
            // Matching models also get an AI, but their attack rule comes from the model's own
            // config entry. If the state block ran too, m_ai and m_attackRule are replaced here
            // and a second AI is started.
            if (m_fort.GetModelName() == "FightThreeHeadsDragon" || m_fort.GetModelName().Contains("NewGamingType"))
            {
                m_sAIType = "基地";
                m_ai = GameLogic.AI.CSAIFactory.CreateAI(this);
                GameLogic.Config.CSBuildingCfg modelCfg = GameLogic.Config.CSBuildingCfg.GetData(m_fort.GetModelName());
                m_attackRule = GameLogic.ConcretEntity.Character.AttackRule.CSAttackRuleFactory.CreateAttackRule(modelCfg.f_sAttackRule, this);
                m_ai.StartAI();
            }
        }
        public void ShowFort()
        {
            m_fort.ShowFort();
        }
        public void ShowFortBirth()
        {
            m_fort.ShowFortBirth();
        }
        public void ShowFortFinish()
        {
            InitFortDefense();
        }
        /// <summary>
        /// Filters out duplicates because the sector check may report the same sufferer more than
        /// once.
        /// </summary>
        public void AddTarget(GameLogic.Fight.Sufferer.CSBaseSufferer target)
        {
            if (!m_lstTarget.Contains(target))
            {
                m_lstTarget.Add(target);
            }
        }
        public void StartRecoverMp()
        {
            m_property.StartRecoverMp();
        }
        /// <summary>
        /// This class assigns m_attackRule only in InitFortDefense, and only when the state or
        /// model-name conditions hold.
        /// </summary>
        public void Attack()
        {
            m_attackRule.DoAttack(false);
        }
        /// <summary>
        /// Creates the entity id that the HP bar, RefreshHP and UpdateSliderPos depend on. When
        /// bIsBattleShow is true, no HP bars or slider are created.
        /// </summary>
        public void Init(bool bIsPlayer, GameLogic.Scene.BattleScene.CSTeam team, bool bIsBattleShow = false)
        {
            m_bIsPlayer = bIsPlayer;
            m_team = team;
            m_lstBattlerObserver = new System.Collections.Generic.List<GameLogic.ConcretEntity.Character.IBattlerObserver>();
            m_uEntityId = GameLogic.Common.CSEntityMgr.f_Inst.CreateEntityId(this);
            m_sSoliderType = "地面";
            m_sAttackSolidersType = "地面";
            // The frenzy flag comes from whether the account's final-own dictionary holds that
            // key, and it is only passed to the HP bar.
            bool bIsFrenzy = GameLogic.Scene.SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("狂暴");
            UnityEngine.GameObject goTitle = m_fort.f_goTitle;
            if (!bIsBattleShow)
            {
                GameLogic.Framework.CSDll2Unity.CreateHpBar(m_uEntityId, goTitle.transform.position, m_bIsPlayer, bIsFrenzy, "", false, false, "", 1f, "基地");
                new CSFortSlider(this);
                // The monster HP bar ids are -2 for the player's fort and -1 for the enemy's, and
                // RefreshHP updates them with the same ids.
                if (m_bIsPlayer)
                {
                    GameLogic.Framework.CSDll2Unity.CreateMonsterHpBar(-2, UnityEngine.Vector3.zero, 3, false);
                }
                else
                {
                    GameLogic.Framework.CSDll2Unity.CreateMonsterHpBar(-1, UnityEngine.Vector3.zero, 3, false);
                }
                // Pushes the starting HP with bFirst set. Only the player branch of RefreshHP
                // forwards that flag.
                RefreshHP(m_property.f_fFortHp, m_property.f_fFortMaxtHp, true);
            }
        }
        /// <summary>
        /// Applies damage through the base class first, so the callback sees the post-hit state.
        /// </summary>
        public override void Hurt(GameLogic.Fight.Attacker.CSBaseAttacker attacker, UnityEngine.Vector3 vecDir, UnityEngine.Vector3 vecPos, float fBattleDis = 0f, bool bUseValue = false, float fDamage = 0f, bool bDirectDie = false, string sSkillName = " ", string sDebuff = " ", float fDebuffTime = 1f)
        {
            base.Hurt(attacker, vecDir, vecPos, fBattleDis, bUseValue, fDamage, bDirectDie, sSkillName, sDebuff, fDebuffTime);
            if (m_sufferCallBack != null)
            {
                m_sufferCallBack();
            }
        }
        public void Fly()
        {
            m_fort.Fly();
        }
        public override float GetBattleDistance(UnityEngine.Vector3 vec3Pos, float fRadius = 0f)
        {
            return m_fort.GetBattleDistance(vec3Pos);
        }
        /// <summary>
        /// Empty override: nothing happens for the fort when this is called.
        /// </summary>
        public override void GameOverStopAI()
        {
        }
        public override void ReseumSoliderAI()
        {
        }
        public override UnityEngine.GameObject GetChildren(string sName)
        {
            return m_fort.GetChildren(sName);
        }
        public bool CheckInWall(UnityEngine.Vector3 vec3Pos)
        {
            return m_fort.CheckInWall(vec3Pos);
        }
        public GameLogic.Scene.BattleScene.CSTeam team
        {
            get
            {
                return m_team;
            }
        }
        /// <summary>
        /// A dead fort never reports enough MP, whatever the property holds.
        /// </summary>
        public bool IsHaveEnoughMP(int uMP, int uType = 1)
        {
            return !m_bIsDie && m_property.IsHaveEnoughMP(uMP, uType);
        }
        /// <summary>
        /// Does nothing once the fort is dead.
        /// </summary>
        public void UseMP(int uMP, int uType = 1)
        {
            if (!m_bIsDie)
            {
                m_property.UseMP(uMP, uType);
            }
        }
        public void PlayAniByName(string sName)
        {
            m_fort.PlayAniByName(sName);
        }
        public void PlayAni(GameLogic.ConcretEntity.Character.EActionState eActionState, bool bClampForever = false)
        {
            m_fort.PlayAni(eActionState, bClampForever);
        }
        public void DoStopMove()
        {
            m_fort.DoStopMove();
        }
        public void DoResumeMove()
        {
            m_fort.DoResumeMove();
        }
        public void SetMoveBattlerTarget(GameLogic.Fight.Sufferer.CSBaseSufferer target)
        {
            m_fort.SetMoveBattlerTarget(target);
        }
        /// <summary>
        /// The order matters here: the game-over flag is set before any cleanup, so other systems
        /// see the battle as over while the HP bar is removed and the result is reported.
        /// </summary>
        protected override void OnDie(UnityEngine.Vector3 vecDir, UnityEngine.Vector3 vecPos, bool bPlayAction = true, bool bBattleShow = false, GameLogic.Fight.Attacker.CSBaseAttacker attacker = null)
        {
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_bGameOver = true;
            // A death during rest time resets the rest state first.
            if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_bIsRestTime)
            {
                SCR_BattleDuration.f_instance.ResetRestState();
            }
            m_property.StopRecoverMP();
            GameLogic.Framework.CSDll2Unity.DestroyHpBar(m_uEntityId);
            GameLogic.Framework.CSDll2Unity.OnDie();
            // The death effect takes over the camera and later asks the battle manager to hide the
            // fort on this side.
            new CSFortDeathEffect(m_fort.f_position, m_team.f_bIsPlayer);
            saveCurLevel();
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.ReSetGatherNum(m_team.f_bIsPlayer);
            // The opposite team is reported as the winner, so a dying player fort means a loss;
            // the award (FbWinAward / FbGameOverFail) is asked for.
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.BattleFinish(!m_team.f_bIsPlayer);
            m_team.f_bIsStudiedTech = false;
            // In the OneVSSeven field, the record uses the same winner flag as BattleFinish: true
            // when the enemy fort died.
            if (GameLogic.Scene.CSSceneMgr.f_sCurFieldId == "OneVSSeven")
            {
                GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.SetOneVSSevenData(!m_team.f_bIsPlayer);
            }
        }
        /// <summary>
        /// Hides the scene fort, then tells the team that its fort is gone.
        /// </summary>
        public void HideFort()
        {
            m_fort.HideFort();
            m_team.OnFortDie();
        }
        private void saveCurLevel()
        {
        }
        public override float f_fHeight
        {
            get
            {
                return m_fHeight;
            }
        }
        public override float f_fRadius
        {
            get
            {
                return m_fRadius;
            }
        }
        /// <summary>
        /// The setter ignores its value, so move speed always comes from the property.
        /// </summary>
        public override float f_fMoveSpeed
        {
            get { return m_property.f_fMoveSpeed; }
            set { }
        }
        public override UnityEngine.Quaternion f_quaRotation
        {
            get { return m_fort.f_quaRotation; }
            set { m_fort.f_quaRotation = value; }
        }
        public UnityEngine.Vector3 f_vecFortDir
        {
            get
            {
                return m_fort.f_vecFortDir;
            }
        }
        public float f_fFortHp
        {
            get
            {
                return m_property.f_fFortHp;
            }
        }
        public float f_fFortMaxHp
        {
            get
            {
                return m_property.f_fFortMaxtHp;
            }
        }
        public virtual UnityEngine.Vector3 f_vec3FortRefresh01
        {
            get
            {
                return m_fort.f_vec3FortRefresh01;
            }
        }
        public virtual UnityEngine.Vector3 f_vec3FortRefresh02
        {
            get
            {
                return m_fort.f_vec3FortRefresh02;
            }
        }
        /// <summary>
        /// Always updates the team first. The player's fort sends bFirst through, while the enemy's
        /// passes a fixed true and false instead. Each branch also sets the matching monster HP bar
        /// (-2 or -1).
        /// </summary>
        public void RefreshHP(float fCurHP, float fMaxHP, bool bFirst = false)
        {
            m_team.RefreshHP(fCurHP, fMaxHP);
            if (m_team.f_bIsPlayer)
            {
                GameLogic.Framework.CSDll2Unity.SetHpValue(m_uEntityId, fCurHP, fMaxHP, m_team.f_bIsPlayer, false, bFirst);
                GameLogic.Framework.CSDll2Unity.SetMonsterHpValue(-2, fCurHP, fMaxHP, 3);
                return;
            }
            GameLogic.Framework.CSDll2Unity.SetHpValue(m_uEntityId, fCurHP, fMaxHP, m_team.f_bIsPlayer, true, false);
            GameLogic.Framework.CSDll2Unity.SetMonsterHpValue(-1, fCurHP, fMaxHP, 3);
        }
        public void RefreshFortLevel(int uCurLevel, int uMaxLevel)
        {
            m_team.RefreshFortLevel(uCurLevel, uMaxLevel);
        }
        /// <summary>
        /// Enemy forts pass the percentage to the soldier refresh manager, and the player's fort
        /// passes it to the buff HP value instead.
        /// </summary>
        public void OnPercentageUpdate(int uCurPercentage)
        {
            if (!m_bIsPlayer)
            {
                GameLogic.Scene.BattleScene.RefreshSoldiers.CSRefreshSoldiersMgr.instance.OnPercentageUpdate(uCurPercentage);
                return;
            }
            GameLogic.Buff.CSBuff.SetHpValue(uCurPercentage);
        }
        /// <summary>
        /// Skills are silently ignored once the fort is dead.
        /// </summary>
        public void DoSkill(string sSkillName)
        {
            if (m_bIsDie)
            {
                return;
            }
            GameLogic.Fight.MagicOp.CSMagicOpMgr.DoMagicOp(sSkillName, this);
        }
        public void TechUpgrade()
        {
            m_property.TechUpgrade();
        }
        public void RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false, bool bImmediate = false)
        {
            m_property.RecoverMP(uDmg, bIsGather, bIsGuide, bImmediate);
        }
        public void GM_RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false)
        {
            m_property.GM_RecoverMP(uDmg, bIsGather, bIsGuide);
        }
        public void SetBestRefreshState(bool bState)
        {
            m_property.SetBestRefreshState(bState);
        }
        public void OnCharacterMoveOut()
        {
            ClearObserver();
        }
        public void AddInWallCharacter(GameLogic.ConcretEntity.Character.IBattlerObserver observer)
        {
            m_fort.AddInWallCharacter(observer);
        }
        public void DeleteInWallCharacter(GameLogic.ConcretEntity.Character.IBattlerObserver observer)
        {
            m_fort.DeleteInWallCharacter(observer);
        }
        /// <summary>
        /// Reports each sufferer found in the fort's sector through AddTarget, which fills
        /// m_lstTarget.
        /// </summary>
        public void CheckFortTarget()
        {
            GameLogic.AI.CheckTarget.CSCheckTarget.CheckSectorHurtTarget(this, new GameLogic.AI.CheckTarget.CSCheckTarget.OnChecktargetDelegate(AddTarget), false, true, false, true, default(UnityEngine.Vector3), "", false);
        }
        /// <summary>
        /// Returns true only when bullets were fired. m_lstTarget is cleared and refilled even when
        /// the call then returns false.
        /// </summary>
        public bool FortAttack()
        {
            m_lstTarget.Clear();
            CheckFortTarget();
            // base.f_lstTarget is separate from this class's f_lstTarget. If it is already set,
            // the method gives up without firing; otherwise it points at m_lstTarget while the
            // bullets are loaded and launched.
            if (base.f_lstTarget == null)
            {
                base.f_lstTarget = m_lstTarget;
            }
            else
            {
                return false;
            }
            // With no targets, base.f_lstTarget is reset to null before returning, so the next
            // call is not blocked.
            if (m_lstTarget.Count == 0)
            {
                base.f_lstTarget = null;
                return false;
            }
            // Loads one bullet per target and launches them one at a time. For example, three
            // targets give LoadBullet(3) and three LaunchBullet calls of one bullet each.
            LoadBullet(m_lstTarget.Count, " ", " ", " ", false, 1f, 1f, -1f, " ");
            for (int i = 0; i < m_lstTarget.Count; i++)
            {
                LaunchBullet(1, UnityEngine.Vector3.zero, true, m_lstTarget[i], false, 1f);
            }
            // Cleared after firing so that the next FortAttack call can run.
            base.f_lstTarget = null;
            return true;
        }
        public override void BindingBullet(UnityEngine.GameObject gameObject, string tarBone)
        {
            m_fort.BindingBullet(gameObject, tarBone);
        }
        public void UpdateSliderPos()
        {
            GameLogic.Framework.CSDll2Unity.UpdateSliderPos(m_uEntityId, f_position);
        }
        public void Unity2DllUseMP(int uMp)
        {
            m_property.Unity2DllUseMP(uMp);
        }
        public bool UpgradeLevel()
        {
            return m_property.UpgradeLevel();
        }
        public void FortUpgradeFinish()
        {
            m_property.FortUpgradeFinish();
        }
        public void GMFortUpgrade()
        {
            m_property.GMFortUpgrade();
        }
        public float GetCurMP(int uType = 0)
        {
            return m_property.GetCurMP(uType);
        }
        public void SetCanShowAward(bool bCanShow)
        {
            m_fort.SetCanShowAward(bCanShow);
        }
        public int f_uCurTechLevel
        {
            get
            {
                return m_property.f_uCurTechLevel;
            }
        }
        public int f_uAttackCD
        {
            get
            {
                return m_property.f_uAttackCD;
            }
        }
        public float f_fATK
        {
            get
            {
                return m_property.f_fATK;
            }
        }
        public float f_fAttackRange
        {
            get
            {
                return m_property.f_fAttackRange;
            }
        }
        public float f_fHurtRange
        {
            get
            {
                return m_property.f_fHurtRange;
            }
        }
        public float f_fHurtAngle
        {
            get
            {
                return m_property.f_fHurtAngle;
            }
        }
        public float f_fFortLevel
        {
            get { return m_property.f_fFortLevel; }
        }
        public float f_fFortMaxLevel
        {
            get { return m_property.f_fFortMaxLevel; }
            set { m_property.f_fFortMaxLevel = value; }
        }
        public int f_uFortState
        {
            get
            {
                return m_uFortState;
            }
        }
        /// <summary>
        /// Hides the base class member of the same name: callers that go through CSFort get
        /// m_lstTarget, while FortAttack works with base.f_lstTarget.
        /// </summary>
        public System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer> f_lstTarget
        {
            get
            {
                return m_lstTarget;
            }
        }
        public int f_uMpNum
        {
            get
            {
                return m_property.f_uMpNum;
            }
        }
        public UnityEngine.GameObject f_goTitle
        {
            get
            {
                return m_fort.f_goTitle;
            }
        }
        public void GMFortMaxMp()
        {
            m_property.GMFortMaxMp();
        }
        /// <summary>
        /// Only one callback is kept; a later call overwrites the earlier one.
        /// </summary>
        public void SetSufferCallBack(BehaviorDesigner.Runtime.Tasks.SufferCallBackDelegate callBack)
        {
            m_sufferCallBack = callBack;
        }
        public void PlayFortRepair()
        {
            m_fort.PlayFortRepair();
        }
        public void RemoveFortRepair()
        {
            m_fort.RemoveFortRepair();
        }
        public void ReadyRemoveRestSoldier()
        {
            m_fort.ReadyRemoveRestSoldier();
        }
    }
    /// <summary>
    /// Per-frame camera pan to the dying fort, followed by a timed slow-motion phase. It registers
    /// itself for updates on construction and unregisters when the pan ends.
    /// </summary>
    internal class CSFortDeathEffect : GameLogic.Scene.BattleScene.Update.IUpdateObserver
    {
        private UnityEngine.Vector3 m_vec3TargetPos;
        private UnityEngine.Vector3 m_vec3CameraMove;
        private GameEngine.Tick.CSTick m_timeScaleEndTick;
        private bool m_bIsPlayer;
        private GameEngine.TimeMgr.CSTimeCheckPoint m_timeCheckPoint;
        private float m_fTimeCount;
        private float m_fEndMoveTime;
        /// <summary>
        /// Pan length in milliseconds.
        /// </summary>
        private int m_uMoveTime = 1000;
        /// <summary>
        /// Game time scale used after the pan; it also scales the length of the slow-motion tick.
        /// </summary>
        private float m_fTimeScale = 0.6f;

        public CSFortDeathEffect(UnityEngine.Vector3 vec3TargetPos, bool bIsPlayer)
        {
            // Shifts the focus point 5 units along x: toward +x for the player's fort and toward
            // -x for the enemy's.
            if (bIsPlayer)
            {
                vec3TargetPos.x = vec3TargetPos.x + 5f;
            }
            else
            {
                vec3TargetPos.x = vec3TargetPos.x - 5f;
            }
            m_bIsPlayer = bIsPlayer;
            UnityEngine.Vector3 cameraPos = UnityEngine.Camera.main.transform.position;
            UnityEngine.Vector3 cameraForward = UnityEngine.Camera.main.transform.forward;
            // Distance along the camera's forward ray to the target's height, so that cameraPos +
            // cameraForward * distance has the target's y.
            float distance = (vec3TargetPos.y - cameraPos.y) / cameraForward.y;
            // The camera's end position keeps its current height (target.y - forward.y * distance
            // equals cameraPos.y), and its forward ray hits the shifted target exactly.
            m_vec3TargetPos = vec3TargetPos - cameraForward * distance;
            // m_uMoveTime / 1000 is integer division, so 1000 ms gives a divisor of 1 and the
            // velocity covers the whole offset in one second.
            m_vec3CameraMove = (m_vec3TargetPos - cameraPos) / (float)(m_uMoveTime / 1000);
            // The pan ends at 0.95 s for the default 1000 ms, and OnCameraMoveEnd then snaps the
            // camera to the exact target.
            m_fEndMoveTime = (m_uMoveTime - 50) / 1000f;
            GameLogic.Scene.BattleScene.Update.CSUpdateMgr.RegisterUpdate(this);
            m_timeCheckPoint = new GameEngine.TimeMgr.CSTimeCheckPoint();
        }
        public void OnUpdate()
        {
            // Moves by velocity times time elapsed since the last checkpoint, then adds the same
            // elapsed time to the running total.
            UnityEngine.Camera.main.transform.position += m_vec3CameraMove * m_timeCheckPoint.GetElapse();
            m_fTimeCount += m_timeCheckPoint.GetElapse();
            if (m_fTimeCount >= m_fEndMoveTime)
            {
                OnCameraMoveEnd();
            }
            // Resets the checkpoint so that the next frame measures only its own elapsed time.
            m_timeCheckPoint.SetCheckPoint();
        }
        /// <summary>
        /// Snaps the camera to the exact target to cancel any overshoot or shortfall from the
        /// per-frame steps, then stops the updates.
        /// </summary>
        private void OnCameraMoveEnd()
        {
            UnityEngine.Camera.main.transform.position = m_vec3TargetPos;
            GameLogic.Scene.BattleScene.Update.CSUpdateMgr.UnRegisterUpdate(this);
            SCR_GameMain.SetTimeScale(m_fTimeScale);
            // Schedules the return to normal speed after 3000 * 0.6 = 1800 tick units.
            m_timeScaleEndTick = GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.RegisterTick(new GameEngine.Tick.TickDelegate(OnTimeScaleEnd), (int)(3000f * m_fTimeScale));
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.HideFort(m_bIsPlayer);
        }
        /// <summary>
        /// Drops the tick reference and restores the normal time scale of 1.
        /// </summary>
        private void OnTimeScaleEnd()
        {
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.UnRegisterTick(m_timeScaleEndTick);
            m_timeScaleEndTick = null;
            SCR_GameMain.SetTimeScale(1f);
        }
    }
}
