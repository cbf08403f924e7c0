// Stand-in for Unity's Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
    /// <summary>Prints log messages; errors are prefixed "Error: ".</summary>
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogError(object _message)
        {
            Console.WriteLine("Error: " + _message);
        }
    }
}
