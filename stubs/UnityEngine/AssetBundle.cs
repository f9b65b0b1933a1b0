// Engine stand-in: a bundle of assets (none exist here).
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset;

        public Object Load(string name)
        {
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
