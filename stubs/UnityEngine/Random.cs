// Stand-in for Unity's UnityEngine.Random: pseudo-random numbers, points in the unit sphere and circle.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Unlike Unity's Random, which has InitState and state, nothing here reseeds this
        /// generator, so a sequence can't be replayed.
        /// </summary>
        private static System.Random generator = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return generator.Next(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive) return generator.Next(maxExclusive + 1, minInclusive + 1);
            return minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
