/*
 * Steps through a tutorial. Each call to GoToNextHint shows only the hint at the current index and
 * then wires a button whose click calls GoToNextHint again, so the player advances by pressing the
 * control being taught. Each control's listener is removed in the step that follows it. The final
 * step opens the mission panel and turns the Next button into the start button.
 */
using UnityEngine;
using UnityEngine.UI;

public class V_SceneHowToPlay : MonoBehaviour
{
	public V_SceneGameCanvas v_SceneGameCanvas;
	public GameObject[] m_goHints;
	/// <summary>
	/// A byte starting at 0, advanced once per GoToNextHint call.
	/// </summary>
	private byte m_iCurrentHintIndex;
	public Text m_txtTutorial;
	public Button m_btnNextTutorial;
	
	public GameObject m_goMineCar, m_goOtherCar, m_goTargetCar;
	
	public Button m_btnThrottle, m_btnBrake, m_btnTurnLeft, m_btnTurnRight, m_btnBackgroundMusic, m_btnPause, m_btnResume;
	
	
	
	void Start()
	{
		Debug.Log("V_SceneHowToPlay.Start()");
		
		foreach(GameObject iGameObject in m_goHints) if (iGameObject != null) iGameObject.SetActive(false);
		GoToNextHint();
	}
	
	public void GoToNextHint()
	{
		if (Debug.isDebugBuild) Debug.Log("V_SceneHowToPlay.GoToNextHint() m_iCurrentHintIndex=" + m_iCurrentHintIndex);
		
		foreach(GameObject iGameObject in m_goHints) if (iGameObject != null) iGameObject.SetActive(false);
		// Indexing needs m_goHints.Length to be greater than the current index, e.g. at least 15
		// entries to reach the final step 14.
		GameObject m_goCurrentHint = m_goHints[m_iCurrentHintIndex];
		if (m_goCurrentHint != null) m_goCurrentHint.SetActive(true);
		
		// Runtime listeners on Next are cleared at every step, so only the current step's case can
		// attach a new one.
		m_btnNextTutorial.onClick.RemoveAllListeners();
		// Post-increment: the case matches the hint just shown, and the next call shows the
		// following hint.
		switch(m_iCurrentHintIndex++)
		{
		case 0:
			m_btnNextTutorial.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 5:
			// From here, each step listens on the control it teaches, and the next step clears
			// that control's runtime listeners.
			m_btnThrottle.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 6:
			m_btnThrottle.onClick.RemoveAllListeners();
			m_btnBrake.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 7:
			m_btnBrake.onClick.RemoveAllListeners();
			m_btnTurnLeft.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 8:
			m_btnTurnLeft.onClick.RemoveAllListeners();
			m_btnTurnRight.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 9:
			m_btnTurnRight.onClick.RemoveAllListeners();
			break;
		case 10:
			m_btnBackgroundMusic.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 11:
			m_btnBackgroundMusic.onClick.RemoveAllListeners();
			
			m_btnPause.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 12:
			m_btnPause.onClick.RemoveAllListeners();
			m_btnResume.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 13:
			m_btnResume.onClick.RemoveAllListeners();
			m_btnNextTutorial.onClick.AddListener(() => { GoToNextHint(); });
			break;
		case 14:
			// The last step swaps the Next button's action so its next click calls StartGame
			// instead of advancing.
			v_SceneGameCanvas.m_goPanelMissionInformation.SetActive(true);
			m_txtTutorial.text = "Well done"
								+ "\n"
								+ "Click 'OK' to play example tutorial."
								;
			m_btnNextTutorial.onClick.AddListener(() => 
			{
				v_SceneGameCanvas.StartGame();
			} );
			break;
		}
	}

}
