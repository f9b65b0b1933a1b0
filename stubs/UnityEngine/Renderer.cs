// Engine stand-in: draws an object; only its material is kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        internal Material mat;

        public Material material
        {
            get
            {
                if (mat == null)
                {
                    mat = new Material();
                }
                return mat;
            }
            set { mat = value; }
        }
    }
}
