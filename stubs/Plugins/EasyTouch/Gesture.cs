// Stands in for EasyTouch's Gesture: what an event tells about the touch.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public int touchCount;
}
