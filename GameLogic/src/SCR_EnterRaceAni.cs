using UnityEngine;

/// <summary>
/// Plays a race track's entry animation once the track has been split off.
/// </summary>
public class SCR_EnterRaceAni : MonoBehaviour
{
    public void Init()
    {
        Animation ani = GetComponent<Animation>();
        if (ani != null)
        {
            ani.Play();
        }
    }
}
