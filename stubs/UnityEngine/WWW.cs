// Engine stand-in: downloads; there are no asset bundles here, so every load reports an error.
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public string url;

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW w = new WWW();
            w.url = url;
            return w;
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return "no asset bundle available: " + url; }
        }

        public AssetBundle assetBundle
        {
            get { return null; }
        }

        public void Dispose()
        {
        }
    }
}
