/*
 * Fetches per-difficulty best times from three web endpoints and posts a new time when it beats
 * the fetched one. GetScores reads all three in turn into scoreEasy, scoreMed and scoreHard, then
 * hands off to TimeModeGUI. UpdateScores fetches the time for one level and, if the local result
 * is lower, starts PostScores, which sends the time with an MD5 hash. Other scripts reach the
 * instance through the static init field, which Start assigns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class BD_Controller : MonoBehaviour {

    /// <summary>
    /// Null until this component's Start has run.
    /// </summary>
    public static BD_Controller init;

    public float scoreEasy;
    public float scoreMed;
    public float scoreHard;
    string secretKey = "YOUR_SECRET_KEY";
    public string addScoreURL = "http://scores.example/OneWarrior2/AddBestScore.php?";
    public string getEasy = "http://scores.example/OneWarrior2/DisplayEasy.php";
    public string getMed = "http://scores.example/OneWarrior2/DisplayMed.php";
    public string getHard = "http://scores.example/OneWarrior2/DisplayHard.php";

    void Start()
    {
        init = this;
    }

    public IEnumerator PostScores(string name, float time)
    {
        // The time is formatted with the invariant culture both here and in the URL so the hashed
        // string matches the sent value, for example 12.5 rather than 12,5 under a comma-decimal
        // locale.
        string hash = Md5Sum(name + time.ToString(CultureInfo.InvariantCulture) + secretKey);
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + time.ToString(CultureInfo.InvariantCulture) + "&hash=" + hash;

        WWW hs_post = new WWW(post_url);
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return hs_post; 

        if (hs_post.error != null)
        {
            Debug.LogError("Post Error: " + hs_post.error);
        }
    }


    public IEnumerator GetScores()
    {
        //easy
        WWW es_get = new WWW(getEasy);
        yield return es_get;
        if (es_get.error != null)
        {
            Debug.LogError("Get Easy Error: " + es_get.error);
        }
        else
        {
            float res;
            float.TryParse(es_get.text, NumberStyles.Float, CultureInfo.InvariantCulture, out res);
            // A failed parse leaves res at 0, so an empty or non-numeric reply falls back to the
            // locally stored TimeLevel0. A reply above 10000, such as 12345, is stored as 0.
            if (res <= 0.1f)
                scoreEasy = PlayerPrefs.GetFloat("TimeLevel0");
            else
            if (res > 10000)
                scoreEasy = 0;
            else
                scoreEasy = res;
        }
        //medium
        WWW ms_get = new WWW(getMed);
        yield return ms_get;
        if (ms_get.error != null)
        {
            Debug.LogError("Get Medium Error: " + ms_get.error);
        }
        else {
            float res;
            float.TryParse(ms_get.text, NumberStyles.Float, CultureInfo.InvariantCulture, out res);
            // Same mapping as the easy branch, with TimeLevel1 as the fallback.
            if (res <= 0.1f)
                scoreMed = PlayerPrefs.GetFloat("TimeLevel1");
            else
                if (res > 10000)
                scoreMed = 0;
            else
                scoreMed = res;
        }
        //hard
        WWW hs_get = new WWW(getHard);
        yield return hs_get;      
        if (hs_get.error != null)
        {
            Debug.LogError("Get Hard Error: " + hs_get.error);
        }
        else {
            float res;
            float.TryParse(hs_get.text, NumberStyles.Float, CultureInfo.InvariantCulture, out res);
            // Same mapping again, with TimeLevel2 as the fallback.
            if (res <= 0.1f)
                scoreHard = PlayerPrefs.GetFloat("TimeLevel2");
            else
                if (res > 10000)
                scoreHard = 0;
            else
                scoreHard = res;
        }

        // Runs only after all three requests have finished, whether or not any failed, so the GUI
        // sees whatever the fields hold at that point.
        StartCoroutine(TimeModeGUI.init.LoadBestScores());
    }


    public IEnumerator UpdateScores(float postMyResult, int levelID)
    {

        string url = string.Empty;
        // levelID 0, 1 and 2 select easy, medium and hard, and the same index later picks the name
        // sent to PostScores.
        switch (levelID)
        {
            case 0:
                url = getEasy;
                break;
            case 1:
                url = getMed;
                break;
            case 2:
                url = getHard;
                break;
        }

        WWW hs_get = new WWW(url);
        yield return hs_get;

        if (hs_get.error != null)
        {
            Debug.LogError("Update Scores Error: " + hs_get.error);
        }
        else
        {
            float res;
            float.TryParse(hs_get.text, NumberStyles.Float, CultureInfo.InvariantCulture, out res);
            // Lower times win. If the reply fails to parse, res stays 0 and nothing is posted.
            if (postMyResult < res)
            {
                StartCoroutine(PostScores(new string[] { "Easy", "Medium", "Hard" }[levelID], postMyResult));
            }
        }
    }
    
    string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes lowercase hex padded to two digits, so 10 becomes "0a" and MD5's
            // 16 bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }
}
