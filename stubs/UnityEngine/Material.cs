// Engine stand-in: a renderer's colour and texture.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }
}
