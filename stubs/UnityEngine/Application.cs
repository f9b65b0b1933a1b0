// Engine stand-in: scene loading and platform facts.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string dataPath
        {
            get { return System.IO.Path.GetDirectoryName(Resources.Folder()); }
        }

        public static void LoadLevel(string name)
        {
            LoadLevelAsync(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (Engine.pendingLoad != null)
            {
                Engine.pendingLoad.isDone = true;
            }
            Engine.pendingScene = name;
            Engine.pendingLoad = new AsyncOperation();
            return Engine.pendingLoad;
        }
    }
}
