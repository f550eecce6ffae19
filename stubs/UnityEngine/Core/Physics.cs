// Stand-in for UnityEngine.Camera, Ray, RaycastHit, Physics2D, RaycastHit2D, Collider2D and RectTransformUtility:
// nothing is rendered or raycast. A 2D ray hits the first active Collider2D, at the ray's origin: a collider covers
// the whole screen here (no shapes); with none the collider is null.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>A ray from the point straight into the screen.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>The first active Collider2D, hit at the ray's origin; none: collider is null.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            var collider = (Collider2D)Object.FindObjectOfType(typeof(Collider2D));
            return collider == null ? default(RaycastHit2D) : new RaycastHit2D { collider = collider, point = ray.origin };
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen space is world space here.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
    }
}
