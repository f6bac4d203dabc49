// Stands in for the Forcefield shield effect: a hit lights the shield, which fades over DecaySpeed seconds (nothing is drawn here).
using UnityEngine;

public class Forcefield : MonoBehaviour
{
    public float DecaySpeed = 5f;

    public void OnHit(Vector3 hitPoint, float hitPower, float startAlpha)
    {
    }
}
