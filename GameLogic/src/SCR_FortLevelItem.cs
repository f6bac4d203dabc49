/*
 * A fort level item component whose Start, Update and Init methods do nothing.
 */
using UnityEngine;

public class SCR_FortLevelItem : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
    }

}
