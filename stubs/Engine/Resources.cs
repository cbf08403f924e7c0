// Stand-in for Unity's Resources and TextAsset: text files under the program's Resources folder.
using System.IO;

namespace UnityEngine
{
    /// <summary>A text file's contents.</summary>
    public class TextAsset : Object
    {
        public TextAsset(string _text)
        {
            text = _text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>Reads AppContext.BaseDirectory/Resources/_path.txt as a TextAsset; null when missing or T is another type.</summary>
        public static T Load<T>(string _path) where T : Object
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", _path + ".txt");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(_path) };
        }
    }
}
