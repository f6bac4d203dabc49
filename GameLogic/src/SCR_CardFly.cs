/*
 * Flies a card sprite in a straight line at 5 units per second and resizes it on the way. Init
 * must be called first: it sets the sprite, parent, start and end points, and the scale direction,
 * then arms the flight. With bAdd true, the card shrinks toward 1 and the given button stays
 * hidden until the card arrives. Otherwise it grows toward 1.433 and no button is kept. Arriving
 * within 0.1 units ends the flight and stops the effect through I_Unity2Dll.StopEffect.
 */
using GameLogic.Common;
using GameLogic.Framework;
using UnityEngine;

// 卡牌飞
public class SCR_CardFly : MonoBehaviour 
{
    private GameObject m_goChooseBtn;
    private Vector3 m_vecStartPos;
    private Vector3 m_vecEndPos;
    private float m_fStartScal;
    private float m_fEndScal;
    private bool m_bPlayAddArmsFlash;

    public void Init(Transform patent, Vector3 startPos, Vector3 endPos, string normalSprite, GameObject go,  bool bAdd = true)
    {
        UISprite node = GetComponentInChildren<UISprite>();
        node.spriteName = normalSprite;
        m_vecStartPos = startPos;
        m_vecEndPos = endPos;
        transform.parent = patent;
        transform.position = m_vecStartPos;
        // bAdd picks the direction: true starts large and shrinks, false starts at 1 and grows.
        transform.localScale = bAdd == true ? new Vector3(1.43f, 1.43f, 1.43f) : Vector3.one;
        if (bAdd == true)
        {
            m_goChooseBtn = go;
            go.SetActive(false);
            m_fStartScal = 1.433f;
            m_fEndScal = 1f;
        }
        else
        {
            m_fStartScal = 1f;
            m_fEndScal = 1.433f;
        }
        // Update does nothing until this flag is set.
        m_bPlayAddArmsFlash = true;

    }
    void Update()
    {
        if (m_bPlayAddArmsFlash == true)
        {
            // Scale change per frame is the full scale range times the distance moved this frame.
            // With bAdd at 60 fps that is -0.433 × (5/60 ≈ 0.083) ≈ -0.036.
            float scaleValue = m_fEndScal - m_fStartScal;
            Vector3 distanceToEnd = m_vecEndPos - gameObject.transform.position;
            // After arrival, the rest of this frame still moves and scales the card once more.
            if (distanceToEnd.magnitude < 0.1f)
            {
                if(m_goChooseBtn != null)
                {
                    m_goChooseBtn.SetActive(true);
                }
                m_bPlayAddArmsFlash = false;
                I_Unity2Dll.StopEffect(gameObject);
            }
            scaleValue *= (distanceToEnd.normalized * 5 * Time.deltaTime).magnitude;
            gameObject.transform.position += distanceToEnd.normalized * 5 * Time.deltaTime;
            // Scale outside 1 to 1.433 is clamped, and this frame's scale step is skipped.
            if (gameObject.transform.localScale.x > 1.433f)
            {
                gameObject.transform.localScale = Vector3.one * 1.433f;
                return;
            }
            else if(gameObject.transform.localScale.x < 1f)
            {
                gameObject.transform.localScale = Vector3.one * 1f;
                return;
            }
            gameObject.transform.localScale += Vector3.one * scaleValue;
        }
    }

    /// <summary>
    /// Drops the button reference and halts both the flight and the effect.
    /// </summary>
    void OnDisEnable()
    {
        m_goChooseBtn = null;
        m_bPlayAddArmsFlash = false;
        I_Unity2Dll.StopEffect(gameObject);
    }
}
