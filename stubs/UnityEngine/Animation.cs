// Stand-in for Unity's legacy Animation component: plays no curves, remembers the clip it was told to play.
namespace UnityEngine
{
    /// <summary>A named animation clip.</summary>
    public class AnimationClip : Object
    {
    }

    /// <summary>Remembers the last clip name played (lastPlayed, stand-in only).</summary>
    public class Animation : Behaviour
    {
        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip;
        /// <summary>Stand-in only: the name of the last clip played or cross-faded.</summary>
        public string lastPlayed;

        public bool Play()
        {
            return Play(clip != null ? clip.name : "");
        }

        public bool Play(string _name)
        {
            lastPlayed = _name;
            return true;
        }

        public void CrossFade(string _name)
        {
            Play(_name);
        }
    }
}
