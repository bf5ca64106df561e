using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// The stand-ins hold static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on a new engine, a new id.net and a new game process; the scenes are built as
// the example builds them.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        EngineHost.Reset();
        Idnet.Reset();
        EngineHost.SceneBuilder = Scenes.Build;
        GameDataSetting.level = 1;
        GameDataSetting.currentLevel = -1;
        GameDataSetting.money = 0;
        GameDataSetting.levelMoney = 0;
        GameDataSetting.star = 0;
        GameDataSetting.gameMode = GameDataSetting.MODE.none;
        MusicBackground.self = null;
        Console.SetOut(log);
    }

    public void Dispose() { Console.SetOut(console); }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    protected static void Frames(int count = 1, float seconds = 1f / 60f)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(seconds);
    }

    // Loads a scene and runs its first frame; `extra` adds objects to the example's scene.
    protected static void Load(int scene, Action extra = null)
    {
        EngineHost.SceneBuilder = index => { Scenes.Build(index); if (extra != null) extra(); };
        SceneManager.LoadScene(scene);
        Frames();
    }

    protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static void LogIn(string name, bool online = true)
    {
        Idnet.I.LoginUserName = name;
        Idnet.I.LoginRegister(e => { });
        if (online) GameDataSetting.gameMode = GameDataSetting.MODE.online;
    }

    protected static string[] CloudData()
    {
        string[] data = null;
        Idnet.I.Get<string[]>("data", (pair, e) => data = pair.Value);
        return data;
    }

    protected static void Contact(string name, string other)
    {
        GameObject.Find(name).SendMessage("OnTriggerEnter", Find<Collider>(other));
    }

    // Plays a level from its briefing: the police car reaches the robber after `seconds`.
    protected static void CompleteLevel(int level, float seconds = 10f, float speed = 0f)
    {
        GameDataSetting.currentLevel = level;
        Load(level + 3);
        Find<CarController>("Police car").CurrentSpeed = speed;
        Scenes.Click("Start");
        Frames(1, seconds);
        Contact("Police car", "Robber");
    }

    protected static List<string> Unlocked()
    {
        List<string> names = new List<string>();
        Playtomic.Achievements.List(new PAchievementOptions { playerid = Idnet.User.Current.Pid }, (list, response) =>
        {
            foreach (PlayerAchievement achievement in list) if (achievement.HasUserUnlocked) names.Add(achievement.achievement);
        });
        return names;
    }

}
