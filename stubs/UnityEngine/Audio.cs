// Stand-in for Unity's audio: AudioListener's master volume, AudioSource and AudioClip (no sound).
namespace UnityEngine
{
    /// <summary>The ears of the scene; volume is the master volume, 1 at start.</summary>
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    /// <summary>A named sound.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing; remembers whether it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip _clip) { }
        public void PlayOneShot(AudioClip _clip, float _volumeScale) { }
    }
}
