/*
 * Flashes the two halves of a light array in turn every 0.2 seconds, using an Invoke loop that
 * reschedules itself on every call.
 */
using UnityEngine;

public class V_ChangeLight : MonoBehaviour
{
	[SerializeField]
	private GameObject[] m_goLights;
	[SerializeField]
	private byte m_iIndex;
	
	// Use this for initialization
	void Start()
	{
		if (m_goLights == null || m_goLights.Length == 0)
        {
            Debug.Log("ChangeLight.Start() m_goLights is null or Length = 0");
            Destroy(this);
		}
		else
			Invoke("switchLight", 0.2f);
	}
	
	void switchLight()
	{
		// Held while disabled; the switching goes on once enabled again.
		if (!enabled)
		{
			Invoke("switchLight", 0.2f);
			return;
		}

		// With 5 lights, Length/2 is 2: state 0 turns lights 0–1 off and 2–4 on, and the next call
		// reverses them.
		if (m_iIndex == 0)
		{
			for(byte i = 0; i < m_goLights.Length/2; i++)
				m_goLights[i].gameObject.SetActive(false);
			
			for(int i = m_goLights.Length/2; i < m_goLights.Length; i++)
				m_goLights[i].gameObject.SetActive(true);
			
			m_iIndex = 1;
		}
		else
		{
			for(byte i = 0; i < m_goLights.Length/2; i++)
				m_goLights[i].gameObject.SetActive(true);
			
			for(int i = m_goLights.Length/2; i < m_goLights.Length; i++)
				m_goLights[i].gameObject.SetActive(false);
			
			m_iIndex = 0;
		}
		
		// Rescheduling here keeps the loop alive; without it, the lights would switch only once.
		Invoke("switchLight" , 0.2f);
	}
}
