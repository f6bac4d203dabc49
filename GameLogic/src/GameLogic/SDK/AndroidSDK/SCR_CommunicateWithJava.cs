using UnityEngine;
using GameLogic.Framework;
using GameLogic.Scene.LoginScene;
using GameLogic.Config;

namespace GameLogic.SDK.AndroidSDK
{
#if UNITY_ANDROID 
    //不添加宏，不同平台下会报错，还不知道为啥
    public class SCR_CommunicateWithJava : MonoBehaviour
    {
        public AndroidJavaClass m_AJClass;
        public AndroidJavaObject m_AJObj;



        public static SCR_CommunicateWithJava ms_Inst;

        void Awake()
        {
            DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_APP_ID", "XiaoMi");

            if (CSGacConfig.f_Inst.f_uPlatformID != 0)
            {
                ms_Inst = this;
                if(Application.platform == RuntimePlatform.Android)
                {
                    m_AJClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    m_AJObj = m_AJClass.GetStatic<AndroidJavaObject>("currentActivity");
                }             
            }
        }

        public void LoginMI()
        {
            SCR_LoginGameBtn.f_Inst.SetConnectingPanelLabelMsg(true, "正在登陆平台账号");
            m_AJObj.Call("UnityLogin");
        }
        void OnUnityLoginSuc(string sStr) 
        {
            SCR_LoginGameBtn.f_Inst.SetConnectingPanelLabelMsg(false, "");
            string sSessionId = sStr.Split('|')[0];
            string sUid = sStr.Split('|')[1];
            SCR_Init.ms_Inst.ShowSDKLoginBg();
            CSLoginMgr.f_instance.SDKSaveMsg(sSessionId, sUid);
        }
        void OnUnityLoginFail(string sCode)
        {
            if(sCode == "-102")
            {
                CSLoginMgr.f_instance.OnAuthFailed("登陆失败!");
            }
            else if (sCode == "-12")
            {
                CSLoginMgr.f_instance.OnAuthFailed("取消登陆!");
            }
            else if (sCode == "-18006")
            {
                CSLoginMgr.f_instance.OnAuthFailed("正在登陆!");
            }
            else
            {
                CSLoginMgr.f_instance.OnAuthFailed("游戏登陆失败!");
            }
        }


        public void Payment(string cpOrderId, string productCode, string cpUserInfo)
        {
            m_AJObj.Call("Payment", cpOrderId, cpUserInfo, productCode);
        }
        void OnPaymentSucceed(string str)
        {
            Debug.Log("支付成功");
        }
        void OnPaymentFailed(string errCode)
        {
            Debug.Log("支付失败，错误码：" + errCode);
        }
    }
#endif
}
