// Stand-in for Unity's Random: one seedable System.Random behind Unity's static API.
namespace UnityEngine
{
    /// <summary>Random numbers from one shared System.Random; InitState reseeds it.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int _seed) { rng = new System.Random(_seed); }

        /// <summary>Integer in [_min, _max); _min when the range is empty.</summary>
        public static int Range(int _min, int _max)
        {
            return _max > _min ? rng.Next(_min, _max) : _min;
        }

        /// <summary>Float in [_min, _max], both ends included.</summary>
        public static float Range(float _min, float _max)
        {
            return _min + (_max - _min) * value;
        }

        /// <summary>Float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
