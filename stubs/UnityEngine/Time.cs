// Stand-in for UnityEngine.Time: simulated, deterministic frame time (Engine.frameTime a frame).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedNow;
        internal static bool inFixedStep;
        static float scale = 1f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime => Engine.frameTime;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.frameTime * scale;
        public static float time => (float)(inFixedStep ? fixedNow : now);
        /// <summary>
        /// Simulated like the other times here, unlike Unity, whose realtimeSinceStartup reads the
        /// real clock.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static int frameCount => Engine.frame;

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = 0;
            inFixedStep = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
