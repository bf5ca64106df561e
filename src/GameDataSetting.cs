/*
 * Holds the player's progress and the game mode in static fields: level, current level, money,
 * level money and stars. For local play it mirrors them to PlayerPrefs, and for online play to an
 * Idnet "data" entry. Start fills in missing PlayerPrefs keys, keeps this object across scenes and
 * replaces any existing background music object with a new one. GetData reads the online entry as
 * a five-element string array in fixed order, creating the entry from the current statics when the
 * read fails, and SetData writes the same array back. Update keeps AudioListener.volume matched to
 * the stored volume flag, which AudioOnOff toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class GameDataSetting : MonoBehaviour
{
	public static int level = 1;
    public static int currentLevel = -1;

    /// <summary>
    /// Float here, but PlayerPrefs stores money with SetInt, so only whole amounts survive a local
    /// save.
    /// </summary>
    public static float money=0;
    public static float levelMoney = 0;

    public static int star = 0;

    public static bool loadingFinialy=false;

    public static MODE gameMode = MODE.none;

    public enum MODE { online, local,none}

    public GameObject musicBackground;

    void Start()
    {
        // Each check writes a default only when its key is absent, so an existing save is never
        // overwritten.
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 1);
        }
        if (!PlayerPrefs.HasKey("currentLevel"))
        {
            PlayerPrefs.SetInt("currentLevel", -1);
        }
        if (!PlayerPrefs.HasKey("money"))
        {
            PlayerPrefs.SetInt("money", 0);
        }
        if (!PlayerPrefs.HasKey("levelMoney"))
        {
            PlayerPrefs.SetInt("levelMoney", 0);
        }
		if (!PlayerPrefs.HasKey("star"))
		{
			PlayerPrefs.SetInt("star", 0);
		}
        if (!PlayerPrefs.HasKey("volume"))
        {
            PlayerPrefs.SetInt("volume", 1);
        }
        DontDestroyOnLoad(gameObject);

        // DestroyImmediate removes the old music object at once rather than at frame end, so it is
        // gone before the new instance is created.
        if (MusicBackground.self)
        {
            DestroyImmediate(MusicBackground.self.gameObject);
            Instantiate(musicBackground);
        }
        else
        {
            Instantiate(musicBackground);
        }
    }

    void Awake()
    {

    }

    public static void GetDataOffline()
    {
        level = PlayerPrefs.GetInt("level");
        // Only level, money and currentLevel are read here; levelMoney and star keep their current
        // static values.
        money = PlayerPrefs.GetInt("money");
        currentLevel = PlayerPrefs.GetInt("currentLevel");
    }

    public static void GetData()
    {
        
        // Does nothing unless a user is logged in and the mode is online.
        if (Idnet.User.LoggedIn() && GameDataSetting.gameMode == MODE.online)
        {
            Idnet.I.Get<string[]>("data", delegate (KeyValuePair<string, string[]> keyValuePair, Exception getException)
            {

                if (getException != null)
                {
                    Debug.Log("No Data returned for the key '" + keyValuePair.Key + "'");
                    // On a failed read, posts the current statics as a new entry and, if that
                    // succeeds, calls GetData again to read back what it just wrote.
                    Idnet.I.Post<string[]>("data", new string[] {
                            level.ToString(),
                            currentLevel.ToString(),
                            money.ToString(),
                            levelMoney.ToString(),
                            star.ToString()
                        }, delegate (Exception postException)
                        {
                            if (postException == null)
                            {
                                GetData();
                            }
                        });
                }
                else
                {
                    // Array position decides the field: 0 level, 1 currentLevel, 2 money, 3
                    // levelMoney, 4 star. For example, {"3","2","150","20","4"} sets level 3,
                    // currentLevel 2, money 150, levelMoney 20 and star 4, then loads scene 1 on
                    // the fifth element. An array shorter than five elements loads no scene, and
                    // int.Parse or float.Parse throws on text that is not a number.
                    int count = 0;
                    foreach (string s in keyValuePair.Value)
                    {
                        if (count == 0)
                        {
                            level = int.Parse(s);
                        }
                        if (count == 1)
                        {
                            currentLevel = int.Parse(s);
                        }
                        if (count == 2)
                        {
                            money = float.Parse(s);
                        }
                        if (count == 3)
                        {
                            levelMoney = float.Parse(s);
                        }
                        if (count == 4)
                        {
                            star = int.Parse(s);
                        }
                        if (count < 4)
                        {
                            count++;
                        }
                        else
                        {
                            SceneManager.LoadScene(1);
                        }
                    }
                }
            });
        }
    }

    public static void SetData()
    {
        if (Idnet.User.LoggedIn())
        {
            // Uses the same five-field order that GetData reads, with no callback; nothing is sent
            // when no user is logged in.
            Idnet.I.Post<string[]>("data", new string[] {
                            level.ToString(),
                            currentLevel.ToString(),
                            money.ToString(),
                            levelMoney.ToString(),
                            star.ToString()
                        });
        }
    }

    void Update()
    {
        // Compares the float volume with the stored int flag, 0 or 1, and copies the flag across
        // whenever they differ.
        if (AudioListener.volume != PlayerPrefs.GetInt("volume"))
        {
            AudioListener.volume = PlayerPrefs.GetInt("volume");
        }
    }

    public void AudioOnOff()
    {
        // Stored values other than 0 or 1 are left unchanged.
        if (PlayerPrefs.GetInt("volume") == 1)
        {
            PlayerPrefs.SetInt("volume", 0);
        }
        else if(PlayerPrefs.GetInt("volume") == 0)
        {
            PlayerPrefs.SetInt("volume", 1);
        }
    }
}
