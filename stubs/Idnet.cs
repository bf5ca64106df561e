// Stand-in for the id.net SDK (Idnet, with its Playtomic part) and for id.net's servers, whose side
// is kept in memory for the run: sign-in, cloud save, highscores, achievements and the site check.
// The host types the player's name into LoginUserName, may fill BlacklistedUrlsList or set
// SaveUnreachable, and calls Idnet.Reset() to start over.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Idnet
{
    public static Idnet I = new Idnet();

    public static void Reset()
    {
        I = new Idnet();
        User.Current = null;
    }

    public class User
    {
        public string Nickname;
        public string Pid;
        public List<PlayerAchievement> Achievements = new List<PlayerAchievement>();
        public static User Current;
        public static bool LoggedIn() { return Current != null; }
    }

    public class AchievementUnlocker
    {
        public string Name;
        public string Key;
        public AchievementUnlocker(string name, string key) { Name = name; Key = key; }
    }

    string appId;
    public bool TimerLeaderboard;
    public bool IsBlacklisted;
    public bool IsSponsor;
    public List<string> BlacklistedUrlsList = new List<string>();
    // The login window's user name field.
    public string LoginUserName = "";
    // Set by the host to cut the line to the cloud save: every Get and Post then fails.
    public bool SaveUnreachable;

    Dictionary<string, User> accounts = new Dictionary<string, User>();
    Dictionary<string, Dictionary<string, object>> saves = new Dictionary<string, Dictionary<string, object>>();
    Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
    Dictionary<string, HashSet<string>> unlocked = new Dictionary<string, HashSet<string>>();

    public void Initialize(string appId, bool debug) { this.appId = appId; }

    public void RequireAppId()
    {
        if (string.IsNullOrEmpty(appId)) throw new InvalidOperationException("id.net: no app id was given to Initialize");
    }

    static Exception Unreachable() { return new System.Net.WebException("id.net: the cloud save can't be reached"); }
    static Exception NotSignedIn() { return new InvalidOperationException("id.net: nobody is signed in"); }

    public void LoginRegister(Action<Exception> callback) { callback(SignIn()); }
    public void Register(Action<Exception> callback) { callback(SignIn()); }

    Exception SignIn()
    {
        if (string.IsNullOrEmpty(LoginUserName)) return new ArgumentException("id.net: no user name was given");
        User user;
        if (!accounts.TryGetValue(LoginUserName, out user))
            accounts[LoginUserName] = user = new User { Nickname = LoginUserName, Pid = "pid" + (accounts.Count + 1) };
        User.Current = user;
        return null;
    }

    public void AutoLogin(Action<User, Exception> callback)
    {
        if (User.Current != null) callback(User.Current, null);
        else callback(null, new InvalidOperationException("id.net: no session is signed in"));
    }

    public void Logout() { User.Current = null; }

    public void Post<T>(string key, T value) { Post(key, value, null); }

    public void Post<T>(string key, T value, Action<Exception> callback)
    {
        if (User.Current == null) throw NotSignedIn();
        Exception error = null;
        if (SaveUnreachable) error = Unreachable();
        else
        {
            if (!saves.ContainsKey(User.Current.Pid)) saves[User.Current.Pid] = new Dictionary<string, object>();
            saves[User.Current.Pid][key] = value;
        }
        if (callback != null) callback(error);
    }

    public void Get<T>(string key, Action<KeyValuePair<string, T>, Exception> callback)
    {
        Dictionary<string, object> save;
        object value;
        if (SaveUnreachable)
            callback(new KeyValuePair<string, T>(key, default(T)), Unreachable());
        else if (User.Current != null && saves.TryGetValue(User.Current.Pid, out save) && save.TryGetValue(key, out value))
            callback(new KeyValuePair<string, T>(key, (T)value), null);
        else
            callback(new KeyValuePair<string, T>(key, default(T)), new KeyNotFoundException("id.net: nothing is saved under " + key));
    }

    public void PostHighscore(int score, string board) { PostHighscore(score, board, null); }
    public void SubmitHighScore(int score, string board) { PostHighscore(score, board, null); }

    // Keeps the signed-in player's best score on the board.
    public void PostHighscore(int score, string board, Action<long, Exception> callback)
    {
        Exception error = null;
        if (User.Current == null) error = NotSignedIn();
        else
        {
            if (!boards.ContainsKey(board)) boards[board] = new Dictionary<string, long>();
            long best;
            if (!boards[board].TryGetValue(User.Current.Nickname, out best) || Better(score, best))
                boards[board][User.Current.Nickname] = score;
        }
        if (callback != null) callback(score, error);
    }

    bool Better(long a, long b) { return TimerLeaderboard ? a < b : a > b; }

    public void ShowLeaderboard(string board) { Leaderboard(board); }

    // Stands in for the leaderboard window: the board's entries, best first, go to the log.
    public void Leaderboard(string board)
    {
        Debug.Log("Leaderboard " + board);
        if (!boards.ContainsKey(board)) return;
        List<KeyValuePair<string, long>> entries = new List<KeyValuePair<string, long>>(boards[board]);
        entries.Sort((a, b) => Better(a.Value, b.Value) ? -1 : Better(b.Value, a.Value) ? 1 : 0);
        for (int i = 0; i < entries.Count; i++) Debug.Log((i + 1) + ". " + entries[i].Key + " " + entries[i].Value);
    }

    public void UnlockAchievement(AchievementUnlocker unlocker, Action<Exception> callback)
    {
        if (User.Current == null)
        {
            callback(NotSignedIn());
            return;
        }
        if (!unlocked.ContainsKey(unlocker.Name)) unlocked[unlocker.Name] = new HashSet<string>();
        unlocked[unlocker.Name].Add(User.Current.Pid);
        callback(null);
    }

    // Every achievement recorded so far, each telling whether the player has unlocked it.
    internal List<PlayerAchievement> AchievementsOf(string pid)
    {
        List<PlayerAchievement> list = new List<PlayerAchievement>();
        foreach (KeyValuePair<string, HashSet<string>> entry in unlocked)
        {
            PlayerAchievement achievement = new PlayerAchievement();
            achievement.SetProperty("achievement", entry.Key);
            achievement.SetProperty("unlocked", entry.Value.Contains(pid));
            list.Add(achievement);
        }
        return list;
    }

    // Stands in for the achievements window: the player's achievements go to the log.
    public void ListAchievements()
    {
        if (User.Current == null) return;
        foreach (PlayerAchievement achievement in AchievementsOf(User.Current.Pid))
            if (achievement.HasUserUnlocked) Debug.Log("Achievement " + achievement.achievement);
    }

    // The site check: the page's address against the server's blacklist and the sponsor's site.
    public void Protection(Action<Exception> callback)
    {
        string host = "";
        if (Application.absoluteURL != "")
        {
            Uri page;
            if (!Uri.TryCreate(Application.absoluteURL, UriKind.Absolute, out page))
            {
                callback(new FormatException("id.net: the page's address can't be read: " + Application.absoluteURL));
                return;
            }
            host = page.Host;
        }
        IsBlacklisted = BlacklistedUrlsList.Exists(site => OnSite(host, site));
        IsSponsor = OnSite(host, "y8.com");
        callback(null);
    }

    static bool OnSite(string host, string site) { return host != "" && (host == site || host.EndsWith("." + site)); }

    // Stands in for the page's link injection.
    public void DomInjection(string url) { Application.OpenURL(url); }
}

