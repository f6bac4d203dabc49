/*
 * Runs the woodcutting battle mode, in which a vertical stack of pieces is broken from the bottom
 * up. CreateWood builds the stack and resets the static round state. CreateSoldier spawns one
 * battle character at the bottom piece and fills a matching list of per-piece damage thresholds
 * from config. Damage reported through SetWoodBlood(float, bool) adds up until the bottom
 * threshold is passed. SetWoodPos then removes the bottom piece with an animation, and OnUpdate,
 * registered with the update manager, lowers the rest of the stack by one unit before damage is
 * accepted again.
 */
using GameEngine.TimeMgr;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using GameLogic.Framework;
using GameLogic.Item.Hero;
using GameLogic.Load;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Scene
{
    class CSWoodcutting : IUpdateObserver
    {
        
        string[] arrMaterials = {"MAT_Wood01", "MAT_Wood02", "MAT_Wood03", "MAT_Wood04", "MAT_Wood05", "MAT_Wood06",
        "MAT_Wood07", "MAT_Wood08", "MAT_Wood09", "MAT_Wood10" };

        string[] arrAniName = {"Wood@Die01", "Wood@Die02", "Wood@Die03"};
        string[] arrZuanshiAniName = {"Zuanshi@die01", "Zuanshi@die02","Zuanshi@die03"};
        List<GameObject> m_lstWood = new List<GameObject>();
        /// <summary>
        /// Damage thresholds, parallel to m_lstWood: index 0 belongs to the current bottom piece,
        /// and both lists drop their front entry when a piece breaks.
        /// </summary>
        List<float> m_lstWoodBlood = new List<float>();
        Vector3 m_vecPos = Vector3.zero;

        CSTimeCheckPoint m_timeCheckPoint;

        CSCharacter m_character;

        public static int ms_uAwardState = 0;
        public static int ms_uWoodLevel = 0;
        public static int ms_uWoodKilledNum=0;
        public static int ms_uAddNum = 0;
        public static int ms_uInt = 0;
        public static int ms_uFightCount = 0;
        public static int ms_uHeroStarLevel = 1;
        public static int ms_uWoodEntityID = 0;
        public static bool ms_bPlayAni = false;
        /// <summary>
        /// Blocks damage while the stack is falling. It is cleared when a piece breaks and set
        /// again by OnUpdate once the stack has settled.
        /// </summary>
        public static bool ms_bCanAddDamage = true;
        public static bool ms_bFromMainline = true;
        public static bool ms_bCanHurtWood = false;
        /// <summary>
        /// Damage dealt so far to the current bottom piece, reset to zero each time a piece breaks.
        /// </summary>
        public static float ms_fCurBlood = 0;
        public static string ms_sName = "";
        public static string ms_sHeroName = "";
        public static string ms_HeroRewardName = "";
        public static GameObject ms_goHpBar = null;

        /// <summary>
        /// Number of pieces broken this round, shown through SCR_BattleDuration and reset by
        /// ClearWood.
        /// </summary>
        int m_uWoodNum = 0;
        int m_uAddMpWoodDie = 0; 
        float m_fDownScale;
        /// <summary>
        /// The loop requests 100 pieces, each at height i above the floor point. The index-99 piece
        /// is ice, lifted by its configured size, and the rest are wood blocks. num advances after
        /// loading i = 10, 20 … 90, so pieces 0–10 use MAT_Wood01, 11–20 use MAT_Wood02, and 91–99
        /// use MAT_Wood10; num never passes index 9.
        /// </summary>
        public void CreateWood(Vector3 vecPos)
        {
            vecPos = CSBattleMgr.f_instance.GetFloorHeight(vecPos);
            m_fDownScale = CSBattleValueCfg.GetData("木头下落系数").f_fNum;
            m_uAddMpWoodDie = CSBattleValueCfg.GetData("木头死亡增加魔法").f_uNum;

            m_timeCheckPoint = new CSTimeCheckPoint();
            ClearWood();
            ms_fCurBlood = 0;
            ms_uAwardState = 0;
            ms_uInt = 0;
            int num = 0;
            int uRotate=0;
            ms_bCanAddDamage = true;
            ms_sName = "";
            ms_sHeroName = "";
            ms_bCanHurtWood = false;
            // When callbacks run in loop order, the yaw rotates in groups: piece 0 gets 0°, pieces
            // 1–4 get 90°, 5–8 get 180°, 9–12 get 270°, and after 12 uRotate wraps to 0.
            for (int i = 0; i < 100; i++) 
            {
                GameObject wood=null;
                SCR_ResourcesLoad.ResourcesLoadCallback callback=delegate(UnityEngine.Object Obj)
                {
                    if (i == 99)
                    {
                        float fSize = CSBattleValueCfg.GetData("冰块大小").f_fNum;
                        wood = CSPrefabMgr.CreateGameObject("Ice");
                        wood.transform.localScale = wood.transform.localScale * fSize;
                        wood.transform.position = vecPos + Vector3.up * (i + fSize);
                    }
                    else
                    {
                        Material material = Obj as Material;
                        wood = CSPrefabMgr.CreateGameObject("Wood");
                        SkinnedMeshRenderer meshRenderer = wood.GetComponentInChildren<SkinnedMeshRenderer>();
                        meshRenderer.sharedMaterial = material;
                        wood.transform.position = vecPos + Vector3.up * i;
                        wood.transform.localEulerAngles = Vector3.zero + Vector3.up * 90 * uRotate;
                    }
                    if (i % 4 == 0)
                    {
                        uRotate++;
                    }
                    if (uRotate == 4)
                    {
                        uRotate = 0;
                    }
                    m_lstWood.Add(wood);
                };
                SCR_ResourcesLoad.ResourcesLoad(callback, "Materials/Character/" + 
                    arrMaterials[num],typeof(Material));

                if (i != 0 && i % 10 == 0)
                {
                    num++;
                }
            }
        }

        /// <summary>
        /// Destroys every piece from a previous round and resets the broken count.
        /// </summary>
        void ClearWood()
        {
            for (int i = 0; i < m_lstWood.Count; i++)
            {
                UnityEngine.Object.Destroy(m_lstWood[i]);
            }
            m_lstWood.Clear();
            m_uWoodNum = 0;
        }

        /// <summary>
        /// Needs CreateWood to have run first, because it spawns the character at m_lstWood[0], the
        /// bottom piece.
        /// </summary>
        public void CreateSoldier()
        {
            m_character = CSBattleMgr.f_instance.RecruitSoldiers("木头", 1, m_lstWood[0].transform.position, false, false, true, false, false, 0, 1f, false, false, false)[0];
            SetWoodBlood();
        }

        /// <summary>
        /// Each group of ten pieces shares the threshold for level ms_uWoodLevel and key (group +
        /// 1) × 10. Pieces 0–9 use key 10, 10–19 use key 20, and 90–99 use key 100. The ice piece
        /// at index 99 is then overwritten with key 101.
        /// </summary>
        void SetWoodBlood()
        {
            int num = 10;
            float fBlood = 1.0f;
            for (int i = 0; i < 100; i++)
            {
                
                if (i % 10 == 0)
                {
                    num = (i / 10 + 1) * 10;
                    
                    fBlood = CSWoodPropertyCfg.GetData(ms_uWoodLevel, num).f_fHp;
                }
                m_lstWoodBlood.Add(fBlood);
            }
            m_lstWoodBlood[99] = CSWoodPropertyCfg.GetData(ms_uWoodLevel, num+1).f_fHp;
        }

        /// <summary>
        /// Example: with a bottom threshold of 50, hits of 30 and 25 bring the total to 55, which
        /// is more than 50, so the piece breaks. MP is recovered and the total resets to 0, so the
        /// excess 5 is dropped. bDeath breaks the piece regardless of damage. Removing the last
        /// threshold ends the battle through TimeGameOver(true).
        /// </summary>
        public void SetWoodBlood(float fDmg,bool bDeath)
        {
            if(!ms_bCanAddDamage)
            {
                return;
            }
            if (m_lstWoodBlood.Count == 0)
            {
                return;
            }
            ms_fCurBlood += fDmg;
            if (ms_fCurBlood > m_lstWoodBlood[0]|| bDeath)
            {
                CSBattleMgr.f_instance.RecoverMP(m_uAddMpWoodDie);
                m_lstWoodBlood.RemoveAt(0);
                ms_fCurBlood = 0;
                ms_bCanAddDamage = false;
                SetWoodNum();
                if (m_lstWoodBlood.Count > 0)
                {
                    SetWoodPos();
                }
                else
                {
                    SCR_BattleDuration.f_instance.TimeGameOver(true);
                }
            }
        }

        public void SetWoodNum()
        {
            ++m_uWoodNum;
            if (SCR_BattleDuration.f_instance != null)
            {
                SCR_BattleDuration.f_instance.SetWoodNum(m_uWoodNum);
            }
        }

        /// <summary>
        /// Removes m_lstWood[0], the bottom piece, giving it a random yaw of 0–360° first, because
        /// Random.Range with ints excludes the upper bound.
        /// </summary>
        void SetWoodPos()
        {
            GameObject goWood = m_lstWood[0];
            Random.Range(0, 360);
            Random.Range(0, 360);
            Random.Range(0, 360);
            goWood.transform.localEulerAngles = Vector3.up * Random.Range(0, 361);
            // Only the ice piece remains, so the hero named by ms_sHeroName is spawned at its
            // position.
            if (m_lstWood.Count == 1) 
            {
                CSCharacter heroCharacter = CSBattleMgr.f_instance.RecruitSoldiers(ms_sHeroName,1,
                    m_lstWood[0].transform.position,false,false,true,false,false,0,1f,false,false,false)[0];
            }
            // The last wood piece is breaking, so the character's max HP becomes the next
            // threshold, the ice piece's, and the HP bar is shown.
            if (m_lstWood.Count == 2)
            {
                m_character.ChangeMaxHp(m_lstWoodBlood[0]);
                ms_goHpBar.SetActive(true);
                ms_bCanHurtWood = true;
            }
            m_lstWood.RemoveAt(0);
            // Detached before the delayed Destroy so the piece can play out its death animation.
            goWood.transform.parent=null;
            
            // The ice piece plays its own clip on its root, lasts 2 s and spawns an effect. Wood
            // plays one of three random death clips on its first child and lasts 0.5 s.
            if (m_lstWood.Count == 0)
            {
                Animation animation = goWood.transform.GetComponent<Animation>();

                animation.Play("Ice@die01");
                UnityEngine.Object.Destroy(goWood,2.0f);
                GameObject  effect = CSPrefabMgr.CreateGameObject("IceDie");
                effect.transform.position = goWood.transform.position;
            }
            else
            {
                Animation animation = goWood.transform.GetChild(0).GetComponent<Animation>();

                animation.enabled = true;
                int num = Random.Range(0, 3);
                animation.Play(arrAniName[num]);
                UnityEngine.Object.Destroy(goWood, 0.5f);
            }
            CSEffectControler.CreateParticleEffect("Zuanshi1", goWood.transform.position, 3.0f);
            if(m_lstWood.Count==0)
            {
                return;
            }
            // Records where the new bottom piece starts, so OnUpdate can measure a one-unit drop
            // from here.
            m_vecPos = m_lstWood[0].transform.position;
            m_timeCheckPoint.SetCheckPoint();
            CSUpdateMgr.RegisterUpdate(this);
        }

        /// <summary>
        /// Each frame moves every piece down by elapsed time × fall coefficient. Example: a
        /// coefficient of 2 at 0.1 s per frame gives 0.2 units per frame, so the drop finishes in
        /// five frames.
        /// </summary>
        public void OnUpdate()
        {
            for (int i = 0; i < m_lstWood.Count; i++)
            {
                m_lstWood[i].transform.Translate(Vector3.down * m_timeCheckPoint.GetElapse() * m_fDownScale);
            }
            // Once the drop reaches one unit, each piece snaps to m_vecPos + (i − 1) units. The
            // bottom then sits exactly one unit below its start and the rest stack directly above
            // it, which removes any overshoot.
            if (m_vecPos.y - m_lstWood[0].transform.position.y >= 1)
            {
                for (int i = 0; i < m_lstWood.Count; i++)
                {
                    m_lstWood[i].transform.position = m_vecPos+Vector3.up*(i-1);

                }
                CSUpdateMgr.UnRegisterUpdate(this);
                ms_bCanAddDamage = true;
            }
            // Resets the checkpoint so the next frame's GetElapse covers only that frame.
            m_timeCheckPoint.SetCheckPoint();
        }

        /// <summary>
        /// Looks up the reward for the next wood level, ms_uWoodLevel + 1. If there is no config
        /// entry, nothing happens.
        /// </summary>
        public static void AddHero()
        {
            int uWoodLevel=ms_uWoodLevel + 1;
            CSWoodAwardCfg woodAward = CSWoodAwardCfg.GetData(uWoodLevel);
            if (woodAward == null)
            {
                return;
            }
            I_Unity2Dll.ActionEvent(woodAward.f_sAward);
        }
         
        /// <summary>
        /// Ends the battle duration first, then removes the bottom piece through the normal
        /// SetWoodPos path.
        /// </summary>
        public void WoodcuttingShowHero()
        {
             SCR_BattleDuration.f_instance.WoodcuttingEnd();
             SetWoodPos();
        }


    }
}
