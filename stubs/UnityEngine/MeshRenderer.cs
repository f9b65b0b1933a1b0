// Engine stand-in: the renderer of a sprite's quad.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
