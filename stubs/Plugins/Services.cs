// Stand-ins for the outside services the game calls: the device's rate-us dialog (answered by the
// host's user or a test), the leaderboard service, Facebook sign-in and posting, and the push
// service. Each records and prints what it was asked; none reaches a network.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
    static readonly List<AndroidRateUsPopUp> open = new List<AndroidRateUsPopUp>();
    public event Action<AndroidDialogResult> OnComplete;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Console.WriteLine("[dialog] " + title + ": " + message + " (RATED, REMIND or DECLINED)");
        AndroidRateUsPopUp popUp = new AndroidRateUsPopUp();
        open.Add(popUp);
        return popUp;
    }

    public static bool IsOpen { get { return open.Count > 0; } }

    // The user answers the dialogs that are open.
    public static void Answer(AndroidDialogResult result)
    {
        List<AndroidRateUsPopUp> answered = new List<AndroidRateUsPopUp>(open);
        open.Clear();
        foreach (AndroidRateUsPopUp popUp in answered) popUp.OnComplete?.Invoke(result);
    }
}

public class SA_Singleton<T> where T : new()
{
    public static readonly T instance = new T();
}

public class GooglePlayManager
{
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        Console.WriteLine("[leaderboard] " + leaderboardId + " " + score);
        scores[leaderboardId] = score;
    }
}

public class SPFacebook
{
    public static readonly SPFacebook instance = new SPFacebook();
    public readonly List<string> posts = new List<string>();
    public bool IsLoggedIn { get; private set; }
    public event Action OnAuthCompleteAction;

    public void Login()
    {
        Console.WriteLine("[facebook] login");
        IsLoggedIn = true;
        OnAuthCompleteAction?.Invoke();
    }

    public void Logout() { IsLoggedIn = false; }

    public void PostWithAuthCheck(string message)
    {
        Console.WriteLine("[facebook] post: " + message);
        posts.Add(message);
    }
}

public static class GameThrive
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
    public static string appId;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
    {
        Console.WriteLine("[push] started for " + appId);
        GameThrive.appId = appId;
    }
}
