// Stand-in for UnityEngine's Camera, Collider, BoxCollider, Ray, RaycastHit and Physics.Raycast (not Unity's code): screen
// point == world point; a ray hits the active, enabled BoxCollider whose world box (x, y) holds the ray's origin, the one
// latest in a depth-first walk of the scene (highest in the draw order) winning.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first active, enabled Camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.AllSceneObjects())
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -1000f), Vector3.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; } = Vector3.zero;
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction) : this()
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.transform; } }
        public Vector3 point { get { return m_Point; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

        /// <summary>
        /// The ray's direction, maxDistance and any rotation of the box are ignored here; Unity's
        /// Raycast tests along the ray up to maxDistance and returns the nearest hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float x = ray.origin.x, y = ray.origin.y;
            foreach (GameObject go in StandIn.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 p = box.transform.position, s = box.transform.lossyScale;
                    float x0 = p.x + s.x * (box.center.x - box.size.x / 2f), x1 = p.x + s.x * (box.center.x + box.size.x / 2f);
                    float y0 = p.y + s.y * (box.center.y - box.size.y / 2f), y1 = p.y + s.y * (box.center.y + box.size.y / 2f);
                    if (x >= System.Math.Min(x0, x1) && x <= System.Math.Max(x0, x1) && y >= System.Math.Min(y0, y1) && y <= System.Math.Max(y0, y1))
                    {
                        hitInfo.m_Collider = box;
                        hitInfo.m_Point = new Vector3(x, y, p.z);
                    }
                }
            }
            return (object)hitInfo.m_Collider != null;
        }
    }
}
