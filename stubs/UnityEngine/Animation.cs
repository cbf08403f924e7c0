// Stand-in for Unity's legacy Animation component: plays no curves, remembers the clip it was told to play.
namespace UnityEngine
{
    /// <summary>A named animation clip.</summary>
    public class AnimationClip : Object
    {
    }

    /// <summary>
    /// Remembers the last clip name played (lastPlayed, stand-in only); it counts as playing until
    /// Stop, since no curves run.
    /// </summary>
    public class Animation : Behaviour
    {
        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip;
        /// <summary>Stand-in only: the name of the last clip played or cross-faded.</summary>
        public string lastPlayed;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public bool Play()
        {
            return Play(clip != null ? clip.name : "");
        }

        public bool Play(string _name)
        {
            lastPlayed = _name;
            playing = true;
            return true;
        }

        public void CrossFade(string _name)
        {
            Play(_name);
        }

        public void CrossFade(string _name, float _fadeLength)
        {
            Play(_name);
        }

        public void Stop()
        {
            playing = false;
        }

        public bool IsPlaying(string _name)
        {
            return playing && lastPlayed == _name;
        }
    }
}
