/*
 * Fires a bomb bullet from a fort at the x position where enemy floor members are most bunched. Do
 * stores the fort and registers OnTickBomb. On each tick, GetAttackPos sorts the enemy x positions
 * and picks a band 1 unit wide. While no enemy is on the floor the count is zero and the tick
 * stays registered. Once the bomb fires, the tick blackens the background, spawns a crosshair at
 * floor height, unregisters itself and, for a player fort, freezes the camera on the target.
 */
namespace GameLogic.Fight.MagicOp.MOP
{
    using GameEngine.Tick;
    using GameLogic.Common;
    using GameLogic.ConcretEntity.Building.Fort;
    using GameLogic.Fight.Sufferer;
    using GameLogic.Scene.BattleScene;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSBombMOP : CSFunctionMagicOp
    {
        private CSTick m_tickBomb;
        private CSBaseSufferer m_battler;
        private CSFort m_csFort;

        /// <summary>
        /// Returns {count, aim x, fort y, 3}; a count of 0 means no shot.
        /// </summary>
        private float[] GetAttackPos()
        {
            float[] values;
            if (this.m_battler.f_enemyTeam.f_lstFloorMembers.Count == 0)
            {
                // Four zeros: a count of 0 tells OnTickBomb to keep waiting.
                values = new float[4];
                return values;
            }
            values = new float[this.m_battler.f_enemyTeam.f_lstFloorMembers.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = this.m_battler.f_enemyTeam.f_lstFloorMembers[i].f_position.x;
            }
            float fSwap = 0f;
            // Ascending bubble sort so bands can be scanned from left to right.
            for (int j = 0; j < (values.Length - 1); j++)
            {
                for (int k = 0; k < ((values.Length - 1) - j); k++)
                {
                    if (values[k] > values[k + 1])
                    {
                        fSwap = values[k];
                        values[k] = values[k + 1];
                        values[k + 1] = fSwap;
                    }
                }
            }
            float fAimX = 0f;
            int uMaxCount = 0;
            // All enemies lie within 1 unit of each other, so aim at the midpoint of the outermost
            // two and count them all.
            if ((values[values.Length - 1] - values[0]) <= 1f)
            {
                fAimX = (values[values.Length - 1] + values[0]) / 2f;
                uMaxCount = values.Length;
            }
            else
            {
                // Counts members within 1 unit of each start x; the first start with the highest
                // count wins. Stops after a start whose span to the largest x is under 1.
                for (int m = 0; m < values.Length; m++)
                {
                    if ((m > 0) && ((values[values.Length - 1] - values[m - 1]) < 1f))
                    {
                        break;
                    }
                    // Example: x = 0, 0.5, 2, 2.4, 2.8. Start 0 counts 2, start 0.5 counts 1, and
                    // start 2 counts 3 and wins. The loop stops before start 2.4, giving {3, 2,
                    // fort y, 3}.
                    float fBandStart = values[m];
                    int uBandCount = 0;
                    while (((m + uBandCount) < values.Length) && ((values[m + uBandCount] - fBandStart) <= 1f))
                    {
                        uBandCount++;
                    }
                    if (uBandCount > uMaxCount)
                    {
                        uMaxCount = uBandCount;
                        fAimX = fBandStart;
                    }
                }
            }
            // In the spread case the aim x is the band's left edge, not its centre.
            float[] arrResult = new float[] { uMaxCount, fAimX, this.m_csFort.f_position.y, 3f };
            return arrResult;
        }

        public override void Do(CSBaseSufferer battler)
        {
            this.m_battler = battler;
            // Assumes the battler is a CSFort, which supplies the bullet, the launch and the
            // height.
            this.m_csFort = battler as CSFort;
            this.m_tickBomb = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(this.OnTickBomb), 500);
        }

        private void OnTickBomb()
        {
            float[] attackPos = this.GetAttackPos();
            // Fires only when at least one enemy was counted; otherwise it waits for the next
            // tick.
            if (attackPos[0] != 0f)
            {
                if (!CSBattleMgr.m_isBackgroundBlack)
                {
                    CSBattleMgr.m_isBackgroundBlack = true;
                }
                this.m_csFort.LoadBullet(1, "核弹", "Exst01", " ", false, 1f, 1f, -1f, " ");
                Vector3 targetPos = new Vector3(attackPos[1], attackPos[2], attackPos[3]);
                this.m_csFort.LaunchBulletByBulletName("核弹", targetPos);
                GameObject obj1 = CSPrefabMgr.CreateGameObject("ZhunXin");
                obj1.transform.position = CSBattleMgr.f_instance.GetFloorHeight(targetPos);
                CSBattleMgr.f_instance.UnRegisterTick(this.m_tickBomb);
                if (this.m_battler.f_bIsPlayer)
                {
                    SCR_BattleCameraMove.f_instance.SetCarameFeeeze(targetPos);
                }
                this.m_tickBomb = null;
            }
        }
    }
}
