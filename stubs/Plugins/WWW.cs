// Stand-in for Unity's WWW: a GET answered by the in-process stand-in servers, done on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The URL's host is looked up in the environment variable GAME_SERVERS ("host=news,host2=scores"); a
    /// host mapped to news or scores is answered by <see cref="NewsServer"/> or <see cref="ScoreServer"/>,
    /// any other fails as with no network. The answer is ready at once; a yield on it waits for the next frame, as
    /// a real request never finishes in the frame that sent it.
    /// </summary>
    public class WWW : IEnumerator
    {
        public string text = string.Empty;
        /// <summary>Null on success.</summary>
        public string error;
        private readonly int frame = Engine.frame;

        /// <summary>A yield on it waits while this is true.</summary>
        public bool MoveNext() => Engine.frame <= frame;
        public object Current => null;
        public void Reset() { }

        public WWW(string _url)
        {
            string server = null;
            if (Uri.TryCreate(_url, UriKind.Absolute, out Uri uri))
            {
                Servers().TryGetValue(uri.Host, out server);
            }
            string answer = null;
            if (server == "news")
            {
                answer = NewsServer.Answer(uri.AbsolutePath);
            }
            else if (server == "scores")
            {
                answer = ScoreServer.Answer(uri.AbsolutePath, Query(uri.Query));
            }
            else
            {
                error = "Cannot resolve destination host";
                return;
            }
            if (answer == null)
            {
                error = "404 Not Found";
                return;
            }
            text = answer;
        }

        public static string EscapeURL(string _text)
        {
            return Uri.EscapeDataString(_text);
        }

        static Dictionary<string, string> Servers()
        {
            Dictionary<string, string> servers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string setting = Environment.GetEnvironmentVariable("GAME_SERVERS") ?? string.Empty;
            foreach (string pair in setting.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                if (parts.Length == 2)
                {
                    servers[parts[0].Trim()] = parts[1].Trim();
                }
            }
            return servers;
        }

        static Dictionary<string, string> Query(string _query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in _query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                values[Uri.UnescapeDataString(parts[0])] = parts.Length == 2 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
            return values;
        }
    }
}
