// Stand-ins for the game's news and score servers, answered in-process for the WWW stand-in.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The score server: AddBestScore.php?name=&amp;score=&amp;hash= keeps the lowest score posted under each
    /// name (in persistentDataPath/scores.txt, "escaped name TAB score" lines); DisplayEasy/Med/Hard.php
    /// answer the score kept under "Easy", "Medium", "Hard", "0" when none.
    /// </summary>
    public static class ScoreServer
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "scores.txt");

        /// <summary>The answer text for a request path, or null when there is no such page.</summary>
        public static string Answer(string _path, Dictionary<string, string> _query)
        {
            switch (_path.Substring(_path.LastIndexOf('/') + 1))
            {
                case "AddBestScore.php":
                    return Add(_query);
                case "DisplayEasy.php":
                    return Display("Easy");
                case "DisplayMed.php":
                    return Display("Medium");
                case "DisplayHard.php":
                    return Display("Hard");
            }
            return null;
        }

        static string Add(Dictionary<string, string> _query)
        {
            string name = _query["name"];
            float score = float.Parse(_query["score"], CultureInfo.InvariantCulture);
            Dictionary<string, float> scores = Load();
            if (!scores.TryGetValue(name, out float kept) || score < kept)
            {
                scores[name] = score;
                File.WriteAllLines(FilePath, scores.Select(s => System.Uri.EscapeDataString(s.Key) + "\t"
                    + s.Value.ToString(CultureInfo.InvariantCulture)));
            }
            return "ok";
        }

        static string Display(string _name)
        {
            return Load().TryGetValue(_name, out float score) ? score.ToString(CultureInfo.InvariantCulture) : "0";
        }

        static Dictionary<string, float> Load()
        {
            Dictionary<string, float> scores = new Dictionary<string, float>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                {
                    string[] parts = line.Split('\t');
                    scores[System.Uri.UnescapeDataString(parts[0])] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                }
            }
            return scores;
        }
    }

    /// <summary>
    /// The news server: .../News/Info.php answers "ok" when there is news, else "no"; .../News/&lt;lang&gt;/News.php
    /// answers the news text. The news is the environment variable GAME_NEWS when set, else the file
    /// persistentDataPath/news.txt; there is none when both are missing or empty.
    /// </summary>
    public static class NewsServer
    {
        /// <summary>The answer text for a request path, or null when there is no such page.</summary>
        public static string Answer(string _path)
        {
            string[] parts = _path.Split('/');
            int last = parts.Length - 1;
            if (last >= 1 && parts[last - 1] == "News" && parts[last] == "Info.php")
            {
                return News().Length > 0 ? "ok" : "no";
            }
            if (last >= 2 && parts[last - 2] == "News" && parts[last] == "News.php")
            {
                return News();
            }
            return null;
        }

        static string News()
        {
            string news = System.Environment.GetEnvironmentVariable("GAME_NEWS");
            if (string.IsNullOrEmpty(news))
            {
                string path = Path.Combine(Application.persistentDataPath, "news.txt");
                news = File.Exists(path) ? File.ReadAllText(path).TrimEnd('\r', '\n') : string.Empty;
            }
            return news;
        }
    }
}
