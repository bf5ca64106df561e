/*
 * Drives the login screen. On start it tries an automatic login and shows the result in a shared
 * status text, and it also offers manual login, registration or local play. A successful manual
 * login switches GameDataSetting to online mode and loads the online save, while LocalMode reads
 * PlayerPrefs and opens scene 1 directly. The remaining methods wrap Idnet.I calls for logout,
 * site protection checks and achievements, and report through Debug.Log.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoginIdNet : MonoBehaviour
{
    public Text onlineText;
    /// <summary>
    /// A static copy of onlineText, so the static auto-login callback can write to it. Awake sets
    /// it before Start starts the auto-login.
    /// </summary>
    public static Text onlineSaveText;
    void Start()
    {
        AutoLoginGUIWindowCode();
        onlineSaveText = onlineText;
        DontDestroyOnLoad( gameObject );
    }

    void Awake()
    {
        onlineSaveText = onlineText;
        if ( Idnet.User.LoggedIn() )
        {
            onlineSaveText.text = "Welcome " + Idnet.User.Current.Nickname;
        }        
	}

    public void LoginGUIWindowCode()
    {
        // Raises the static flag that V_loginScene's Update turns into an active panel.
        V_loginScene.showPanel = true;
        Idnet.I.LoginRegister(delegate (Exception loginRegisterException)
        {
            // Checks the login state rather than the exception, so a callback that carries an
            // error still proceeds if a user is logged in.
            if (Idnet.User.LoggedIn())
            {
                Debug.Log("User logged in: Nickname " + Idnet.User.Current.Nickname);
                GameDataSetting.gameMode = GameDataSetting.MODE.online;
                // GetData loads scene 1 by itself once the fifth saved value has been read.
                GameDataSetting.GetData();					
            }

        });
    }

    public static void AutoLoginGUIWindowCode()
    {      
        Idnet.I.AutoLogin(delegate(Idnet.User user, Exception autoLoginException) 
            {
                if (autoLoginException != null)
                {
                    onlineSaveText.text = "Login to use online save";
                    Debug.Log("Autologin failed,probably user not logged-in to https://www.id.net");
                }
                else
                {
                    if (Idnet.User.LoggedIn())
                    {
                        onlineSaveText.text = "Welcome " + Idnet.User.Current.Nickname;
                    }
                }
            }
        );
    }

    public void LocalMode()
    {
        // Local mode must be set before reading, so that level completion later takes the
        // PlayerPrefs path instead of posting online.
        GameDataSetting.gameMode = GameDataSetting.MODE.local;
        GameDataSetting.GetDataOffline();
        SceneManager.LoadScene(1);
    }

    public static void RegisterGUIWindowCode()
    {
        Idnet.I.Register(delegate (Exception loginRegisterException)
        {
            if (Idnet.User.LoggedIn())
            {
                Debug.Log("User logged in: Nickname " + Idnet.User.Current.Nickname);
            }
        });
    }

    public static void ShowNickname()
    {
        if (Idnet.User.LoggedIn())
        {
            Debug.Log("Welcome: " + Idnet.User.Current.Nickname);
        }
        else
        {
            Debug.Log("Not logged-in to idnet");
        }
    }

    public void LogoutExampleCode()
    {
        // Returns early when nobody is logged in, so Logout is only called for an active user.
        if (!Idnet.User.LoggedIn())
        {
            return;
        }

        Idnet.I.Logout();
    }

    public void Update()
    {
    }

    private static void BlacklistedWebsitesExampleCode()
    {
        Idnet.I.Protection(delegate(Exception protectionException) 
        {		
            if (protectionException == null && Idnet.I.IsBlacklisted){
                Debug.Log ("Website is blacklisted,disable the game here");
                Debug.Log (Idnet.I.BlacklistedUrlsList.Count);					
            }
        });
    }       

    private static void SponserWebsitesExampleCode()
    {
        Idnet.I.Protection(delegate(Exception protectionException)
        {
            if (protectionException == null && Idnet.I.IsSponsor)
            {
                Debug.Log("Game is Running on Y8's network.");
            }
        });
    }

    public void ListAchievementsExampleCode()
    {
        if (Idnet.User.LoggedIn())
        {
            Idnet.I.ListAchievements();
        }
    }

    public static void UnlockAchievementCallbackExampleCode(string name,string idUnlock)
    {
        Idnet.AchievementUnlocker au = new Idnet.AchievementUnlocker(name, idUnlock);
        Idnet.I.UnlockAchievement(au, delegate (Exception unlockAchievementsException)
        {
            if (unlockAchievementsException == null)
            {
                Debug.Log("Achievement unlocked sucessfully: \n" + au.Name + "\n" + au.Key);
            }
            else
            {
                Debug.Log(unlockAchievementsException);
            }
        });
    }
}
