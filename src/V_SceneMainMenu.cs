/*
 * On wake, initializes the Idnet service and runs its protection check, which swaps the menu for a
 * blacklist notice on a flagged host. Buttons open scenes, external pages, leaderboards and
 * achievements; a static flag drives a panel each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class V_SceneMainMenu : M_SceneBase
{
	[SerializeField] private GameObject m_Go_BlacklistInform;
	[SerializeField] private GameObject m_Go_MainMenu;
	[SerializeField] private GameObject m_leaderboard_Board;
	[SerializeField] private GameObject m_Panel;
	public static bool showPanel;
	string app_id = "YOUR_APP_ID";

	private void Awake() {
        Idnet.I.Initialize (app_id, false);
        ProtectionY8 ();
        // The static flag outlives scene loads, so it is cleared here to keep the panel from
        // reopening.
        showPanel = false;
	}

	private void Update(){
		// Polled every frame, so any code that sets showPanel shows or hides the panel on the next
		// frame.
		if (showPanel) {
			m_Panel.SetActive (true);
		}
		else {
			m_Panel.SetActive (false);
		}
	}

    static Action<Exception> gs;
    static void SponserWebsitesExampleCode()
    {
        Idnet.I.Protection(delegate (Exception protectionException)
        {
            if (protectionException == null && Idnet.I.IsSponsor)
            {
                Debug.Log("Game is Running on Y8's network.");
            }
        });
    }
		

	private void Start(){
		Time.timeScale = 1f;
	}

	public void ButtonClick_HowToPlay()
	{
		SceneManager.LoadScene(3);
	}

	public void ButtonClick_MoreGame()
	{
	}

	public void ButtonClick_Website()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
	}

	public void ButtonClick_RateApp()
	{
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.PoliceChase");
	}

	public void ProtectionY8(){
        Idnet.I.Protection (delegate(Exception protectionException) {
            // When there is no exception and the site is blacklisted
            if(protectionException == null)
            {
                // The swap happens only when the check itself succeeded; a failed check just logs
                // and leaves the menu visible.
                if(Idnet.I.IsBlacklisted)
                {
                    m_Go_BlacklistInform.SetActive(true);
                    m_Go_MainMenu.SetActive(false);
                    Debug.Log("protection");
                }
            }
            else
            {
                Debug.Log(protectionException.Data);
                
            }        
        });
	}

	public void btnMenuLeaderboard(){
		m_leaderboard_Board.SetActive(!m_leaderboard_Board.activeSelf);
	}
		
	public void btnMenuShowLeaderboardLV(int lv)
	{
		Idnet.I.TimerLeaderboard = true; 
		// Leaderboards are looked up by name, so passing 3 opens "level 3".
		Idnet.I.ShowLeaderboard ("level " + lv);
		Debug.Log ("show");
	}
		
	public void btnMenuAchievement(){
		Idnet.I.ListAchievements ();
		showPanel = true;
	}

}
