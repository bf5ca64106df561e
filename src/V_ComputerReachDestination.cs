/*
 * Shows the failed panel and halts the AI car when the destination collider is touched, then
 * removes itself so this happens once.
 */
using UnityEngine;

public class V_ComputerReachDestination : MonoBehaviour 
{
	public SAICSmartAICar m_SAICSmartAICar;
	public Collider m_cldDestination;
	public V_SceneGameCanvas v_SceneGameCanvas;

	void OnTriggerEnter(Collider pCollider)
	{
		if (pCollider != m_cldDestination)
		{
			return;
		}
		
		v_SceneGameCanvas.ShowPanelFailed();
		m_SAICSmartAICar.enabled = false;

		Destroy(this);
	}
}
