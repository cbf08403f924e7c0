// Stand-in for Unity's audio: AudioListener's master volume and AudioSource (no sound).
namespace UnityEngine
{
    /// <summary>The ears of the scene; volume is the master volume, 1 at start and after Engine.Reset.</summary>
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    /// <summary>Plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }
}
