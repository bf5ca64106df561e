/*
 * Checks the game's rules and error paths by running scenarios on top of GameTest. Each test seeds
 * PlayerPrefs or GameDataSetting statics, optionally logs in, loads a scene or calls the code
 * directly, then drives clicks, frames or contacts. It then asserts on the resulting statics,
 * prefs, UI text, the log, the cloud data or the unlocked achievements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void GetDataReadsTheFiveValuesInOrderOrSavesTheCurrentOnes()
    {
        LogIn("Alice");
        // While saving is unreachable, GetData must log "No Data returned" exactly once.
        Idnet.I.SaveUnreachable = true;
        GameDataSetting.GetData();
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("No Data returned"));
        Idnet.I.SaveUnreachable = false;

        // With nothing posted yet, GetData saves the current values, so cloud data holds level 4
        // and star 2, with defaults in between.
        GameDataSetting.level = 4;
        GameDataSetting.star = 2;
        GameDataSetting.GetData();
        Assert.Equal(new[] { "4", "-1", "0", "0", "2" }, CloudData());

        // The five values are read in the order level, currentLevel, money, levelMoney, star. For
        // example, "7","6","250","40","9" gives level 7, currentLevel 6, money 250, levelMoney 40
        // and star 9.
        Idnet.I.Post("data", new[] { "7", "6", "250", "40", "9" });
        GameDataSetting.GetData();
        Assert.Equal(new[] { 7, 6, 9 }, new[] { GameDataSetting.level, GameDataSetting.currentLevel, GameDataSetting.star });
        Assert.Equal(250f, GameDataSetting.money);
        Assert.Equal(40f, GameDataSetting.levelMoney);
        Frames();
        Assert.Equal(1, Scene);

        // In local mode the posted values are ignored, so level stays at 7.
        GameDataSetting.gameMode = GameDataSetting.MODE.local;
        Idnet.I.Post("data", new[] { "1", "1", "1", "1", "1" });
        GameDataSetting.GetData();
        Assert.Equal(7, GameDataSetting.level);
    }

    [Fact]
    public void LevelSelectionUnlocksUpToTheReachedLevelAndPlaysOnlyAChosenOne()
    {
        // With no login and level 0, the prompt and Lock 1 are shown, and clicking Play without a
        // chosen level leaves scene 1 loaded.
        PlayerPrefs.SetInt("level", 0);
        PlayerPrefs.SetInt("currentLevel", -1);
        Load(1);
        Assert.Equal("SELECT YOUR LEVEL !!!", Find<Text>("Description").text);
        Assert.True(Shown("Lock 1"));
        Scenes.Click("Play");
        Frames();
        Assert.Equal(1, Scene);

        // After login, GameDataSetting.level 4 takes precedence over the stored prefs level 1.
        // Locks up to 4 open, Lock 5 stays shown, prefs currentLevel stays -1, and the cloud
        // receives "4","4","0","400","0".
        LogIn("Alice");
        GameDataSetting.level = 4;
        PlayerPrefs.SetInt("level", 1);
        Load(1);
        Assert.False(Shown("Lock 4"));
        Assert.True(Shown("Lock 5"));
        Assert.Equal(-1, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(new[] { "4", "4", "0", "400", "0" }, CloudData());
    }

    [Fact]
    public void CountdownPadsSecondsAndShowsMinutesOnlyWhenThereAreAny()
    {
        GameDataSetting.currentLevel = 1;
        Load(4);
        Scenes.Click("Start");
        // With a minute or more left, the timer reads minutes and zero-padded seconds, as in "1 :
        // 05". Below a minute it shows only the padded seconds, as in "09".
        Frames(1, 54.5f);
        Assert.Equal("1 : 05", Find<Text>("Timer").text);
        Frames(1, 56f);
        Assert.Equal("09", Find<Text>("Timer").text);
    }

    [Fact]
    public void AchievementsNeedTheirLevelTimeAndSpeed()
    {
        LogIn("Alice");
        GameDataSetting.level = 2;
        // Only CL1 unlocks for level 2 at these values. The 61 second time reaches the leaderboard
        // as 61000.
        CompleteLevel(2, 61f, 79f);
        Assert.Equal(new[] { "CL1" }, Unlocked());
        Idnet.I.Leaderboard("level 2");
        Assert.Contains("1. Alice 61000", log.ToString());
    }

    [Fact]
    public void ProgressAdvancesTheCurrentLevelAndStopsAtTen()
    {
        // Offline, finishing level 2 while the reached level is 5 moves currentLevel to 3 and
        // leaves level alone. At level 10 neither value moves.
        PlayerPrefs.SetInt("level", 5);
        PlayerPrefs.SetInt("currentLevel", 2);
        GameDataSetting.level = 5;
        CompleteLevel(2);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));

        PlayerPrefs.SetInt("level", 10);
        PlayerPrefs.SetInt("currentLevel", 10);
        GameDataSetting.level = 10;
        CompleteLevel(10);
        Assert.Equal(10, PlayerPrefs.GetInt("level"));
        Assert.Equal(10, PlayerPrefs.GetInt("currentLevel"));

        // The same advance and cap apply to GameDataSetting when logged in.
        LogIn("Alice");
        GameDataSetting.level = 5;
        CompleteLevel(2);
        Assert.Equal(5, GameDataSetting.level);
        Assert.Equal(3, GameDataSetting.currentLevel);
        GameDataSetting.level = 10;
        CompleteLevel(10);
        Assert.Equal(10, GameDataSetting.level);
        Assert.Equal(10, GameDataSetting.currentLevel);
    }

    [Fact]
    public void BombsCountDownToTheRobberOrTheEnd()
    {
        GameObject first = null, second = null;
        // Two bombs are chained with the second hidden, the police car targets both, and the
        // robber AI is switched off.
        Load(4, () =>
        {
            first = Bomb("First bomb");
            second = Bomb("Second bomb");
            second.SetActive(false);
            first.GetComponent<V_BomChain>().m_goNextTargets = new[] { second };
            GameObject.Find("Police car").GetComponent<PoliceChase>().m_goBooms = new[] { first, second };
            GameObject.Find("Robber").GetComponent<SAICSmartAICar>().enabled = false;
        });
        Scenes.Click("Start");
        // Each hit destroys its bomb. The first hit reveals the next bomb, and the last hit in the
        // chain re-enables the robber without completing the level.
        Contact("Police car", "First bomb");
        Assert.False(first);
        Assert.True(Shown("Second bomb"));
        Contact("Police car", "Second bomb");
        Assert.False(second);
        Assert.True(Find<SAICSmartAICar>("Robber").enabled);
        Assert.False(Shown("Completed panel"));

        PoliceChase chase = Find<PoliceChase>("Police car");
        // With no AITarget, hitting the only bomb completes the level instead.
        Scenes.Set(chase, ("AITarget", null));
        chase.m_goBooms = new[] { Bomb("Last bomb") };
        Contact("Police car", "Last bomb");
        Assert.True(Shown("Completed panel"));
        Assert.True(Shown("completed"));
    }

    /// <summary>
    /// Builds a "boom"-tagged object with a collider and an empty next-target chain.
    /// </summary>
    static GameObject Bomb(string name)
    {
        GameObject bomb = new GameObject(name) { tag = "boom" };
        bomb.AddComponent<Collider>();
        bomb.AddComponent<V_BomChain>().m_goNextTargets = new GameObject[0];
        return bomb;
    }

    [Fact]
    public void PlaytomicDataRejectsValuesOfAnotherType()
    {
        // Values of the wrong type throw InvalidCastException, and a missing date falls back to
        // roughly the current time.
        Assert.Throws<InvalidCastException>(() => new PlayerAward(new Dictionary<string, object> { { "date", 86400 } }));
        Assert.Throws<InvalidCastException>(() => PlaytomicLegacyUtil.HashtableToDictionary<string, int>(new Hashtable { { "CL1", "one" } }));
        PlayerAward undated = new PlayerAward(new Dictionary<string, object>());
        Assert.False(undated.ContainsKey("date"));
        Assert.True(DateTime.Now - undated.date < TimeSpan.FromMinutes(1));
    }
}
