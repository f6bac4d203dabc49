using UnityEngine;

namespace GameLogic.Scene.BattleScene.Fort
{
    /// <summary>
    /// The battle camera's blur image effect. Unity renders it with _matBlur while the component
    /// is enabled; it is switched off below the high material level.
    /// </summary>
    public class SRC_CameraBlur : MonoBehaviour
    {
        public Material _matBlur;
    }
}
