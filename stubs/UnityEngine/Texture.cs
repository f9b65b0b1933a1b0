// Engine stand-in: an image's size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}
