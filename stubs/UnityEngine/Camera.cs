// Stands in for UnityEngine.Camera: a view of the scene (the main camera is the one tagged MainCamera).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float depth;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float HalfHeight
        {
            get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        // screen pixels <-> world, through an orthographic box or a pinhole; z is the distance ahead
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight * (orthographic ? 1f : (v.z == 0f ? 1f : v.z));
            // Uses the whole screen for size and aspect in this stub, unlike Unity, which maps
            // through the camera's pixelRect.
            float aspect = (float)Screen.width / Screen.height;
            float x = (v.x / (h * aspect) + 1f) * 0.5f * Screen.width;
            float y = (v.y / h + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float h = HalfHeight * (orthographic ? 1f : position.z);
            float vx = (position.x / Screen.width * 2f - 1f) * h * aspect;
            float vy = (position.y / Screen.height * 2f - 1f) * h;
            return transform.position + transform.rotation * new Vector3(vx, vy, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, orthographic ? 0f : 1f));
            Vector3 dir = orthographic ? transform.forward : near - transform.position;
            return new Ray(orthographic ? near : transform.position, dir);
        }
    }
}
