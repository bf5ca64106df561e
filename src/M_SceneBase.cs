/*
 * Base class for scene canvases that handles the shared menu buttons. Each button first plays a
 * click sound through an AudioButton on the same GameObject, when one exists, and then changes
 * Time.timeScale or loads a scene by build index. Awake fills the optional money and star texts
 * from PlayerPrefs. When a music button is assigned, Awake also sets its sprite and
 * AudioListener.volume from the stored volume flag. ButtonMusic_OnClick flips the volume between 0
 * and 1 and writes the new value back to that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class M_SceneBase : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the muted sprite and index 1 the sound-on sprite; both must be assigned whenever
    /// m_btnBackgroundMusic is set.
    /// </summary>
    public UnityEngine.Sprite[] m_sprBackgroundMusics;
    public Button m_btnBackgroundMusic;
	[SerializeField]
	private Text moneyText;
	[SerializeField]
	private Text starText;
    private bool mute;

    //-----------------------------------------------------------------------------------------------------------------------
	public void PlayClickSound()
    {
        AudioButton audioButton = GetComponent<AudioButton>();
        if (audioButton) audioButton.PlayAudio();
     }
    //-----------------------------------------------------------------------------------------------------------------------

    //-----------------------------------------------------------------------------------------------------------------------
    public void ButtonClick_Pause()
    {
        Debug.Log( "M_SceneBase.ButtonClick_Pause()" );

        PlayClickSound();

        // Toggles between paused and running. Any other scale, such as 0.5, is not equal to 1 and
        // so becomes 1.
        Time.timeScale = ( Time.timeScale == 1 ) ? 0 : 1;
    }

    public void ButtonClick_MainMenu()
    {
        Debug.Log( "M_SceneBase.ButtonClick_MainMenu()" );

        PlayClickSound();

        // Time.timeScale is global and persists across scene loads, so it is reset before leaving;
        // otherwise a paused game would open the next scene paused.
        Time.timeScale = 1;
        SceneManager.LoadScene( 0 );
    }

    public void ButtonClick_SaveSelection()
    {
        PlayClickSound();

        SceneManager.LoadScene( 14 );
    }
    public void ButtonClick_LevelSelect()
    {
        Debug.Log( "M_SceneBase.ButtonClick_LevelSelect()" );
		
        PlayClickSound();

        Time.timeScale = 1;
        SceneManager.LoadScene( 1 );
    }

    public void ButtonClick_NextLevel()
    {
        PlayClickSound();

        Time.timeScale = 1;
        // After level 10 this returns to scene 1; for any other level it loads scene 2.
        if (GameDataSetting.currentLevel == 10)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void ButtonClick_Retry()
    {
        Debug.Log( "M_SceneBase.ButtonClick_Retry()" );

        PlayClickSound();

        Time.timeScale = 1;
        // Reloads the current scene by its own build index.
        SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex );
    }
    //-----------------------------------------------------------------------------------------------------------------------

    //-----------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
		if (moneyText) 
		{
			moneyText.text = PlayerPrefs.GetInt("money").ToString ();
		}

		if (starText) 
		{
			starText.text = PlayerPrefs.GetInt("star").ToString();
		}

        if (m_btnBackgroundMusic)
        {
            // The default of 1 means a missing key counts as sound on.
            mute = PlayerPrefs.GetInt("volume", 1) == 0;
            if (!mute)
            {
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[1];
                AudioListener.volume = 1;
            }
            else
            {
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[0];
                AudioListener.volume = 0;
            }
        }
    }
    //-----------------------------------------------------------------------------------------------------------------------

    //-----------------------------------------------------------------------------------------------------------------------
    public void ButtonMusic_OnClick()
    {        
        // Exact float comparisons: a volume of, say, 0.5 matches neither branch, and the cast
        // below then stores it as 0.
        if (AudioListener.volume == 1)
        {
            // If music is already on we're going to turn it off.
            if( Debug.isDebugBuild )
            {
                Debug.Log( "M_SceneBase.ButtonMusic_OnClick() isPlaying" );
            }

            m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[0];
            mute = true;
            AudioListener.volume = 0;
        }
        else if( AudioListener.volume  == 0 )
        {
            // If music is already off we're going to turn it on.
            if( Debug.isDebugBuild )
            {
                Debug.Log( "M_SceneBase.ButtonMusic_OnClick() !isPlaying" );
            }
            m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[1];
            mute = false;
            AudioListener.volume = 1;
        }

        // The int cast keeps the flag at 0 or 1 for GameDataSetting.Update, which applies it every
        // frame.
        PlayerPrefs.SetInt( "volume", (int)AudioListener.volume );
    }
    //-----------------------------------------------------------------------------------------------------------------------
}