public static class Playtomic
{
    public static class Achievements
    {
        public static void List(PAchievementOptions options, Action<List<PlayerAchievement>, PResponse> callback)
        {
            callback(Idnet.I.AchievementsOf(options.playerid), new PResponse { success = true });
        }
    }
}

public class PDictionary : Dictionary<string, object>
{
    public string GetString(string key) { object value; return TryGetValue(key, out value) && value != null ? value.ToString() : null; }
    public long GetLong(string key) { object value; return TryGetValue(key, out value) ? Convert.ToInt64(value) : 0; }
    public void SetProperty(string key, object value) { this[key] = value; }
}

public class PlayerAchievement : PDictionary
{
    public PlayerAchievement() { }
    public PlayerAchievement(Dictionary<string, object> data) { foreach (KeyValuePair<string, object> entry in data) this[entry.Key] = entry.Value; }
    public string achievement { get { return GetString("achievement"); } }
    public string description { get { return GetString("description"); } }
    public bool HasUserUnlocked { get { return ContainsKey("unlocked") && (bool)this["unlocked"]; } }
}

public class PAchievementOptions
{
    public string playerid;
}

public class PResponse
{
    public bool success;
}

public class ServerException : Exception
{
    public ServerException(string message, Exception inner) : base(message, inner) { }
}
