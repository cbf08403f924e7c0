// Stand-in for Unity's Time: the clock the engine stand-in advances each frame.
namespace UnityEngine
{
    /// <summary>Frame times; deltaTime is Engine.step times timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }
}
