/*
 * Shows one star-crack effect with a text label 170 units above its centre. Each StarCrack call
 * first destroys the previous effect, and with it its child label, so this class tracks only one
 * at a time.
 */
using UnityEngine;
using GameLogic.Common;

internal class CSStarCrack
{
    static GameObject m_goStar;    

    public static void StarCrack(string sTips = "")
    {
        DestroyStarTips();

        m_goStar = CSPrefabMgr.CreateGameObject("StarCrack");
        m_goStar.transform.localPosition = Vector3.zero;
        m_goStar.transform.localScale = Vector3.one;

        GameObject goStarTips = CSPrefabMgr.CreateGameObject("Tips");
        goStarTips.transform.parent = m_goStar.transform;
        goStarTips.transform.localPosition = new Vector3(0, 170, 0);
        goStarTips.transform.localScale = Vector3.one;
        goStarTips.GetComponentInChildren<UILabel>().text = sTips;
    }

    public static void DestroyStarTips()
    {
        if (m_goStar)
        {
            Object.Destroy(m_goStar);
        }

    }

}
