// Engine stand-in: where a ray hit a collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform;
        public Vector3 point;
        public float distance;
    }
}
