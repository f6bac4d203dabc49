/*
 * Each frame, once the ball has dropped below y = -40, looks for the hole whose span (shifted by
 * the 300 units the board is moved right when opened) contains the ball's x. On a match the ball
 * is destroyed and one award request is sent.
 */
using GameLogic.Scene.BattleScene.Activities;
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic.UI.Activities
{
    class SCR_Ball : MonoBehaviour
    {
        void Update()
        {
            if (transform.position.y < -40)
            {
              
                List<SCR_Hole> lstHole = SCR_BallGame.ms_Instance.f_lstHole;

                for (int i = 0; i < lstHole.Count; i++)
                {
                    if (transform.position.x >= lstHole[i].f_fHoleLeft + 300 && transform.position.x <= lstHole[i].f_fHoleRight + 300)
                    {
                        Destroy(gameObject);
                        int nIndex = 0;

                        // Hole i maps to the i-th non-empty award entry, sent as a 1-based index
                        // into the full list: if the second of three entries is empty, hole 1
                        // skips it and sends 3.
                        for (int j = 0; j < CSBallGameMgr._lstAwardItem.Count; j++)
                        {
                            if (CSBallGameMgr._lstAwardItem[j] == "")
                                continue;

                            if (nIndex == i)
                            {
                                Rpc.CSGac2GasShellCall.BallGameAward(j + 1);
                                return;
                            }

                            nIndex++;
                        }

                        return;
                    }
                }
            }
        }
    }
}
