/*
 * Reads the reached level from the logged-in profile or from PlayerPrefs, unlocks buttons up to it
 * and preselects its button. Play then loads scene 2 once a current level is stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class V_SceneLevelSelection : M_SceneBase
{
	public Text m_txtDescription;

	public V_ButtonLevel[] v_ButtonLevels;
	public V_ButtonLevel m_CurrentButtonLevel;

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;

		int level = -1;
		if (Idnet.User.LoggedIn ()) {
			level = GameDataSetting.level;
		} else {
			if (!PlayerPrefs.HasKey ("level")) {
				// On a first run the level defaults to 1, so the first button unlocks.
				PlayerPrefs.SetInt ("level", 1);
			}
			level = PlayerPrefs.GetInt ("level");
		}

		for (byte i = 0; i < v_ButtonLevels.Length; i++) 
		{
			V_ButtonLevel v_ButtonLevel = v_ButtonLevels[i];
			// Buttons above the reached level are skipped, so their locks keep the state the scene
			// gave them.
			if (v_ButtonLevel.m_iLevel < level) 
			{
				v_ButtonLevel.m_goLock.SetActive(false);
			}
			else if (v_ButtonLevel.m_iLevel == level) 
			{
				v_ButtonLevel.m_goLock.SetActive(false);
				// Click on level.
				v_ButtonLevel.Button_OnClick();
			}
		}

		if(m_CurrentButtonLevel == null)
		{
			m_txtDescription.text = "SELECT YOUR LEVEL !!!";
		}
	}

	public void ButtonPlay_OnClick()
	{
		Debug.Log("V_SceneLevelSelection.ButtonPlay_OnClick");

		PlayClickSound();

		// Load the loading scene.
		if(Idnet.User.LoggedIn()){
			// Zero and -1 both mean no level was chosen, so Play does nothing until one is stored.
			if (GameDataSetting.currentLevel != -1 && GameDataSetting.currentLevel != 0) {
				SceneManager.LoadScene (2);	
			}
		}else{
			if (PlayerPrefs.GetInt ("currentLevel") != -1 && PlayerPrefs.GetInt ("currentLevel") != 0) {
				SceneManager.LoadScene (2);	
			}
		}

	} // End function "ButtonPlay_OnClick".
} // End class "V_SceneLevelSelection".
