// Stand-in for UnityEngine.Random: seeded and deterministic; the engine reseeds it on Engine.Reset.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        internal static void Reseed() { rng = new System.Random(0); }

        // Whole numbers exclude max; floats include both ends.
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static Color ColorHSV()
        {
            float h = value * 6f, s = value, v = value;
            int sector = (int)h % 6;
            float f = h - (int)h, p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
            switch (sector)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                default: return new Color(v, p, q);
            }
        }
    }
}
