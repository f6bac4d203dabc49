using UnityEngine;

/// <summary>
/// Test button of the battle: switches whether the arms buttons add soldiers to the player's team
/// or to the enemy's.
/// </summary>
public class SCR_TestSceneBtn : MonoBehaviour
{
    public UILabel _label;

    private bool m_bIsPlayerTeam = true;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickChange;
        ShowTeam();
    }

    void OnClickChange(GameObject go)
    {
        m_bIsPlayerTeam = !m_bIsPlayerTeam;
        ShowTeam();
    }

    private void ShowTeam()
    {
        if (_label != null)
        {
            _label.text = m_bIsPlayerTeam ? "我方" : "敌方";
        }
    }

    public bool IsPlayerTeam
    {
        get { return m_bIsPlayerTeam; }
    }
}
