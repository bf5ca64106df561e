using UnityEngine;
using UnityEngine.UI;

public class V_ButtonLevel : MonoBehaviour  
{
	public V_SceneLevelSelection v_SceneLevelSelection;

	public byte m_iLevel;
	public int m_iMoney;
	public byte m_iStar;
	[SerializeField]
	private Button PlayButton;

	public string m_sDescription;
	public GameObject m_goLock;

	// Mouse and touch click event.
	public void Button_OnClick() 
	{  
		Debug.Log("V_ButtonLevel.Button_OnClick()" + name);

		v_SceneLevelSelection.PlayClickSound();

		// A locked button disables Play and shows the lock message instead of the description.
		if(m_goLock.activeSelf)
		{
			v_SceneLevelSelection.m_txtDescription.text = "Level " + m_iLevel + " is locked";
			PlayButton.interactable = false;
		}
		else
		{
			PlayButton.interactable = true;
			// Show description.
			v_SceneLevelSelection.m_txtDescription.text = m_sDescription;

			// Save current.
			v_SceneLevelSelection.m_CurrentButtonLevel = this;
			// Only logged-in players in online mode save through GameDataSetting.SetData.
			// Everyone else writes to PlayerPrefs and then reads the values back, so both places
			// hold the same numbers.
			if (GameDataSetting.gameMode == GameDataSetting.MODE.online && Idnet.User.LoggedIn ()) {
				GameDataSetting.currentLevel = m_iLevel;
				GameDataSetting.levelMoney = m_iMoney;
				Debug.Log (m_iLevel);
				GameDataSetting.SetData ();
			} else {
				PlayerPrefs.SetInt ("currentLevel", m_iLevel);
				PlayerPrefs.SetInt ("levelMoney", m_iMoney);
				GameDataSetting.currentLevel = PlayerPrefs.GetInt ("currentLevel");
				GameDataSetting.levelMoney = PlayerPrefs.GetInt ("levelMoney");
			}
		}
	}
	
}
