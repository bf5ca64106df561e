using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// One test for each job of ../shared/jobs.md, numbered as there.
public class JobTests : GameTest
{
    [Fact]
    public void Job01_MainMenuOpensAndChecksTheSite()
    {
        // A zero time scale is left over on purpose, so the check below proves the main menu sets
        // it back to 1.
        Time.timeScale = 0f;
        Load(0);
        Idnet.I.RequireAppId();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Blacklist notice"));

        // Once the page's host is on the blacklist, the menu must be replaced by the notice.
        Application.absoluteURL = "https://games.copycat.example/police";
        Idnet.I.BlacklistedUrlsList.Add("copycat.example");
        Load(0);
        Assert.True(Shown("Blacklist notice"));
        Assert.False(Shown("Menu"));

        // An address that can't be parsed must not block the menu; the log must still show that an
        // exception was printed.
        Application.absoluteURL = "not an address";
        Load(0);
        Assert.True(Shown("Menu"));
        Assert.Contains("ListDictionaryInternal", log.ToString());
    }

    [Fact]
    public void Job02_MainMenuButtons()
    {
        Load(0);
        V_SceneMainMenu menu = Find<V_SceneMainMenu>("Main menu");
        // How to play goes to scene 3, while Play on the menu goes to save selection, scene 14,
        // not straight to a level.
        menu.ButtonClick_HowToPlay();
        Frames();
        Assert.Equal(3, Scene);

        Load(0);
        Scenes.Click("Play");
        Frames();
        Assert.Equal(14, Scene);

        Load(0);
        menu = Find<V_SceneMainMenu>("Main menu");
        menu.ButtonClick_Website();
        menu.ButtonClick_RateApp();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", log.ToString());
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=", log.ToString());
        // The leaderboard button toggles the board, so a second call hides it.
        menu.btnMenuLeaderboard();
        Assert.True(Shown("Leaderboard board"));
        menu.btnMenuLeaderboard();
        Assert.False(Shown("Leaderboard board"));

        // Alice posts a time and unlocks CL1 first, so the level 2 board and the achievements
        // panel have an entry to print.
        LogIn("Alice");
        Leaderboards.PostTime(9000, "level 2");
        LoginIdNet.UnlockAchievementCallbackExampleCode("CL1", "ACHIEVEMENT_KEY_CL1");
        Idnet.I.TimerLeaderboard = false;
        // Showing a level board must set TimerLeaderboard again; it was cleared just before so the
        // check means something.
        menu.btnMenuShowLeaderboardLV(2);
        Assert.True(Idnet.I.TimerLeaderboard);
        Assert.Contains("Leaderboard level 2" + Environment.NewLine + "1. Alice 9000", log.ToString());
        Frames();
        Assert.False(Shown("Achievements panel"));
        // The panel only appears after a frame, which is why a frame runs before each check.
        menu.btnMenuAchievement();
        Frames();
        Assert.True(Shown("Achievements panel"));
        Assert.Contains("Achievement CL1", log.ToString());
    }

    [Fact]
    public void Job03_GameDataSeedsPrefsAndFollowsVolume()
    {
        // Only money is set beforehand, so the expected array shows the other keys seeded with
        // defaults while the existing money of 50 is kept.
        PlayerPrefs.SetInt("money", 50);
        Load(0);
        Assert.Equal(new[] { 1, -1, 50, 0, 0, 1 }, Array.ConvertAll(new[] { "level", "currentLevel", "money", "levelMoney", "star", "volume" }, PlayerPrefs.GetInt));
        // The volume pref is read each frame: setting it to 0 mutes the listener after one frame
        // without any button press.
        PlayerPrefs.SetInt("volume", 0);
        Frames();
        Assert.Equal(0f, AudioListener.volume);
        // AudioOnOff flips the pref from 0 back to 1, and the next frame restores full volume.
        Find<GameDataSetting>("Game data").AudioOnOff();
        Frames();
        Assert.Equal(1, PlayerPrefs.GetInt("volume"));
        Assert.Equal(1f, AudioListener.volume);
        // The game data object must survive the move to save selection.
        Load(14);
        Assert.True(Shown("Game data"));
    }

