/*
 * Loads bullets onto one attacker and launches them. LoadBullet builds a scaled bullet object and
 * adds it to the attacker's bullet list. The Launch methods take loaded bullets from that list,
 * initialise their flight, copy the attacker's impacts onto them and remove them. Every method
 * does nothing when the attacker is missing or dead, or when the battle is over.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Fight.Sufferer;
using UnityEngine;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Building.Fort;

namespace GameLogic.Fight.MagicOp
{
    class CSCreateBulletOP
    {
        private Fight.Attacker.CSBaseAttacker m_attacker;
        public CSCreateBulletOP(Fight.Attacker.CSBaseAttacker attacker)
        {
            m_attacker = attacker;
        }

        /// <summary>
        /// 在动作库里创建一个子弹
        /// </summary>
        public void LoadBullet(string sBulletName, string sPointName, int uBulletNum = -1, bool bShowMoveTrack = false, string sDebuff = " ", float fDebuffTime = 1, float fCriticalScale = 2f, float fAddDamage = -1f, string sSkillName = " ")
        {
            if (sBulletName == null || sBulletName == "")
            {
                return;
            }

            if (m_attacker == null || m_attacker.f_bIsDie || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }

            // Scale order: 2 by default, 5 for forts, the per-model bullet scale for characters,
            // and finally a forced 2 for the Hero20Bullet model whatever the attacker.
            float fScale = 2f;
            string sBulletModelName;
            CSCharacter chara = m_attacker as CSCharacter;

            if (m_attacker is CSFort)
            {
                fScale = 5f;
            }
            else if (chara != null)
            {
                fScale = CSResSoldierScaleCfg.GetData(m_attacker.f_sModelName).f_fBulletScale;
            }

            sBulletModelName = CSBulletCfg.GetData(sBulletName).f_sMoudel;

            if (sBulletModelName == "Hero20Bullet")
            {
                fScale = 2f;
            }

            IBullet bullet;
            GameObject goBullet = null;
            // The prefab manager returns the bullet interface and also outputs its GameObject; if
            // creation fails, nothing is added to the attacker.
            bullet = CSPrefabMgr.CreateBullet(sBulletModelName, out goBullet, fScale);

            if (bullet == null)
            {
                return;
            }

            CSBullet newBullet = new CSBullet(bullet, m_attacker, sBulletName, sPointName, uBulletNum, bShowMoveTrack, sDebuff, fDebuffTime, fCriticalScale, fAddDamage, sSkillName);
            m_attacker.AddBullet(newBullet);
        }
        /// <summary>
        /// 发射指定数量的子弹
        /// </summary>
        /// <param name="LaunchBulletNum">发射子弹数量</param>
        /// <param name="tarPos">目标位置</param>
        public void LaunchBullet(int LaunchBulletNum, Vector3 tarPos, bool bSetTarPos, Fight.Sufferer.CSBaseSufferer target = null, bool bIsParabolaBattle = false, float moveSpeedRatio=1f)
        {
            if (m_attacker == null || m_attacker.f_bIsDie || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }


            List<CSBullet> bullets = m_attacker.f_arrBullet;
            // A snapshot is iterated because RemoveBullet changes the attacker's list inside the
            // loop.
            CSBullet[] tmpBullets = bullets.ToArray();

            // -1 means launch every loaded bullet. Otherwise bullets are taken from the front of
            // the list, and loading fewer than requested just launches what exists: 3 loaded with
            // a request of 5 launches 3.
            LaunchBulletNum = LaunchBulletNum == -1 ? bullets.Count : LaunchBulletNum;

            for (int i = 0; i < LaunchBulletNum; ++i)
            {
                if (i >= tmpBullets.Length)
                {
                    return;
                }

                // Without a target flag the bullet flies to the given position; with it, the
                // bullet is initialised toward the sufferer target, optionally on a parabola.
                if (!bSetTarPos)
                {
                    tmpBullets[i].Init(tarPos, moveSpeedRatio);
                }
                else
                {
                    tmpBullets[i].Init(bSetTarPos, target, bIsParabolaBattle, moveSpeedRatio);
                }
                // Impacts are attached after Init and before removal, so each launched bullet
                // carries the attacker's impacts at launch time.
                tmpBullets[i].SetImplacts(m_attacker.f_sImpacts);

                m_attacker.RemoveBullet(tmpBullets[i]);
            }
        }

        /// <summary>
        /// 发射指定名字的子弹
        /// </summary>
        /// <param name="sBulletName">子弹名</param>
        public void LaunchBulletByBulletName(string sBulletName)
        {
            if (m_attacker == null || m_attacker.f_bIsDie || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }

            // Takes the bullet with this name from the loaded ones; if no bullet by that name is
            // loaded, nothing happens.
            CSBullet bullet = m_attacker.GetBulletByName(sBulletName);

            if (bullet != null)
            {
                // Launched in target mode with no explicit target passed and no parabola.
                bullet.Init(true, null , false);
                bullet.SetImplacts(m_attacker.f_sImpacts);
                m_attacker.RemoveBullet(bullet);
            }
        }

        /// <summary>
        /// 发射指定名字的子弹到指定地点
        /// </summary>
        /// <param name="sBulletName"></param>
        public void LaunchBulletByBulletName(string sBulletName,Vector3 vecPos)
        {
            if (m_attacker == null || m_attacker.f_bIsDie || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }

            CSBullet bullet = m_attacker.GetBulletByName(sBulletName);

            if (bullet != null)
            {
                // Launched toward a fixed world point instead of a target.
                bullet.Init(vecPos);
                bullet.SetImplacts(m_attacker.f_sImpacts);
                m_attacker.RemoveBullet(bullet);
            }
        }
    }
}
