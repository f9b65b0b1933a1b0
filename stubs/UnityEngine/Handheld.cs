// Engine stand-in: device features.
namespace UnityEngine
{
    public static class Handheld
    {
        /// <summary>
        /// Only writes a console line; Unity's Handheld.Vibrate vibrates the device.
        /// </summary>
        public static void Vibrate()
        {
            System.Console.WriteLine("Handheld.Vibrate");
        }
    }
}
