// The start: does the engine's part for one playthrough, from the main menu to the next level's
// briefing, and clicks as a player would. With a nickname it logs in to online save, without one it
// plays a local save. What it prints is the game's own log and state.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

static class Program
{
    const float FrameSeconds = 1f / 60f;

    static void RunUntilScene(int scene)
    {
        while (SceneManager.GetActiveScene().buildIndex != scene) EngineHost.Frame(FrameSeconds);
        for (int frame = 0; frame < 10; frame++) EngineHost.Frame(FrameSeconds);
        Console.WriteLine("== scene " + scene);
    }

    static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static void Main(string[] args)
    {
        string nickname = args.Length > 0 ? args[0] : null;
        EngineHost.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
        RunUntilScene(0);
        Scenes.Click("Play");
        RunUntilScene(14);
        Console.WriteLine("Save selection shows: " + Shown("Online save"));
        if (nickname != null)
        {
            Idnet.I.LoginUserName = nickname;
            Scenes.Click("Login");
        }
        else
        {
            Scenes.Click("Local mode");
        }
        RunUntilScene(1);
        Console.WriteLine("Level selection shows: " + Shown("Description"));
        Scenes.Click("Play");
        RunUntilScene(2);
        RunUntilScene(GameDataSetting.currentLevel + 3);
        Console.WriteLine("Briefing: " + Shown("Mission"));
        Scenes.Click("Start");
        GameObject.Find("Police car").GetComponent<CarController>().CurrentSpeed = 90f;
        for (int frame = 0; frame < 300; frame++) EngineHost.Frame(FrameSeconds);
        Console.WriteLine("Timer shows: " + Shown("Timer"));
        GameObject.Find("Police car").SendMessage("OnTriggerEnter", GameObject.Find("Robber").GetComponent<Collider>());
        EngineHost.Frame(FrameSeconds);
        if (nickname != null)
        {
            Console.WriteLine("Progress (online save): level " + GameDataSetting.level + ", current level " + GameDataSetting.currentLevel
                + ", money " + GameDataSetting.money + ", stars " + GameDataSetting.star);
            Idnet.I.ShowLeaderboard("level 1");
            Idnet.I.ListAchievements();
        }
        else
        {
            Console.WriteLine("Progress (local save): level " + PlayerPrefs.GetInt("level") + ", current level " + PlayerPrefs.GetInt("currentLevel")
                + ", money " + PlayerPrefs.GetInt("money") + ", stars " + PlayerPrefs.GetInt("star"));
        }
        Scenes.Click("Next level");
        RunUntilScene(2);
        RunUntilScene(GameDataSetting.currentLevel + 3);
        Console.WriteLine("Briefing: " + Shown("Mission"));
    }
}
