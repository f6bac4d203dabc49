// Stands in for UnityEngine.Input: touches, the mouse as Unity simulates it from the first touch, and a held key.
// No device here: the host scripts them frame by frame (UnityHost.Tap, Drag, Pinch, HoldKey); else nothing is down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition = Vector3.zero;

        // the host's script: the touches of each coming frame, and the collider a ray hits in that frame
        static readonly Queue<KeyValuePair<Touch[], Collider>> ms_queFrames = new Queue<KeyValuePair<Touch[], Collider>>();
        static Touch[] ms_arrTouches = new Touch[0];
        static float ms_fKeyFrom;
        static float ms_fKeyUntil = -1f;

        internal static Collider m_colHit;

        // a key, or the mouse button (the first touch), is held
        public static bool anyKey
        {
            get { return (Time.time > ms_fKeyFrom && Time.time <= ms_fKeyUntil) || GetMouseButton(0); }
        }

        // with multi-touch off, Unity reports the first finger only
        public static int touchCount
        {
            get { return multiTouchEnabled ? ms_arrTouches.Length : Mathf.Min(1, ms_arrTouches.Length); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            return ms_arrTouches[index];
        }

        public static bool GetMouseButton(int button) { return button == 0 && ms_arrTouches.Length > 0 && ms_arrTouches[0].phase != TouchPhase.Ended; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && ms_arrTouches.Length > 0 && ms_arrTouches[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && ms_arrTouches.Length > 0 && ms_arrTouches[0].phase == TouchPhase.Ended; }

        // ---- host side ----

        internal static bool Busy
        {
            get { return ms_queFrames.Count > 0 || Time.time <= ms_fKeyUntil; }
        }

        internal static void AddFrame(Collider hit, params Touch[] touches)
        {
            ms_queFrames.Enqueue(new KeyValuePair<Touch[], Collider>(touches, hit));
        }

        internal static void HoldKey(float seconds)
        {
            ms_fKeyFrom = Time.time;
            ms_fKeyUntil = Time.time + seconds;
        }

        // at the start of a frame: the next scripted frame, else no touch; the mouse rests where the first finger was
        internal static void BeginFrame()
        {
            KeyValuePair<Touch[], Collider> f = ms_queFrames.Count > 0 ? ms_queFrames.Dequeue() : new KeyValuePair<Touch[], Collider>(new Touch[0], null);
            ms_arrTouches = f.Key;
            m_colHit = f.Value;
            if (ms_arrTouches.Length > 0) mousePosition = ms_arrTouches[0].position;
        }

        internal static void Reset()
        {
            ms_queFrames.Clear();
            ms_arrTouches = new Touch[0];
            m_colHit = null;
            ms_fKeyFrom = 0f;
            ms_fKeyUntil = -1f;
            multiTouchEnabled = true;
            mousePosition = Vector3.zero;
        }
    }
}
