// Stand-in for Unity's Application: the save folder, opening links and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder in the environment variable GAME_DATA, else "save" under the working folder; made when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string _url)
        {
            Console.WriteLine("Open URL: " + _url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Engine.Quit();
        }
    }
}
