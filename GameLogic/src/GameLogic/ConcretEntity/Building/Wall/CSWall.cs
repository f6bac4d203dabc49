using UnityEngine;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;
using BehaviorDesigner.Runtime.Tasks;

namespace GameLogic.ConcretEntity.Building.Wall
{
    /// <summary>
    /// 围墙：只受击不攻击。A team wall (not a house wall) becomes its team's f_wall, the
    /// fallback target before the fort; a house wall is one of the neutral walls, and its fall
    /// hands the spot to the other side through CSBattleMgr.SetNeutrality.
    /// </summary>
    internal class CSWall : CSBaseSufferer
    {
        /// <summary>
        /// 中立围墙的装饰物体，由CSBattleMgr创建
        /// </summary>
        public static GameObject[] neutralWalls;

        private IWall m_wall;
        private CSWallProperty m_property;
        private bool m_bIsHouse;
        private string m_sModelName;
        private SufferCallBackDelegate m_sufferCallBack;

        public CSWall(IWall wall)
            : base(wall)
        {
            m_wall = wall;
            m_suffererType = "建筑";
            m_sSoliderType = "地面";
        }

        /// <summary>
        /// The HP bar needs the entity id, and the property reads the player flag, so both are
        /// set before the property is filled.
        /// </summary>
        public void Init(CSTeam team, bool bIsHouse = false, int uState = 0)
        {
            m_team = team;
            m_bIsPlayer = team.f_bIsPlayer;
            m_bIsHouse = bIsHouse;
            m_bIsDie = false;
            m_sModelName = m_wall.GetModelName();
            m_lstBattlerObserver.Clear();

            m_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(this);
            CSDll2Unity.CreateHpBar(m_uEntityId, m_wall.f_goTitle.transform.position, m_bIsPlayer, false, "", false, false, "", 1f, "围墙");

            m_property = new CSWallProperty(this);
            SetProperty(m_property);
            m_property.InitProperty(team);

            if (!m_bIsHouse)
            {
                m_team.f_wall = this;
            }
        }

        public override void Hurt(CSBaseAttacker attacker, Vector3 vecDir, Vector3 vecPos, float fBattleDis = 0f, bool bUseValue = false, float fDamage = 0f, bool bDirectDie = false, string sSkillName = " ", string sDebuff = " ", float fDebuffTime = 1f)
        {
            base.Hurt(attacker, vecDir, vecPos, fBattleDis, bUseValue, fDamage, bDirectDie, sSkillName, sDebuff, fDebuffTime);
            if (m_sufferCallBack != null)
            {
                m_sufferCallBack();
            }
        }

        /// <summary>
        /// A house wall killed for real hands its spot to the other side; the partner wall that
        /// SetNeutrality kills is passed bNotify false, so it does not hand it back.
        /// </summary>
        public override void Death(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true, bool bNotify = true, bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            if (m_bIsDie)
            {
                return;
            }
            base.Death(vecDir, vecPos, bPlayAction, bNotify, bBattleShow, attacker);
            // Only the four middle walls take part in the swap.
            int uIndex = CSBattleMgr.f_instance.f_lstNeutrality.IndexOf(this);
            if (m_bIsHouse && bNotify && uIndex >= 0 && uIndex < 4)
            {
                CSBattleMgr.f_instance.SetNeutrality(this);
            }
        }

        protected override void OnDie(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true, bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            m_team.RemoveMember(this);
            if (m_team.f_wall == this)
            {
                m_team.f_wall = null;
            }
            CSDll2Unity.DestroyHpBar(m_uEntityId);
            m_wall.DestroyWall();
        }

        public override float GetBattleDistance(Vector3 vec3Pos, float fRadius = 0f)
        {
            return m_wall.GetBattleDistance(vec3Pos) - f_fRadius - fRadius;
        }

        public void RefreshHP(float fCurHP, float fMaxHP, bool bFirst)
        {
            CSDll2Unity.SetHpValue(m_uEntityId, fCurHP, fMaxHP, m_bIsPlayer, false, bFirst);
        }

        public void SufferShowHpBar()
        {
            CSDll2Unity.SufferShowHpBar(m_uEntityId);
        }

        public void SetSufferCallBack(SufferCallBackDelegate callBack)
        {
            m_sufferCallBack = callBack;
        }

        public void PlayAni(EActionState eActionState, bool bClampForever = false)
        {
            m_wall.PlayAni(eActionState, bClampForever);
        }

        public void RestCloseWall(bool bClose)
        {
            m_wall.RestCloseWall(bClose);
        }

        public string f_sModelName
        {
            get { return m_sModelName; }
            set { m_sModelName = value; }
        }

        public float f_fWallHp
        {
            get { return m_property.f_fCurHP; }
        }

        public float f_fWallMaxHp
        {
            get { return m_property.f_fMaxHP; }
        }
    }
}
