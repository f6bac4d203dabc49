/*
 * Starts the bar at zero, then every frame copies CSUpDataGame's progress and status message into
 * the slider and labels. Progress from 0 to 100 maps to slider values from 0 to 1.
 */
using UnityEngine;

using GameLogic.Common;

namespace GameLogic.Load
{
    public class SCR_UpDateLoading : MonoBehaviour 
    {
        public UISlider _SliderProcess;
        public UISprite _Foreground;
        public UILabel _TextProcessLabel;
        public UILabel _LoadingLabelLabel;

        void Start()
        {
            _SliderProcess.value = 0;
            _TextProcessLabel.text = "0";
        }

        void Update()
        {

            _TextProcessLabel.text = CSUpDataGame.f_uUpDataProgress.ToString() + "%";
            _SliderProcess.value = (CSUpDataGame.f_uUpDataProgress / 100f);
            _LoadingLabelLabel.text = CSUpDataGame.f_sUpDataShowMsg;
        }
    }
}
