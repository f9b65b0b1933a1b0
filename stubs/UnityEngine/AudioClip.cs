// Engine stand-in: a sound loaded from Resources (named after its file).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
