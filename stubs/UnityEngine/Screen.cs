// Engine stand-in: the screen size in pixels (the host may change it).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 854;
        public static int height = 480;
    }
}
