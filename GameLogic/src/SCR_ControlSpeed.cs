/*
 * Runs a model toward a point 12 units to the right of where it starts, snapping back to the start
 * on arrival, while its looping run clip plays in step with the movement. Start zeroes both public
 * factors, so nothing moves until both are later set to non-zero values.
 */
using UnityEngine;

public class SCR_ControlSpeed : MonoBehaviour  
{
    private Vector3 m_vecPos;
    private Vector3 m_targetPos;
    public float m_fMoveSpeed;
    public float m_fMoveAniPercent;
    private Animation m_animation;
    private AnimationState m_animationState;
    string m_sActionName;
    void Start () {
        m_vecPos = this.gameObject.transform.position; 
        m_targetPos = m_vecPos + Vector3.right*12;
        

        m_animation = this.gameObject.GetComponent<Animation>();
        string[] strs = this.gameObject.name.Split('_');
        // The object name must contain '_'. For example, "Hero_Archer" plays "Archer@run01".
        m_sActionName = strs[1] + "@run01";
        m_animation.Play(m_sActionName);
        m_animation.wrapMode = WrapMode.Loop;
        m_fMoveSpeed = 0;
        m_fMoveAniPercent = 0;
    }
   
    private void Update()
    {
         Vector3 moveOffset = m_targetPos - m_vecPos;

        if (m_fMoveSpeed != 0 && m_fMoveAniPercent != 0)
        {
           m_animationState = m_animation[m_sActionName];
            // For example, a clip length of 1, a percent of 1 and a speed of 100 give a playback
            // speed of 1.
            m_animationState.speed = m_animationState.length * m_fMoveAniPercent * m_fMoveSpeed * 0.01f;

            // Each frame moves deltaTime × speed × 0.01 along the fixed start-to-target direction.
            // Once the remaining distance is within one step, the model returns to the start,
            // which loops the run.
            if ((gameObject.transform.position - m_targetPos).magnitude > Time.deltaTime * m_fMoveSpeed* 0.01f)
                gameObject.transform.position = gameObject.transform.position + moveOffset.normalized * Time.deltaTime * m_fMoveSpeed * 0.01f;
            else
                gameObject.transform.position = m_vecPos;

        }
        
    }
}
