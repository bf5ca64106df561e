/*
 * Fills the mission description once at start from GameDataSetting.currentLevel, with one fixed
 * text for each level from 1 to 10. Any other level value leaves the text as it was set in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;
public class V_PanelMissionInformation : MonoBehaviour
{
	/// <summary>
	/// Its text is replaced only in Start.
	/// </summary>
	public Text m_txtMissionDescription;
	
	// Use this for initialization
	void Start()
	{
		// The level is read only once, so a level change after this panel starts does not update
		// the text.
		switch (GameDataSetting.currentLevel)
		{
		// Levels 1 to 4 describe finding and catching targets with no stated time limit.
		case 1: 
			m_txtMissionDescription.text = "Find and catch a crime.";
			break;
		case 2: 
			m_txtMissionDescription.text = "A crime is hiding in the car. Find and catch him.";
			break;
		case 3: 
			m_txtMissionDescription.text = "The crimes are assembling together to plan a big deal. Find and catch them now.";
			break;
		case 4: 
			m_txtMissionDescription.text = "Criminals have just robbed a bank. Find and catch them.";
			break;
		// From level 5 on, the descriptions add a time limit: reaching a place in time, a chase
		// after arriving, or both.
		case 5: 
			m_txtMissionDescription.text = "Robbers will escape from bank after looting heavy cash you have to chase them & catch them within giving time";
			break;
		case 6: 
			m_txtMissionDescription.text = "You have received call that terrorist is spotted living in empty building in city down town area. You have to reach there within given time otherwise if your late they will run away";
			break;
		case 7: 
			m_txtMissionDescription.text = "Terrorist have hijack the airplane you have to reach city airport within given time. On runway terrorist are escaping in the car you have to chase them in hi speed pursuit and catch them before they leave airport premises";
			break;
		case 8: 
			m_txtMissionDescription.text = "Terrorist have kidnap civilian girl from city shopping mall, You have receive call and you need to reach city shopping mall within given time";
			break;
		case 9: 
			m_txtMissionDescription.text = "Robbers are looting a Diamond jewelry shop you have receive call, you have to reach the crime scene driving car. Now they are escaping with jewelry you have to pursue them and catch them within given time";
			break;
		// Level 10 describes four bomb sites, to be cleared one by one with one minute to reach
		// each.
		case 10: 
			m_txtMissionDescription.text = "Terrorist have plot 4 bombs in 4 different places in city, you have to decide the best possible route from map to defuse them one by one. You will have 1 minute to reach to each place.";
			break;
		}
	}
}
