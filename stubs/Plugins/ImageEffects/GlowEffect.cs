// Stands in for the GlowEffect camera image effect (a glow pass; nothing is drawn here).
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
}
