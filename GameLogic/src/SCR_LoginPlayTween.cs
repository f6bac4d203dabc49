/*
 * Collects the UIPlayTween components on this object and its children when the object starts.
 */
using UnityEngine;

public class SCR_LoginPlayTween : MonoBehaviour {

    UIPlayTween[] m_PlayTween = null;
	void Start () {

        m_PlayTween = this.GetComponentsInChildren<UIPlayTween>();

	}

    public void SetPlayerTween()
    {
    }
}
