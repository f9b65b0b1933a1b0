// Engine stand-in: a shape rays can hit.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
