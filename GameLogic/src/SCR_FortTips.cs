/*
 * Pins its object each frame to a spot computed once in Start from the player or enemy fort top.
 * The spot is 3 units toward +x for the player or −x for the enemy, 1.5 lower in z and 3.5 lower
 * in y.
 */
using UnityEngine;

public class SCR_FortTips : MonoBehaviour
{
    public bool _bIsPlayer;
    private float m_fCameraDist;
    private Vector3 m_vec3TargetPos;
    	// Use this for initialization
	void Start ()
    {
        m_fCameraDist = GameLogic.Framework.I_Unity2Dll.f_fCameraDist;
        m_vec3TargetPos = _bIsPlayer ? GameLogic.Framework.I_Unity2Dll.f_vec3PlayerFortTopPos : GameLogic.Framework.I_Unity2Dll.f_vec3EnemyFortTopPos;
        m_vec3TargetPos.x = _bIsPlayer ? m_vec3TargetPos.x + 3.0f : m_vec3TargetPos.x - 3.0f;
        m_vec3TargetPos.z -= 1.5f;
        m_vec3TargetPos.y -= 3.5f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = m_vec3TargetPos;
    }

    void OnDestroy()
    {
        Destroy(gameObject);
    }
}
