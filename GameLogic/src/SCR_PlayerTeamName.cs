using UnityEngine;

/// <summary>
/// ClassName:SCR_PlayerTeamName
/// Desc:    玩家阵营名称队列
/// Time：   2013/10/12
/// </summary>
public class SCR_PlayerTeamName : MonoBehaviour {
    // Instance
    private static SCR_PlayerTeamName ms_instance;

    //阵营名称Label
    public UILabel _goPlayerTeamNameLabel;

    /// <summary>
    /// First instance wins; each faction name prefab runs this, so f_instance is the first one
    /// created.
    /// </summary>
    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    /// <summary>
    /// Gets the f_instance.
    /// </summary>
    /// <value>
    /// The f_instance.
    /// </value>
    public static SCR_PlayerTeamName f_instance
    {
        get { return ms_instance; }
    }
}
