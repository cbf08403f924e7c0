// Stand-in for Unity's legacy Animation component: plays no curves, logs the clip it is told to play.
namespace UnityEngine
{
    /// <summary>Logs "object plays clip" for each clip played or cross-faded.</summary>
    public class Animation : Behaviour
    {
        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            return Play("default");
        }

        public bool Play(string _name)
        {
            Debug.Log(name + " plays " + _name);
            return true;
        }

        public void CrossFade(string _name)
        {
            Play(_name);
        }
    }
}
