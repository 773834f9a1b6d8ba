// Stand-in for Unity's Time: simulated game time; each Player frame is 1/60 s of real time times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static double timeExact; // kept in double so waits do not drift

        public static float time { get { return (float)timeExact; } }
        public static float deltaTime { get; internal set; } = FrameSeconds;
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = FrameSeconds * timeScale;
            timeExact += deltaTime;
        }

        internal static void Reset()
        {
            timeExact = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = FrameSeconds;
        }
    }
}
