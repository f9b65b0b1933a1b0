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
            Engine.pendingAt = Engine.clock;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (Engine.pendingLoad != null)
            {
                Engine.pendingLoad.isDone = true;
            }
            Engine.pendingScene = name;
            Engine.pendingLoad = new AsyncOperation();
            // A load in the background takes a while of game time, as a real one does.
            Engine.pendingAt = Engine.clock + 1;
            return Engine.pendingLoad;
        }
    }
}
