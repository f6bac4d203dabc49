/*
 * Makes a UI item rock in place. Awake starts a rotation tween swinging between +3 and -3 degrees
 * about z, in a random direction, and begins a bob cycle. Each cycle moves the item for
 * m_fMoveTime seconds one way and the same time back, then draws a new direction.
 */
using UnityEngine;

public class SCR_ItemRock : MonoBehaviour {
    private TweenRotation m_tweenRotation;
    private UISprite    m_sprite;
    private Transform   m_transItem;

    private Vector3     m_vecDeltaPos;

    /// <summary>
    /// Sprite width in pixels, captured once in Awake; it scales the bob distance.
    /// </summary>
    private int         m_uCardWidth;

    private bool        m_bMove;
    private bool        m_bForwardDir;
    private float       m_fMoveTime;
    private float       m_fTimeCount;
    
    void Awake()
    {
        m_bMove = false;
        m_bForwardDir = true;
        m_fMoveTime = 1.5f;
        m_transItem = gameObject.transform;
        m_sprite = gameObject.GetComponent<UISprite>();
        m_uCardWidth = m_sprite.width;
        m_tweenRotation = gameObject.GetComponent<TweenRotation>();
        RandomRotate();
        RandomMove();
    }
    void Update()
    {
        if (m_bMove)
        {
            if(m_bForwardDir)
            {
                m_fTimeCount += Time.deltaTime;
                // Velocity times frame time, so the distance covered depends on elapsed time
                // rather than on frame count.
                m_transItem.localPosition += (m_vecDeltaPos * Time.deltaTime);
                if(m_fTimeCount > m_fMoveTime)
                {
                    m_bForwardDir = false;
                    m_fTimeCount = 0f;
                }
            }
            else
            {
                m_fTimeCount += Time.deltaTime;
                // Moving back at the same velocity for the same duration brings the item roughly
                // back to its start before a new direction is drawn.
                m_transItem.localPosition -= (m_vecDeltaPos * Time.deltaTime);
                if (m_fTimeCount > m_fMoveTime)
                {
                    m_bForwardDir = true;
                    m_bMove = false;
                    RandomMove();
                }
            }            
        }
    }
    public void RandomRotate()
    {
        // Random.value above 0.5 swings right, otherwise left, at about even odds.
        uint uRandom = (Random.value > 0.5f)?(uint)1:(uint)0;
        switch (uRandom)
        {
            case 0:
                LeftRotate();
                break;
            case 1:
                RightRotate();
                break;
            default: break;
        }
    }
    void RandomMove()
    {
        // 3 means no change: below 0.2 (20%) moves up, 0.4 to 0.7 (30%) moves down, and the
        // remaining 50% keeps the previous velocity, which is zero until the first up or down
        // pick.
        uint uRandom = 3;
        float fRandom = Random.value;
        if(fRandom < 0.2f)
        {
            uRandom = 0;
        }
        if (fRandom > 0.4f && fRandom < 0.7f)
        {
            uRandom = 1;
        }

        switch (uRandom)
        {
            case 0:
                // A 90-pixel card gives 90 / 30 / 1.5 = 2 units per second, so 3 units over the
                // 1.5 s phase.
                m_vecDeltaPos = new Vector3(0, 1, 0) * (float)m_uCardWidth / 30f / m_fMoveTime;
                break;
            case 1:
                m_vecDeltaPos = new Vector3(0, -1, 0) * (float)m_uCardWidth / 30f / m_fMoveTime;
                break;
            default:
                break;
        }
        // Movement restarts even when the velocity is unchanged.
        m_bMove = true;
        m_fTimeCount = 0f;
    }

    void LeftRotate()
    {
        m_tweenRotation.from = new Vector3(0, 0, 3);
        m_tweenRotation.to = new Vector3(0, 0, -3);
        m_tweenRotation.enabled = true;
    }

    void RightRotate()
    {
        m_tweenRotation.from = new Vector3(0, 0, -3);
        m_tweenRotation.to = new Vector3(0, 0, 3);
        m_tweenRotation.enabled = true;
    }
}
