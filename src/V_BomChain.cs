/*
 * Activates every non-null object in m_goNextTargets when this component is destroyed, so clearing
 * one bomb reveals the next.
 */
using UnityEngine;

public class V_BomChain : MonoBehaviour
{
	public GameObject[] m_goNextTargets;

	// Use this for initialization
	void Start()
	{
		if (m_goNextTargets == null)
		{
			Debug.LogError("V_BomChain.Start() " + name + " => m_goNextTarget == null");
			Destroy(this);
			return;
		}
	}
	
	void OnDestroy()
	{
		if (Debug.isDebugBuild) Debug.Log("V_BomChain.OnDestroy() " + name);

		foreach (var Go in m_goNextTargets)
		{
			if (Go) Go.SetActive(true);
		}
	}
}
