/*
 * Pans the main camera for a guide step and then pans it back. The constructor records the start
 * position, a point between the player fort and the enemy base along the camera's forward line,
 * and a home point. LookCollect and CameraHoming each set a velocity, record the start time and
 * register for updates. OnUpdate moves the camera linearly by real time, which is unaffected by
 * time scale, and unregisters once the x coordinate passes the target. Homing also shows the task
 * goal.
 */
using GameLogic.ConcretEntity;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.Guide{
    class CSCollectEffect : IUpdateObserver{
        private UnityEngine.Vector3 vec3BeginPos;
        private UnityEngine.Vector3 vec3EndPos;
        private UnityEngine.Vector3 vec3HomePos;
        private UnityEngine.Vector3 m_vec3CameraMove;
        private int m_uMoveTime = 1000;//毫秒
        private float m_fStartTime;
        private bool m_bForward = true;

        public CSCollectEffect(){
            this.vec3BeginPos = UnityEngine.Camera.main.transform.position;
            UnityEngine.Vector3 vec3CameraDir = UnityEngine.Camera.main.transform.forward;
            UnityEngine.Vector3 myHomePos = CSBattleMgr.f_instance.f_vec3PlayerFortPos;
            UnityEngine.Vector3 enemyHomePos = CSBattleMgr.f_instance.RetHaciendaPos();
            UnityEngine.Vector3 middlePos = (myHomePos + enemyHomePos)/2f;
            // Chosen so the end point sits at half the start height. Example: start y 10, middle y
            // 0, forward y -0.5 gives (0 - 5) / -0.5 = 10, and the end y is 0 - (-0.5 * 10) = 5.
            // Forward y must be nonzero.
            float verticleSpeed = (middlePos.y - this.vec3BeginPos.y/2)/vec3CameraDir.y;
            this.vec3EndPos = middlePos - vec3CameraDir * verticleSpeed;
            // Keeps the start height and depth and moves only x, to -0.2.
            this.vec3HomePos = new UnityEngine.Vector3(-0.2f,this.vec3BeginPos.y,this.vec3BeginPos.z);
        }
        public void OnUpdate(){
            if(this.m_bForward){
                UnityEngine.Camera.main.transform.position = this.vec3BeginPos + this.m_vec3CameraMove* (UnityEngine.Time.realtimeSinceStartup-this.m_fStartTime);
                // The stop test looks only at x, so the forward pan must decrease x and the homing
                // pan must increase it.
                if(UnityEngine.Camera.main.transform.position.x< this.vec3EndPos.x){
                    CSUpdateMgr.UnRegisterUpdate(this);
                }
            }else{
              UnityEngine.Camera.main.transform.position = this.vec3EndPos + this.m_vec3CameraMove* (UnityEngine.Time.realtimeSinceStartup-this.m_fStartTime);  
                if(UnityEngine.Camera.main.transform.position.x> this.vec3HomePos.x){
                    CSUpdateMgr.UnRegisterUpdate(this);
                    GameLogic.Framework.CSDll2Unity.ShowTaskGoal();
                }  
            }
                      
            
        }
        /// <summary>
        /// 拉近到主堡和敌人中间的位置
        /// </summary>
        public void LookCollect(){
            // m_uMoveTime / 1000 is integer division, so the divisor is whole seconds; 1000 gives
            // 1, making the pan take about one second.
            this.m_vec3CameraMove = (this.vec3EndPos - this.vec3BeginPos)/(m_uMoveTime/1000);  
            CSUpdateMgr.RegisterUpdate(this); 
            this.m_bForward = true;
            this.m_fStartTime = UnityEngine.Time.realtimeSinceStartup; 
        }
        /// <summary>
        /// 摄像机归位
        /// </summary>
        public void CameraHoming(){
            this.m_vec3CameraMove = (this.vec3HomePos - this.vec3EndPos)/(m_uMoveTime/1000);  
            CSUpdateMgr.RegisterUpdate(this);
            this.m_bForward = false;
            this.m_fStartTime = UnityEngine.Time.realtimeSinceStartup;  
        }
       
    }
}
