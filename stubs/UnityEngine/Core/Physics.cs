// Stand-in for UnityEngine.Camera, Ray, RaycastHit, Physics2D, RaycastHit2D, Collider2D and RectTransformUtility:
// nothing is rendered or raycast. A 2D ray hits nothing (collider null), so touch effects on the world are skipped.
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
        /// <summary>Never hits: collider is null.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) { return default(RaycastHit2D); }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen space is world space here.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
    }
}
