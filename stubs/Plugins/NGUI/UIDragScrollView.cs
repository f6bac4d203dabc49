// Stands in for NGUI's UIDragScrollView: lets dragging an item drag its scroll view (no dragging here).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
