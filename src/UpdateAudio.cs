/*
 * Every frame, sets its Button's sprite from the global volume: sprite 1 when the volume is
 * exactly 1, and sprite 0 otherwise. The icon therefore follows volume changes made anywhere else.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateAudio : MonoBehaviour {

    public Button m_btnBackgroundMusic;
    public Sprite[] m_sprBackgroundMusics;


    // Use this for initialization
    void Start () {
        // Replaces any button assigned in the inspector with the Button on this same GameObject.
        m_btnBackgroundMusic = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () {
        if (AudioListener.volume == 1)
        {
            m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[1];
        }
        else
        {
            m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[0];
        }
    }
}
