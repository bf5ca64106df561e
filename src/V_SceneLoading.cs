using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class V_SceneLoading : MonoBehaviour 
{
    [SerializeField]
    private RectTransform m_rtfCurrent;
    [SerializeField]
    private RectTransform m_rtfMaximum;
    [SerializeField]
    private Text m_txtPercent;

    private float m_fCurrentPercent;

    // Use this for initialization
    void Start () 
    {
        // The bar starts at zero width and at the full height of the maximum bar.
        m_rtfCurrent.sizeDelta = new Vector2
        (
            0, 
            m_rtfMaximum.sizeDelta.y
        );
		if (Idnet.User.LoggedIn ()) {
			// Level scenes sit three build indices after the level number, so level 1 loads scene
			// 4.
			SceneManager.LoadSceneAsync (GameDataSetting.currentLevel + 3);
		} else {
			SceneManager.LoadSceneAsync (PlayerPrefs.GetInt ("currentLevel") + 3);
		}
        
        Destroy(MusicBackground.self.gameObject);
    }

    // Update is called once per frame
    void Update () 
    {
        // The bar grows by 0.01 each frame and stops at 94%, 94 frames in; the limit sits half a step
        // under 95% so that float drift can't add a 95th step. It counts frames, not real load progress.
        if (m_fCurrentPercent + 0.01f < 0.945f) 
        {
            m_fCurrentPercent += 0.01f;
        }

        m_rtfCurrent.sizeDelta = new Vector2
        (
            m_rtfMaximum.sizeDelta.x * m_fCurrentPercent, 
            m_rtfMaximum.sizeDelta.y
        );

        m_txtPercent.text = 
        (
            100 * m_fCurrentPercent
        ).ToString("0") + "%";
    }
}
