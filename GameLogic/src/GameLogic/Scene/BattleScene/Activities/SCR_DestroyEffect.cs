/*
 * Destroys the GameObject it is attached to once timer seconds have passed after Start, through a
 * delayed Invoke.
 */
using GameLogic.InitData;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class SCR_DestroyEffect : MonoBehaviour
    {
        public float timer;
        void Start()
        {
            Invoke("DestoryCurrentGameobject", timer);
        }

        void DestoryCurrentGameobject()
        {
            Destroy(gameObject);
        }
    }
}
