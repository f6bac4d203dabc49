/*
 * Plays a named show-model audio clip through CSPlayAudioOP's static player.
 */
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.Fight.MagicOp{
    class CSPlayShowModelAudioOp{
        public void Do(string sAudioName){
            CSPlayAudioOP.PlayShowModelAudioClip(sAudioName);
            return;
        }
    }
}
