/*
 * Runs a timed chase level. Start freezes time and shows the mission panel, StartGame removes that
 * panel, starts the PoliceChase and resumes time, and Update then counts down while showing the
 * time left. When time runs out, Update shows the failed panel, while ShowPanelCompleted shows the
 * completed panel and records progress. A static gameover flag lets only the first of these two
 * outcomes take effect per scene load. Online, completion posts the elapsed time under "level N",
 * unlocks achievements and saves through SetData; otherwise it updates PlayerPrefs and reloads the
 * statics from them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;


public class V_SceneGameCanvas : M_SceneBase
{
    /// <summary>
    /// Static, so Awake must reset it for each new scene instance.
    /// </summary>
    static bool gameover;

    //---------------------------------------------------------------------------------------------------
    public PoliceChase m_PoliceChase;

    private float missionTime;

    void Awake()
    {
        gameover = false;

        // Parallel arrays: element i of achievements pairs with element i of achievementKeys when
        // unlocking.
        achievements = new string[] {
            "CL1", "CL3", "CL5", "CL60s", "CL80kmh"
        };

        achievementKeys = new string[] {
            "ACHIEVEMENT_KEY_CL1","ACHIEVEMENT_KEY_CL3","ACHIEVEMENT_KEY_CL5","ACHIEVEMENT_KEY_CL60S","ACHIEVEMENT_KEY_CL80KMH"
        };
    }
    string[] achievements;
    string[] achievementKeys;
    string idName;
    //---------------------------------------------------------------------------------------------------

    [SerializeField]
    CarController mcar;

    public void Start()
    {
        // Time stays frozen until StartGame sets the scale back to 1.
        Time.timeScale = 0.0f;
        idName = "level " + GameDataSetting.currentLevel.ToString();
        Debug.Log(idName);
        if (Idnet.User.LoggedIn())
        {

        }

        // Keeps the starting duration so that completion can work out the elapsed time.
        missionTime = m_iTimeLeft;
        Resources.UnloadUnusedAssets();
		
        m_goPanelMissionInformation.SetActive( true );
    }

    [SerializeField]
    private Text M_Time;
    [SerializeField]
    private float m_iTimeLeft = 0.0f;

    void Update()
    {
        if( m_iTimeLeft > 0.0f )
        {
            // Counting starts only once the mission panel has been destroyed, because a destroyed
            // Unity object tests as false.
            if( ! m_goPanelMissionInformation )
            {
                m_iTimeLeft -= Time.deltaTime;

                // Example: 75.4 seconds left shows "1 : 15", while 8.2 seconds shows "08", since
                // the minutes part is dropped when it is zero.
                int iMinutes     = (int)(m_iTimeLeft / 60.0f);
                int iSeconds     = (int)(m_iTimeLeft % 60.0f);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (iMinutes > 0)
                {
                    sb.Append(iMinutes);
                    sb.Append(" : ");
                }
                
                if (iSeconds > 9)
                {
                    sb.Append(iSeconds);
                }
                else
                {
                    sb.Append("0");
                    sb.Append(iSeconds);
                }

                M_Time.text = sb.ToString();
            }
        }
        else
        {
            // Update runs even at time scale 0, so a time left of 0, the serialized default, fails
            // the level on the first frame. ShowPanelFailed acts only once and disables this
            // component, which stops Update.
            M_Time.text = "0";
            
            ShowPanelFailed();
        }
    }

    public GameObject[] goShowHideControls;

    void SetControlsVisible( bool pbVisible )
    {
        foreach( GameObject goControl in goShowHideControls )
        {
            goControl.SetActive( pbVisible );
        }
    }

    public void ShowPanelFailed()
    {
        if (gameover)
            return;

        gameover = true;
        // Turns off player input on the chase car.
        m_PoliceChase.gameObject.GetComponent<CarUserControl>().enabled = false;

        if( Debug.isDebugBuild )
        {
            Debug.Log( "V_SceneGameCanvas.ShowPanelFailed()" );
        }

        if( m_goPanelMissionInformation )
        {
            Destroy( m_goPanelMissionInformation );
        }

        m_goPanelFailed.SetActive( true );

        PlayClickSound();

        SetControlsVisible( false );

        this.enabled = false;
    }

    public void ShowPanelCompleted()
    {
        if (gameover)
            return;

        gameover = true;

        m_PoliceChase.gameObject.GetComponent<CarUserControl>().enabled = false;
        // Making the body kinematic stops physics from moving the car any further.
        m_PoliceChase.GetComponent<Rigidbody>().isKinematic = true;
        if ( Debug.isDebugBuild )
        {
            Debug.Log( "V_SceneGameCanvas.ShowPanelCompleted" );
        }

        if( m_goPanelMissionInformation )
        {
            Destroy( m_goPanelMissionInformation );
        }

        m_goPanelCompleted.SetActive( true );

        if (Idnet.User.LoggedIn() && GameDataSetting.gameMode == GameDataSetting.MODE.online)
        {
            int level = GameDataSetting.level;
            // Elapsed time in milliseconds: with missionTime 90 and 30.5 seconds left, mili is
            // 59500, which also qualifies for the 60-second achievement below.
            int mili = (int)((missionTime - m_iTimeLeft) * 1000);

            Idnet.I.PostHighscore(mili, idName, delegate (long score, System.Exception postHighscoreException)
            {
                if (postHighscoreException == null)
                {

                    Debug.Log("Score posted succesfully,open leaderboard window here");
                }
                else
                {
                    Debug.Log("Posting score failed " + postHighscoreException);
                }
            });

            // These thresholds use level as read before this completion raises it, so a level of 3
            // unlocks both the first and the second entries.
            if(level >= 1)
            {
                LoginIdNet.UnlockAchievementCallbackExampleCode(achievements[0], achievementKeys[0]);       
            }
            if(level >= 3)
            {
                LoginIdNet.UnlockAchievementCallbackExampleCode(achievements[1], achievementKeys[1]);
            }
            if(level >= 5)
            {
                LoginIdNet.UnlockAchievementCallbackExampleCode(achievements[2], achievementKeys[2]);
            }

            if(mili <= (60 * 1000))
            {
                LoginIdNet.UnlockAchievementCallbackExampleCode(achievements[3], achievementKeys[3]);
            }

            if (mcar.checkAchimentKph)
            {
                LoginIdNet.UnlockAchievementCallbackExampleCode(achievements[4], achievementKeys[4]);
            }
            
            Debug.Log(GameDataSetting.level + "," + GameDataSetting.currentLevel);
            // Level advances only when it equals currentLevel and is below 10, and currentLevel
            // then steps up by one if it is below level. Example: level 4 and currentLevel 4
            // become 5 and 5; level 4 and currentLevel 2 become 4 and 3.
            if (level == GameDataSetting.currentLevel && GameDataSetting.level < 10)
            {
                GameDataSetting.level++;
                level = GameDataSetting.level;
            }
            if (GameDataSetting.currentLevel < level)
            {
                GameDataSetting.currentLevel++;
            }

            // levelMoney is added to the total here but is not reset.
            GameDataSetting.money += GameDataSetting.levelMoney;
            GameDataSetting.star += 1;
            GameDataSetting.SetData();
        }
        else
        {
            int level = GameDataSetting.level;
            Debug.Log(level + " , " + GameDataSetting.currentLevel);
            if (level == GameDataSetting.currentLevel && GameDataSetting.level < 10)
            {
                // Applies the same rules to PlayerPrefs: level is compared from the static, while
                // currentLevel is incremented from the stored value.
                PlayerPrefs.SetInt("level", ++level);
            }
            if (GameDataSetting.currentLevel < level)
            {
                PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt("currentLevel") + 1);
            }

            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + PlayerPrefs.GetInt("levelMoney"));
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") + 1);

            // Saves before the statics are refreshed from PlayerPrefs, so both hold the same
            // values afterwards.
            PlayerPrefs.Save();

            GameDataSetting.level = PlayerPrefs.GetInt("level");
            GameDataSetting.money = PlayerPrefs.GetInt("money");
            GameDataSetting.currentLevel = PlayerPrefs.GetInt("currentLevel");
            GameDataSetting.star = PlayerPrefs.GetInt("star");
        }

        PlayClickSound();

        SetControlsVisible( false );

        this.enabled = false;
    }

    public void StartGame()
    {
        Debug.Log( "V_SceneGameCanvas.StartGame() m_iTimeLeft=" + m_iTimeLeft );

        this.enabled = true;

        // Destroying this panel is what lets Update start counting down.
        Destroy( m_goPanelMissionInformation );
        m_PoliceChase.StartGame();

        Time.timeScale = 1;
    }

    public GameObject m_goPanelFailed;
    public GameObject m_goPanelCompleted;
    public GameObject m_goPanelMissionInformation;
    public void btnShowLeaderboard()
    {
        // Raises the static flag that PanelGame's Update turns into an active panel.
        PanelGame.showPanel = true;
        Idnet.I.TimerLeaderboard = true;
        Idnet.I.ShowLeaderboard(idName);
    }

    public void btnShowAchievement()
    {
        PanelGame.showPanel = true;

        Idnet.I.ListAchievements();
    }
}
