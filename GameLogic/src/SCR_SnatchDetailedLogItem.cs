/*
 * Fills one round of a snatch log: the attacking and defending lineups, the lineup label and which
 * side lost. Each lineup string is a comma list of heroes, each written "name/level/star/stage",
 * and every hero gets a SnatchDefenceIcon under its side's grid.
 */
using UnityEngine;

public class SCR_SnatchDetailedLogItem : MonoBehaviour {

    public GameObject _goDefenceGrid;
    public GameObject _goDefenceFailed;
    public GameObject _goSnatchGrid;
    public GameObject _goSnatchFailed;
    public UILabel _labelResType;

    public void Init(int uResType, string sFightHero, string DefenceHero, bool bResult)
    {


        // Empty strings add no icons and skip the grid layout.
        if (sFightHero.Length > 0)
        {
            string[] tempHeroString = null;
            foreach (string str in sFightHero.Split(','))
            {
                //此处数据结构:sHeroName + "/" + uLevel + "/" + uStarLevel + "/" + sHeroStateLevel;
                tempHeroString = str.Split('/');
                GameObject go = GameLogic.Common.CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
                go.transform.parent = _goSnatchGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SCR_SnatchDefenceIcon icon = go.GetComponent<SCR_SnatchDefenceIcon>();
                // Fields are passed as name, level, stage (index 3), then stars (index 2) parsed
                // as an int. For example, "X/10/3/2" gives level "10", stage "2" and 3 stars. Each
                // entry needs all four fields.
                icon.CreateHero(tempHeroString[0], tempHeroString[1], tempHeroString[3], int.Parse(tempHeroString[2]));

            }

            _goSnatchGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        if (DefenceHero.Length > 0)
        {
            string[] tempHeroString = null;
            foreach (string str in DefenceHero.Split(','))
            {
                tempHeroString = str.Split('/');
                GameObject go = GameLogic.Common.CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
                go.transform.parent = _goDefenceGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SCR_SnatchDefenceIcon icon = go.GetComponent<SCR_SnatchDefenceIcon>();
                icon.CreateHero(tempHeroString[0], tempHeroString[1], tempHeroString[3], int.Parse(tempHeroString[2]));
            }

            _goDefenceGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        // uResType indexes the label table: 1 to 3 pick a lineup label and 0 gives an empty label.
        _labelResType.text = m_arrResType[uResType];
        // bResult true shows the defence-failed marker; false shows the snatch-failed one.
        _goDefenceFailed.SetActive(bResult);
        _goSnatchFailed.SetActive(!bResult);
    }

    string[] m_arrResType = new string[]{
        "",
        "阵容1",
        "阵容2",
        "阵容3",
    };
}
