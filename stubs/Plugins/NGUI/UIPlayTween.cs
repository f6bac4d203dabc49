// Stands in for NGUI's UIPlayTween: plays tweens on a trigger (only looked up by the game).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
}
