// Engine stand-in: random numbers (the host may fix the seed).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;

        public static int seed
        {
            get { return seedValue; }
            set
            {
                seedValue = value;
                rng = new System.Random(value);
            }
        }

        // Upper bound excluded.
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // Upper bound included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); }
        }
    }
}
