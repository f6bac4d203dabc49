/*
 * Sends Unity log messages to a crash log writer, but only when the device reaches the network
 * over a local area network. On enable it loads the "etc/UploadLogHost" text asset as the upload
 * host, then "etc/Version" as the version, and then registers HandleLog as the Unity log callback.
 * If the host asset is missing, it registers the callback at once and skips the version load. Each
 * log entry goes first to the optional delegate set through SetShowLogErrerFun, then to
 * CSCatchCrash.WriteLogMsg.
 */
using UnityEngine;
using System;
using GameLogic.Load;

//Log上传调用脚本
namespace GameEngine.UploadingLog{
	public class SCR_UploadingLog : MonoBehaviour {
		 
		public  static readonly bool _bisOpenLogUploading = true; 
		

		static SCR_UploadingLog.LogMsgDelegate m_SaveLogMsgInfo;
		static bool bIsShowLogErrer = true;
		public delegate void LogMsgDelegate(string logString,string stackTrace,LogType type);


		void OnEnable()
		{
			// With any other reachability (mobile data or none), no callback is registered, so no
			// log is written for this enable.
			if(Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				return;
			}
			
			SCR_ResourcesLoad.ResourcesLoadCallback VersionCallback = (obj) =>
			{
				if (obj == null)
				{
					CSCatchCrash.GetfileInFolder();
					Application.RegisterLogCallback(HandleLog);	
				}
				else
				{
					TextAsset versionAsset = (TextAsset)obj;
                    CSCatchCrash.f_sVersionNumber = versionAsset.text;
                    CSCatchCrash.GetfileInFolder();
					Application.RegisterLogCallback(HandleLog);	
				}
				
			};
			
			
			// The loads are chained: the version is requested only after a host was found, and the
			// callback is registered inside VersionCallback.
			SCR_ResourcesLoad.ResourcesLoadCallback  HostCallback =(obj)=>
			{
				if (obj == null)
				{
					CSCatchCrash.GetfileInFolder();
					Application.RegisterLogCallback(HandleLog);
				} 
				else
				{	
					TextAsset hostAsset = (TextAsset)obj;			
					CSCatchCrash.f_sUploadingHost =hostAsset.text;

					Debug.Log("UploadLogHost"+CSCatchCrash.f_sUploadingHost);
					
					CSCatchCrash.GetfileInFolder();
				SCR_ResourcesLoad.ResourcesLoad(VersionCallback, "etc/Version", typeof (TextAsset));
				
				}	
				
			};
			SCR_ResourcesLoad.ResourcesLoad(HostCallback, "etc/UploadLogHost", typeof (TextAsset));

		}
		void OnDisable()
		{
			// Clearing the callback stops HandleLog from running after the component is disabled.
			Application.RegisterLogCallback(null);
		}

		public static void SetShowLogErrerFun(LogMsgDelegate saveLogMsgInfo) {
			bIsShowLogErrer = true;
			m_SaveLogMsgInfo = saveLogMsgInfo;
		}

		void HandleLog(string logString, string stackTrace, LogType type)
		{
			// The delegate is optional; with none set, entries still reach the crash log.
			if (bIsShowLogErrer && null != m_SaveLogMsgInfo ) {
				m_SaveLogMsgInfo(logString, stackTrace, type);
			}
			//上传Log文件
			if(_bisOpenLogUploading)
			CSCatchCrash.WriteLogMsg(logString,stackTrace,type);
			
		}

	}
}