    [Fact]
    public void Job04_SaveSelection()
    {
        Load(0);
        Load(14);
        Assert.Equal("Login to use online save", Find<Text>("Online save").text);

        // An empty user name makes the login fail, so the user stays logged out and the login
        // panel stays open.
        Idnet.I.LoginUserName = "";
        Scenes.Click("Login");
        Frames();
        Assert.False(Idnet.User.LoggedIn());
        Assert.True(Shown("Login panel"));

        // Level 2 is set before logging in, and the cloud data is expected to hold it right after
        // the click, before any frame runs; the scene change to level select comes only with the
        // next frame.
        GameDataSetting.level = 2;
        Idnet.I.LoginUserName = "Alice";
        Scenes.Click("Login");
        Assert.Equal(GameDataSetting.MODE.online, GameDataSetting.gameMode);
        // The five cloud values are level, currentLevel, money, levelMoney and star, in that
        // order.
        Assert.Equal(new[] { "2", "-1", "0", "0", "0" }, CloudData());
        Frames();
        Assert.Equal(1, Scene);

        Load(14);
        Assert.Equal("Welcome Alice", Find<Text>("Online save").text);
        LoginIdNet.ShowNickname();
        Assert.Contains("Welcome: Alice", log.ToString());
        LoginIdNet login = Find<LoginIdNet>("LoginIdNet");
        // Logging out twice in a row must not throw.
        login.LogoutExampleCode();
        login.LogoutExampleCode();
        Assert.False(Idnet.User.LoggedIn());
        Idnet.I.LoginUserName = "Bob";
        // Registering through this call signs Bob in under his login name as the nickname.
        LoginIdNet.RegisterGUIWindowCode();
        Assert.Equal("Bob", Idnet.User.Current.Nickname);

        // Local mode must read the level from player prefs, so 3 here replaces the level 2 set
        // earlier.
        PlayerPrefs.SetInt("level", 3);
        Scenes.Click("Local mode");
        Frames();
        Assert.Equal(GameDataSetting.MODE.local, GameDataSetting.gameMode);
        Assert.Equal(3, GameDataSetting.level);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Job05_LevelSelection()
    {
        Load(0);
        Frames();
        // With level 3 reached, locks 2 and 3 are hidden and lock 4 still shows; the highest
        // unlocked level is preselected with its reward of 300.
        PlayerPrefs.SetInt("level", 3);
        Load(1);
        Assert.False(Shown("Lock 2"));
        Assert.False(Shown("Lock 3"));
        Assert.True(Shown("Lock 4"));
        Assert.Equal("Chase 3: reward 300", Find<Text>("Description").text);
        Assert.Equal(3, GameDataSetting.currentLevel);
        Assert.Equal(300, GameDataSetting.levelMoney);

        // Picking a locked level only changes the description and disables Play; picking level 2
        // enables it again and stores level 2 with its reward of 200 in prefs.
        Scenes.Click("Level 5");
        Assert.Equal("Level 5 is locked", Find<Text>("Description").text);
        Assert.False(Find<Button>("Play").interactable);
        Scenes.Click("Level 2");
        Assert.True(Find<Button>("Play").interactable);
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(200, PlayerPrefs.GetInt("levelMoney"));
        Scenes.Click("Play");
        Frames();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void Job06_LoadingLoadsTheLevelAndGrowsTheBar()
    {
        Load(0);
        Frames();
        // The music object from the main menu is kept so that the loading scene can be seen
        // destroying it.
        GameObject music = MusicBackground.self.gameObject;
        PlayerPrefs.SetInt("currentLevel", 2);
        Load(2);
        Assert.False(music);
        Assert.Equal("1%", Find<Text>("Percent").text);
        // After the first frame the bar reads 1%; 98 more frames bring it to 94%, so the bar's
        // width is 400 × 0.94 = 376.
        Frames(98);
        Assert.Equal("94%", Find<Text>("Percent").text);
        Assert.Equal(400 * 0.94f, Find<RectTransform>("Progress").sizeDelta.x, 2);
        // Three more frames finish loading, and the scene is currentLevel 2 + 3 = 5.
        Frames(3);
        Assert.Equal(5, Scene);

        Load(0);
        Frames();
        LogIn("Alice");
        // When logged in online, the static currentLevel 7 is used, and 101 frames later scene 7 +
        // 3 = 10 is active.
        GameDataSetting.currentLevel = 7;
        Load(2);
        Frames(101);
        Assert.Equal(10, Scene);
    }

    [Fact]
    public void Job07_BriefingAndTimer()
    {
        HashSet<string> briefings = new HashSet<string>();
        // Every level's briefing text must be different, so the set must end with ten entries.
        for (int level = 1; level <= 10; level++)
        {
            GameDataSetting.currentLevel = level;
            Load(level + 3);
            briefings.Add(Find<Text>("Mission").text);
        }
        Assert.Equal(10, briefings.Count);
        Assert.Contains("Terrorist have plot 4 bombs in 4 different places in city, you have to decide the best possible route from map to defuse them one by one. You will have 1 minute to reach to each place.", briefings);

        // Before Start, time is frozen: a 5 second frame leaves the briefing up and the timer text
        // still null.
        Frames(1, 5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Briefing"));
        Assert.Null(Find<Text>("Timer").text);
        Scenes.Click("Start");
        Assert.False(Shown("Briefing"));
        Assert.True(Find<AudioSource>("Police car").isPlaying);
        Assert.True(Find<V_ChangeLight>("Police car").enabled);
        Assert.Equal(1f, Time.timeScale);
        // The countdown reads 1 : 59 after one second and drops the minutes once below a minute:
        // after 61 seconds it shows 59.
        Frames(1, 1f);
        Assert.Equal("1 : 59", Find<Text>("Timer").text);
        Frames(1, 60f);
        Assert.Equal("59", Find<Text>("Timer").text);
        // Two more minute-long frames run it to 0, which fails the chase, hides the throttle and
        // disables player input.
        Frames(2, 60f);
        Assert.Equal("0", Find<Text>("Timer").text);
        Assert.True(Shown("Failed panel"));
        Assert.False(Shown("Throttle"));
        Assert.False(Find<CarUserControl>("Police car").enabled);
    }

    [Fact]
    public void Job08_ChaseOutcomes()
    {
        // Reaching the robber freezes its body and turns off its AI driver before the completed
        // panel shows.
        CompleteLevel(1);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Find<Rigidbody>("Robber").constraints);
        Assert.False(Find<SAICSmartAICar>("Robber").enabled);
        Assert.True(Shown("Completed panel"));
        Assert.True(Shown("completed"));
        // A second contact after completion must not add another star, which stays at 1.
        Contact("Police car", "Robber");
        Assert.Equal(1, PlayerPrefs.GetInt("star"));

        GameObject destination = null;
        // The destination hook is attached by hand in this scene to check the robber's escape
        // path.
        Load(4, () =>
        {
            destination = new GameObject("Destination");
            destination.AddComponent<Collider>();
            V_ComputerReachDestination reach = GameObject.Find("Robber").AddComponent<V_ComputerReachDestination>();
            reach.m_SAICSmartAICar = GameObject.Find("Robber").GetComponent<SAICSmartAICar>();
            reach.m_cldDestination = destination.GetComponent<Collider>();
            reach.v_SceneGameCanvas = GameObject.Find("Game canvas").GetComponent<V_SceneGameCanvas>();
        });
        Scenes.Click("Start");
        // The robber touching its own collider is ignored; only the destination counts.
        Contact("Robber", "Robber");
        Assert.False(Shown("Failed panel"));
        // Reaching the destination fails the chase, stops the AI and removes the destination
        // component, and a later catch no longer completes the level.
        Contact("Robber", "Destination");
        Assert.True(Shown("Failed panel"));
        Assert.False(Find<SAICSmartAICar>("Robber").enabled);
        Assert.Null(Find<V_ComputerReachDestination>("Robber"));
        Contact("Police car", "Robber");
        Assert.False(Shown("Completed panel"));
    }

    [Fact]
    public void Job09_RewardsOnCompletion()
    {
        Load(0);
        Frames();
        // Prefs and static level both start at 2 so the rewards can be traced: level 2 becomes 3,
        // money 50 + 200 = 250, and star becomes 1.
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("currentLevel", 2);
        PlayerPrefs.SetInt("money", 50);
        PlayerPrefs.SetInt("levelMoney", 200);
        GameDataSetting.level = 2;
        CompleteLevel(2);
        Assert.Equal(new[] { 3, 3, 250, 1 }, Array.ConvertAll(new[] { "level", "currentLevel", "money", "star" }, PlayerPrefs.GetInt));
        Assert.Equal(3, GameDataSetting.level);
        Assert.Equal(3, GameDataSetting.currentLevel);
        Assert.Equal(250f, GameDataSetting.money);
        // Next level goes through the loading scene and lands on level 3, scene 6, after 102
        // frames.
        Scenes.Click("Next level");
        Frames(102);
        Assert.Equal(6, Scene);

        LogIn("Alice");
        GameDataSetting.level = 5;
        GameDataSetting.money = 100;
        GameDataSetting.levelMoney = 300;
        // A catch after 30 seconds is posted as 30000, and a speed of 85 km/h passes the 80 km/h
        // check in CarController, so CL80kmh is unlocked along with the others listed.
        CompleteLevel(5, 30f, 85f);
        Idnet.I.Leaderboard("level 5");
        Assert.Contains("1. Alice 30000", log.ToString());
        Assert.Equal(new[] { "CL1", "CL3", "CL5", "CL60s", "CL80kmh" }, Unlocked());
        // The cloud now holds level 6, currentLevel 6, money 100 + 300 = 400, levelMoney 300 and
        // star 2, the second completion in this test.
        Assert.Equal(new[] { "6", "6", "400", "300", "2" }, CloudData());
        Assert.Equal(6, GameDataSetting.level);
    }

    [Fact]
    public void Job10_InGameButtons()
    {
        // The HUD fields are set by name before the scene's first frame, so they must already show
        // the saved money and stars.
        PlayerPrefs.SetInt("money", 120);
        PlayerPrefs.SetInt("star", 4);
        Load(15, () =>
        {
            M_SceneBase scene = new GameObject("Hud").AddComponent<M_SceneBase>();
            Scenes.Set(scene, ("moneyText", Scenes.Text("Money")), ("starText", Scenes.Text("Stars")));
        });
        Assert.Equal("120", Find<Text>("Money").text);
        Assert.Equal("4", Find<Text>("Stars").text);

        Load(0);
        Frames();
        // The music button mutes and saves volume 0, shows the first sprite, and a second click
        // restores volume 1 and the second sprite.
        Scenes.Click("Music");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("volume"));
        V_SceneMainMenu menu = Find<V_SceneMainMenu>("Main menu");
        Assert.Same(menu.m_sprBackgroundMusics[0], Find<Image>("Music").sprite);
        Scenes.Click("Music");
        Assert.Equal(1, PlayerPrefs.GetInt("volume"));
        Assert.Same(menu.m_sprBackgroundMusics[1], Find<Image>("Music").sprite);

        GameDataSetting.currentLevel = 3;
        Load(6);
        V_SceneGameCanvas canvas = Find<V_SceneGameCanvas>("Game canvas");
        Scenes.Click("Start");
        // Pause stops time and plays the click sound; a second call resumes.
        canvas.ButtonClick_Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find<AudioSource>("New Game Object").isPlaying);
        canvas.ButtonClick_Pause();
        Assert.Equal(1f, Time.timeScale);
        // These buttons print the current level's board and raise the game panel's static flag.
        canvas.btnShowLeaderboard();
        canvas.btnShowAchievement();
        Assert.True(PanelGame.showPanel);
        Assert.Contains("Leaderboard level 3", log.ToString());

        // Each button is paired by index with the scene it must open: 0 main menu, 1 level select,
        // 2 loading, 6 retry of level 3, 14 save selection.
        Action<V_SceneGameCanvas>[] buttons = { c => c.ButtonClick_MainMenu(), c => c.ButtonClick_LevelSelect(), c => c.ButtonClick_NextLevel(), c => c.ButtonClick_Retry(), c => c.ButtonClick_SaveSelection() };
        int[] scenes = { 0, 1, 2, 6, 14 };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Leftover click sound objects are removed first, so the check after each click proves
            // that button made its own sound.
            Load(6);
            while (Shown("New Game Object")) UnityEngine.Object.Destroy(GameObject.Find("New Game Object"));
            buttons[i](Find<V_SceneGameCanvas>("Game canvas"));
            Assert.True(Shown("New Game Object"));
            Frames();
            Assert.Equal(scenes[i], Scene);
        }
        // After the last level, Next level returns to level select instead of loading another
        // level.
        Load(6);
        GameDataSetting.currentLevel = 10;
        Scenes.Click("Next level");
        Frames();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Job11_Tutorial()
    {
        V_SceneHowToPlay tutorial = null;
        // The tutorial scene gets the level 1 scene built into it, so the tutorial can drive its
        // game canvas and briefing.
        Load(3, () =>
        {
            Scenes.Build(4);
            tutorial = new GameObject("Tutorial").AddComponent<V_SceneHowToPlay>();
            tutorial.v_SceneGameCanvas = GameObject.Find("Game canvas").GetComponent<V_SceneGameCanvas>();
            tutorial.m_goHints = new GameObject[15];
            for (int i = 0; i < 15; i++) tutorial.m_goHints[i] = new GameObject("Hint " + i);
            tutorial.m_txtTutorial = Scenes.Text("Tutorial text");
            tutorial.m_btnNextTutorial = Scenes.Button("Next", null);
            tutorial.m_btnThrottle = Scenes.Button("Throttle button", null);
            tutorial.m_btnBrake = Scenes.Button("Brake button", null);
            tutorial.m_btnTurnLeft = Scenes.Button("Left", null);
            tutorial.m_btnTurnRight = Scenes.Button("Right", null);
            tutorial.m_btnBackgroundMusic = Scenes.Button("Music button", null);
            tutorial.m_btnPause = Scenes.Button("Pause", null);
            tutorial.m_btnResume = Scenes.Button("Resume", null);
        });
        Assert.True(Shown("Hint 0"));
        Assert.False(Shown("Hint 1"));
        // Next moves from hint 0 to hint 1; four GoToNextHint calls then reach hint 5, where the
        // control steps start.
        Scenes.Click("Next");
        Assert.True(Shown("Hint 1"));
        for (int i = 1; i < 5; i++) tutorial.GoToNextHint();
        // Hints 5 to 13 each wait for one control, and a null entry is a hint that moves on only
        // through GoToNextHint.
        string[] controls = { "Throttle button", "Brake button", "Left", "Right", null, "Music button", "Pause", "Resume", "Next" };
        for (int i = 0; i < controls.Length; i++)
        {
            Assert.True(Shown("Hint " + (5 + i)));
            if (controls[i] == null)
            {
                tutorial.GoToNextHint();
                continue;
            }
            // One click must advance exactly one hint, and clicking the same control again must
            // not advance further.
            Scenes.Click(controls[i]);
            Assert.True(Shown("Hint " + (6 + i)));
            // The last click on Next ends the tutorial and opens the briefing, so a second Next
            // click here would close it early.
            if (i == controls.Length - 1) break;
            Scenes.Click(controls[i]);
            Assert.True(Shown("Hint " + (6 + i)));
        }
        Assert.True(Shown("Briefing"));
        Assert.StartsWith("Well done", Find<Text>("Tutorial text").text);
        // Next now closes the briefing and starts time.
        Scenes.Click("Next");
        Assert.False(Shown("Briefing"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job12_ComputerChaser()
    {
        V_ComputerChaser chaser = null;
        Load(15, () =>
        {
            chaser = new GameObject("Chaser").AddComponent<V_ComputerChaser>();
            // The agent must head for the player's position, and each wheel is placed at its
            // collider lowered by the suspension distance: y 1 − 0.25 = 0.75.
            chaser.agent = chaser.gameObject.AddComponent<NavMeshAgent>();
            chaser.rigid = chaser.gameObject.AddComponent<Rigidbody>();
            chaser.m_goPlayer = new GameObject("Player");
            chaser.m_goPlayer.transform.position = new Vector3(10, 0, 5);
            WheelCollider[] colliders = new WheelCollider[4];
            Transform[] wheels = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                colliders[i] = new GameObject("Wheel collider " + i).AddComponent<WheelCollider>();
                colliders[i].transform.position = new Vector3(i, 1, 0);
                colliders[i].suspensionDistance = 0.25f;
                wheels[i] = new GameObject("Wheel " + i).transform;
            }
            chaser.FrontLeftWheelCollider = colliders[0];
            chaser.FrontRightWheelCollider = colliders[1];
            chaser.RearLeftWheelCollider = colliders[2];
            chaser.RearRightWheelCollider = colliders[3];
            chaser.FrontLeftWheelTransform = wheels[0];
            chaser.FrontRightWheelTransform = wheels[1];
            chaser.RearLeftWheelTransform = wheels[2];
            chaser.RearRightWheelTransform = wheels[3];
        });
        Assert.Equal(new Vector3(10, 0, 5), chaser.agent.destination);
        for (int i = 0; i < 4; i++) Assert.Equal(new Vector3(i, 0.75f, 0), GameObject.Find("Wheel " + i).transform.position);
    }

    [Fact]
    public void Job13_ClickSound()
    {
        // Playing the click sound creates an object with a playing audio source.
        Load(15, () => new GameObject("Button").AddComponent<AudioButton>());
        Find<AudioButton>("Button").PlayAudio();
        Assert.True(Find<AudioSource>("New Game Object").isPlaying);
        // The sound object must survive the scene load, still exist about 1.5 s later and be gone
        // after about 2.5 s.
        Load(15);
        Frames(1, 1.5f);
        Assert.True(Shown("New Game Object"));
        Frames(1, 1f);
        Assert.False(Shown("New Game Object"));
    }

    [Fact]
    public void Job14_Radio()
    {
        GameDataSetting.currentLevel = 1;
        Load(4);
        // The camera's position is the one the test expects to be copied onto the Move object.
        Find<Camera>("Main Camera").transform.position = new Vector3(3, 4, 5);
        Frames(1, 5f);
        Assert.False(Shown("Move"));
        Scenes.Click("Start");
        // Move appears only about 3 seconds after Start, at the camera's position.
        Frames(1, 3.1f);
        Assert.Equal(new Vector3(3, 4, 5), GameObject.Find("Move").transform.position);
        Radio radio = Find<Radio>("Police car");
        // Calling Completed twice must not fail; after the completed object is removed, 1.8 s of
        // frames take Move away again.
        radio.Completed();
        radio.Completed();
        UnityEngine.Object.Destroy(GameObject.Find("completed"));
        Assert.False(Shown("completed"));
        Frames(3, 0.6f);
        Assert.False(Shown("Move"));
    }

    [Fact]
    public void Job15_Music()
    {
        Load(0);
        Frames();
        // The first music object must survive into save selection; on returning to the main menu
        // it is gone while MusicBackground.self still holds a live one.
        MusicBackground first = MusicBackground.self;
        Load(14);
        Assert.True(first);
        Load(0);
        Frames();
        Assert.False(first);
        Assert.True(MusicBackground.self);

        // The sound button shows the second sprite at volume 1 and switches to the first one a
        // frame after volume becomes 0.
        Sprite[] sprites = { new Sprite(), new Sprite() };
        Load(15, () =>
        {
            GameObject button = new GameObject("Sound");
            button.AddComponent<Button>();
            button.AddComponent<UpdateAudio>().m_sprBackgroundMusics = sprites;
        });
        Assert.Same(sprites[1], Find<Image>("Sound").sprite);
        PlayerPrefs.SetInt("volume", 0);
        Frames();
        Assert.Same(sprites[0], Find<Image>("Sound").sprite);
    }

    [Fact]
    public void Job16_PoliceLights()
    {
        Load(4);
        // Both lights are on before Start; after Start they alternate about every 0.2 s, red off
        // with blue on, then the reverse.
        Frames(1, 1f);
        Assert.True(Shown("Red light") && Shown("Blue light"));
        Scenes.Click("Start");
        Frames(1, 0.05f);
        Frames(1, 0.21f);
        Assert.False(Shown("Red light"));
        Assert.True(Shown("Blue light"));
        Frames(1, 0.21f);
        Assert.True(Shown("Red light"));
        Assert.False(Shown("Blue light"));

        // On an object without the police car's parts, the light component must be gone after the
        // first frame.
        Load(15, () => new GameObject("Dark").AddComponent<V_ChangeLight>());
        Assert.Null(Find<V_ChangeLight>("Dark"));
    }

    [Fact]
    public void Job17_PanelsFollowTheirFlags()
    {
        // Both panels start hidden and follow their static showPanel flags on the next frame.
        Load(15, () =>
        {
            Scenes.Set(new GameObject("Game panel").AddComponent<PanelGame>(), ("Panel", Scenes.Object("Game board")));
            Scenes.Set(new GameObject("Login").AddComponent<V_loginScene>(), ("Panel", Scenes.Object("Login board")));
        });
        Assert.False(Shown("Game board"));
        Assert.False(Shown("Login board"));
        PanelGame.showPanel = true;
        V_loginScene.showPanel = true;
        Frames();
        Assert.True(Shown("Game board"));
        Assert.True(Shown("Login board"));
    }

    [Fact]
    public void Job18_WebsiteButtons()
    {
        Action buttons = () =>
        {
            GameObject y8 = new GameObject("Y8");
            y8.AddComponent<Button>();
            y8.AddComponent<Y8Website>();
            new GameObject("Idnet").AddComponent<IdnetWebsite>();
        };
        // On the Y8 site the Y8 button is disabled and its pointer trigger opens nothing.
        Application.absoluteURL = "https://www.y8.com/games/police";
        Load(0, buttons);
        Assert.False(Find<Button>("Y8").interactable);
        Find<EventTrigger>("Y8").triggers[0].callback.Invoke(new PointerEventData());
        Assert.DoesNotContain("OpenURL", log.ToString());

        // Elsewhere the button is enabled, and both website triggers open their sites.
        Application.absoluteURL = "https://games.example.org/police";
        Load(0, buttons);
        Assert.True(Find<Button>("Y8").interactable);
        Find<EventTrigger>("Y8").triggers[0].callback.Invoke(new PointerEventData());
        Assert.Contains("OpenURL http://y8.com", log.ToString());
        Find<EventTrigger>("Idnet").triggers[0].callback.Invoke(new PointerEventData());
        Assert.Contains("OpenURL http://id.net", log.ToString());
    }

    [Fact]
    public void Job19_Achievements()
    {
        Load(15, () => new GameObject("Achievements").AddComponent<Achievements>().inform = Scenes.Object("Notice", false));
        Achievements achievements = Find<Achievements>("Achievements");
        // Without a login, the custom achievements call fails with a NullReferenceException, and
        // the list call shows the notice.
        Idnet.I.Initialize("app", false);
        achievements.CustomAchievements();
        Assert.Contains("NullReferenceException", log.ToString());
        achievements.ListAchievementsExampleCode();
        Assert.True(Shown("Notice"));

        LogIn("Alice");
        // Once logged in but before anything is unlocked, the call reports that no achievements
        // are set up.
        achievements.CustomAchievements();
        Assert.Contains("Developer has not setup any achievements.", log.ToString());
        Achievements.UnlockAchievementCallbackExampleCode("CL1", "ACHIEVEMENT_KEY_CL1");
        Assert.Contains("Achievement unlocked sucessfully: \nCL1\nACHIEVEMENT_KEY_CL1", log.ToString());
        // Bob's unlock of CL3 is per user, so for Alice CL3 is still locked while CL1 is unlocked,
        // out of two achievements in all.
        LogIn("Bob");
        Achievements.UnlockAchievementCallbackExampleCode("CL3", "ACHIEVEMENT_KEY_CL3");
        LogIn("Alice");
        achievements.CustomAchievements();
        Assert.Equal(new[] { "CL1" }, Achievements.UnLockedAchievements.Keys);
        Assert.Equal(new[] { "CL3" }, Achievements.LockedAchievements.Keys);
        Assert.Equal(2, Idnet.User.Current.Achievements.Count);
        // With Alice's achievements loaded, the list hides the notice and prints only her unlocked
        // ones.
        achievements.ListAchievementsExampleCode();
        Assert.False(Shown("Notice"));
        Assert.Contains("Achievement CL1", log.ToString());
        Assert.DoesNotContain("Achievement CL3", log.ToString());
    }

    [Fact]
    public void Job20_Leaderboards()
    {
        // Lower times rank first and each player keeps only the best: Bob's 50000 doesn't replace
        // his 30000, which places him ahead of Alice's 42000.
        LogIn("Alice");
        Leaderboards.PostTime(42000, "level 3");
        LogIn("Bob");
        Leaderboards.PostTime(30000, "level 3");
        Leaderboards.PostTime(50000, "level 3");
        Leaderboards.Leaderboard("level 3");
        Assert.Contains("1. Bob 30000" + Environment.NewLine + "2. Alice 42000", log.ToString());
    }

    [Fact]
    public void Job21_SpeechBubble()
    {
        // An orthographic camera at z −10 looking at a target at (1, 2, 0) must place the bubble
        // at screen point (712, 504).
        Load(15, () =>
        {
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            camera.orthographic = true;
            camera.transform.position = new Vector3(0, 0, -10);
            V_SpeechBubblePositionToScreen bubble = new GameObject("Bubble").AddComponent<V_SpeechBubblePositionToScreen>();
            bubble.m_Camera = camera;
            bubble.m_trfTarget = new GameObject("Robber").transform;
            bubble.m_trfTarget.position = new Vector3(1, 2, 0);
        });
        Vector3 screen = GameObject.Find("Bubble").transform.position;
        Assert.Equal(712f, screen.x, 2);
        Assert.Equal(504f, screen.y, 2);
    }

    [Fact]
    public void Job22_PlaytomicData()
    {
        // The date is given in seconds since the Unix epoch: 86400 seconds is one day later, and
        // the nested dictionary fills the awarded achievement.
        PlayerAward award = new PlayerAward(new Dictionary<string, object>
        {
            { "date", 86400.0 },
            { "awarded", new Dictionary<string, object> { { "achievement", "CL1" } } },
            { "playername", "Alice" },
            { "awards", 3L },
        });
        Assert.Equal(new DateTime(1970, 1, 2), award.date);
        Assert.Equal("CL1", award.awarded.achievement);
        Assert.Equal("Alice", award.playername);
        Assert.Equal(3L, award.awards);

        // Values from an untyped Hashtable must come back typed by key.
        Hashtable table = new Hashtable { { "CL1", 1 }, { "CL3", 3 } };
        Assert.Equal(3, PlaytomicLegacyUtil.HashtableToDictionary<string, int>(table)["CL3"]);

        // The exception must keep the given cause as its inner exception.
        Exception cause = new TimeoutException();
        Assert.Same(cause, new PlaytomicException("no answer", cause).InnerException);
    }

    /// <summary>
    /// Records both the callbacks given to the base State and its own overrides into one list, so
    /// the call order can be checked.
    /// </summary>
    class RecordingState : State
    {
        public readonly List<string> calls;
        public RecordingState(List<string> calls, bool withCallbacks)
            : base(withCallbacks ? () => calls.Add("enter") : null, withCallbacks ? () => calls.Add("update") : null, withCallbacks ? () => calls.Add("exit") : null)
        {
            this.calls = calls;
        }
        protected override void Enter() { calls.Add("Enter"); }
        protected override void Update() { calls.Add("Update"); }
        protected override void Exit() { calls.Add("Exit"); }
    }

    [Fact]
    public void Job23_StateRunsCallbacksFirst()
    {
        List<string> calls = new List<string>();
        // Each phase runs its callback before the override; with null callbacks, only the override
        // runs.
        RecordingState state = new RecordingState(calls, true);
        state.StateEnter();
        state.StateUpdate();
        state.StateExit();
        Assert.Equal(new[] { "enter", "Enter", "update", "Update", "exit", "Exit" }, calls);
        calls.Clear();
        new RecordingState(calls, false).StateEnter();
        Assert.Equal(new[] { "Enter" }, calls);
    }

    [Fact]
    public void Job24_SelfRemoval()
    {
        // The first object must be gone after about 1.1 s but not at 0.9 s; the second lasts past
        // 1.1 s and is gone by about 2.1 s.
        Load(15, () =>
        {
            new GameObject("One second").AddComponent<DestroyAfterSecond>();
            new GameObject("Two seconds").AddComponent<DestroyObjectAfterSecond>();
        });
        Frames(1, 0.9f);
        Assert.True(Shown("One second"));
        Frames(1, 0.2f);
        Assert.False(Shown("One second"));
        Assert.True(Shown("Two seconds"));
        Frames(1, 1f);
        Assert.False(Shown("Two seconds"));
    }
}
