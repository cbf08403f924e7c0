// Stand-in for Android Native's Google Play part: sign-in, achievements and saved games on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>One plain instance of T, made on first use; Engine.Reset drops it.</summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        static T instance;

        static Singleton()
        {
            Engine.resetting += () => instance = null;
        }

        public static T Instance => instance ??= new T();
    }
}

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

/// <summary>The sign-in: disconnected until Connect, and again after Engine.Reset.</summary>
public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

    static GooglePlayConnection()
    {
        Engine.resetting += () => State = GPConnectionState.STATE_DISCONNECTED;
    }

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("Google Play: connected");
    }
}

/// <summary>Achievements (each id recorded once), and the account and token calls, which print.</summary>
public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public List<string> unlockedAchievements = new List<string>();

    public void UnlockAchievement(string _id)
    {
        if (!unlockedAchievements.Contains(_id))
        {
            unlockedAchievements.Add(_id);
            Debug.Log("Google Play: achievement unlocked: " + _id);
        }
    }

    public void RetrieveDeviceGoogleAccounts()
    {
        Debug.Log("Google Play: retrieving the device's accounts");
    }

    public void LoadToken()
    {
        Debug.Log("Google Play: loading the token");
    }
}

public class GooglePlusAPI : Singleton<GooglePlusAPI>
{
    public void ClearDefaultAccount()
    {
        Debug.Log("Google Play: default account cleared");
    }
}

/// <summary>A saved game.</summary>
public class GP_Snapshot
{
    public string Title;
    public DateTime Time;
    public byte[] bytes;
}

/// <summary>
/// Saved games kept in persistentDataPath/snapshots.txt, one a line: time ticks, then title and data in
/// base64, tab-separated.
/// </summary>
public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "snapshots.txt");

    public void CreateNewSnapshot(string _title, byte[] _data)
    {
        string line = DateTime.Now.Ticks + "\t" + Encode(_title) + "\t" + Convert.ToBase64String(_data);
        File.AppendAllLines(FilePath, new[] { line });
        Debug.Log("Google Play: snapshot saved: " + _title);
    }

    /// <summary>Prints up to _max saved titles, newest first.</summary>
    public void ShowSavedGamesUI(string _title, int _max)
    {
        Debug.Log(_title);
        foreach (GP_Snapshot snapshot in LoadAvailableSavedGames().Reverse().Take(_max))
        {
            Debug.Log(snapshot.Title + " (" + snapshot.Time.ToString("yyyy-MM-dd HH:mm:ss") + ")");
        }
    }

    /// <summary>All kept snapshots, oldest first.</summary>
    public GP_Snapshot[] LoadAvailableSavedGames()
    {
        if (!File.Exists(FilePath))
        {
            return new GP_Snapshot[0];
        }
        return File.ReadAllLines(FilePath).Where(l => l.Length > 0).Select(l => l.Split('\t')).Select(f => new GP_Snapshot
        {
            Time = new DateTime(long.Parse(f[0])),
            Title = Decode(f[1]),
            bytes = Convert.FromBase64String(f[2])
        }).ToArray();
    }

    static string Encode(string _text) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(_text));

    static string Decode(string _text) => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_text));
}
