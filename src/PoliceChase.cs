/*
 * Reacts to triggers this object touches. A boom-tagged object is destroyed, and when it is the
 * last bomb, the AI target car is enabled or, with no AI target, the mission completes. A
 * robber-tagged object freezes and disables the AI target, then shows the completed panel, plays
 * the completed radio clip and disables this component. Start silences the start sound and pauses
 * light switching until StartGame turns both on.
 */
using UnityEngine;

public class PoliceChase : MonoBehaviour
{
	public V_SceneGameCanvas v_SceneGameCanvas;
	
	[SerializeField]
	private SAICSmartAICar AITarget;

	[SerializeField] 
	private Radio radio;
	
	public GameObject[] m_goBooms;

	void OnTriggerEnter(Collider pCollider)
	{
		System.Text.StringBuilder iSb = new System.Text.StringBuilder();
		if (Debug.isDebugBuild) iSb.Append("PoliceChase.OnTriggerEnter(")
								   .Append(pCollider.name);
		
		switch(pCollider.gameObject.tag)
		{
		case "boom":
			
			// Đếm số boom còn lại
			byte m_iBooms = 0;
			for(byte i = 0; i < m_goBooms.Length; i++)
				if (m_goBooms[i] != null) 
					m_iBooms++;
					
			// The count includes the boom being touched, because it is destroyed only afterwards,
			// so a count of 1 means it is the last one.
			if (m_iBooms > 1)
			{
				if (Debug.isDebugBuild) Debug.Log(iSb.ToString());
				Destroy(pCollider.gameObject);
			}
			else if (AITarget)
			{
				if (Debug.isDebugBuild) Debug.Log(iSb);
				AITarget.enabled = true;
				Destroy(pCollider.gameObject);
			}
			else
			{
				if (Debug.isDebugBuild) Debug.LogWarning(iSb.Append("; tag name is boom"));
				Destroy(pCollider.gameObject);		
				radio.Completed(); // Play audiou
				v_SceneGameCanvas.ShowPanelCompleted();
				enabled = false;
			}
			
			break;
		case "robber" :
			if (Debug.isDebugBuild) Debug.LogWarning(iSb.Append("; tag name is robber").ToString());
			
			if (AITarget)
			{
				AITarget.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				AITarget.enabled = false;
			}
			v_SceneGameCanvas.ShowPanelCompleted();
			radio.Completed();
			enabled = false;
			break;
		}
	}
	
	[SerializeField]
	private AudioSource m_asStartGame;
	
	[SerializeField]
	private V_ChangeLight v_ChangeLight;
	
	void Start()
	{
		m_asStartGame.Stop();
		// V_ChangeLight keeps rescheduling itself while disabled, so enabling it in StartGame
		// resumes the flashing.
		v_ChangeLight.enabled = false;
	}
	
	public void StartGame()
	{
		if (m_asStartGame) m_asStartGame.Play();
		v_ChangeLight.enabled = true;
	}
}
