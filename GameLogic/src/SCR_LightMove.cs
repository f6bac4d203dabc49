/*
 * Plays a two-panel closing effect around a skill position. Awake hooks SetLightMove to the static
 * SCR_Dll2Unity event. When the event fires, two screen-sized sprites are parked one screen width
 * off each side and camera dragging is switched off. Update then runs three flag-driven phases in
 * order: the camera pans, the sprites slide inward, and a countdown shows the enemy count before
 * the object restores time scale, re-enables dragging and destroys itself.
 */
using UnityEngine;

public class SCR_LightMove : MonoBehaviour {
    private Vector3 m_vecCameraStart = Vector3.zero;
    private Vector3 m_vecCameraEnd = Vector3.zero;
    private Vector3 m_vecSkillPos = Vector3.zero;
    private Vector3 vecLeftEndPos = Vector3.zero;
    private Vector3 vecRightEndPos = Vector3.zero;

    public GameObject _Left;
    public GameObject _Right;
    public UILabel _Num;
    private bool m_bMoveCamera;
    private bool m_bMoveSprite;
    private bool m_bDestroy;
    private float m_fMoveTime;
    private int m_uEnemyNum;
    private UIRoot m_uiRoot;

	void Awake () 
    {
        SCR_Dll2Unity.SetLightMoveEvent += SetLightMove;
        _Num.gameObject.SetActive(false);
	}

    private void SetLightMove(Vector3 vecPos, int uCount)
    {
        // The UIRoot pixel adjustment converts screen pixels into UI units, so each sprite covers
        // exactly one screen and starts fully off screen.
        m_uiRoot = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
        _Left.GetComponent<UISprite>().SetDimensions((int)(Screen.width * m_uiRoot.pixelSizeAdjustment), (int)(Screen.height * m_uiRoot.pixelSizeAdjustment));
        _Right.GetComponent<UISprite>().SetDimensions((int)(Screen.width * m_uiRoot.pixelSizeAdjustment), (int)(Screen.height * m_uiRoot.pixelSizeAdjustment));
        _Left.transform.localPosition = Vector3.left * Screen.width * m_uiRoot.pixelSizeAdjustment;
        _Right.transform.localPosition = Vector3.right * Screen.width * m_uiRoot.pixelSizeAdjustment;

        m_vecCameraStart = Camera.main.transform.position;
        // Only x follows the skill; height and depth stay where the camera started.
        m_vecCameraEnd = new Vector3(vecPos.x, m_vecCameraStart.y, m_vecCameraStart.z);
        Camera.main.GetComponent<SCR_DragAndScale>().enabled = false;
        m_bMoveCamera = true;
        m_vecSkillPos = vecPos;
        m_uEnemyNum = uCount;
    }

    void Update()
    {
        if (m_bMoveCamera)
        {
            // Time.fixedDeltaTime is the fixed-step setting, not the frame time, so each frame
            // adds the same amount. Lerp clamps t at 1, so the camera arrives once the sum reaches
            // 1 and then holds until the sum reaches 5. With a step of 0.02 that takes 50 and 250
            // frames.
            m_fMoveTime += Time.fixedDeltaTime;
            Camera.main.transform.position = Vector3.Lerp(m_vecCameraStart, m_vecCameraEnd, m_fMoveTime);

            if (m_fMoveTime >= 5)
            {
                m_bMoveCamera = false;
                m_bMoveSprite = true;
                m_fMoveTime = 0;

                // Screen points half a world unit either side of the skill mark where the panels
                // should meet.
                vecLeftEndPos = Camera.main.WorldToScreenPoint(m_vecSkillPos + Vector3.left/2);
                vecRightEndPos = Camera.main.WorldToScreenPoint(m_vecSkillPos + Vector3.right/2);
            }
        }
        if (m_bMoveSprite)
        {
            _Left.transform.Translate(Vector3.right * Time.fixedDeltaTime);
            _Right.transform.Translate(Vector3.left * Time.fixedDeltaTime);

            // The left panel started at minus one screen width, so it stops once it has moved
            // right by the left meeting point's screen x converted to UI units.
            if (_Left.transform.localPosition.x > -Screen.width * m_uiRoot.pixelSizeAdjustment + vecLeftEndPos.x * m_uiRoot.pixelSizeAdjustment)
            {
                m_bMoveSprite = false;
                m_bDestroy = true;
                // Reused as a countdown from 5 for the last phase.
                m_fMoveTime = 5;
            }
        }
        if (m_bDestroy)
        {
            _Num.gameObject.SetActive(true);
            _Num.text = m_uEnemyNum.ToString();

            m_fMoveTime -= Time.fixedDeltaTime;

            if (m_fMoveTime < 0)
            {
                SCR_GameMain.SetTimeScale(1);
                Camera.main.transform.GetComponent<SCR_DragAndScale>().enabled = true;
                Camera.main.transform.GetComponent<SCR_DragAndScale>().RegisterEvent();
                m_fMoveTime = 0;

                Destroy(gameObject);
            }
        }
    }

    //这个不用UITween，就有小bug。做动画结束的时候有停顿。就动画时间太长
    void AddTween()
    {
        TweenPosition tweenPosLeft = TweenPosition.Begin(_Left, 1, new Vector3(vecLeftEndPos.x, 0, 0)) as TweenPosition; //相对运动
        tweenPosLeft.PlayForward();
        TweenPosition tweenPosRight = TweenPosition.Begin(_Right, 1, new Vector3(vecRightEndPos.x, 0, 0)) as TweenPosition;
        tweenPosRight.PlayForward();

        Invoke("InvokeSetNum", 1);
    }

    void InvokeSetNum()
    {
        _Num.gameObject.SetActive(true);
        _Num.text = m_uEnemyNum.ToString();

        Destroy(gameObject,1);
    }

    void OnDestroy()
    {
        // Unsubscribing from the static event stops it calling back into a destroyed object.
        SCR_Dll2Unity.SetLightMoveEvent -= SetLightMove;
    }
}
