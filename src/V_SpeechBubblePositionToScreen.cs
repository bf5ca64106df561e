/*
 * Once at start, moves this object to the target's screen position, but only for orthographic
 * cameras.
 */
using UnityEngine;

public class V_SpeechBubblePositionToScreen : MonoBehaviour
{
	public Camera m_Camera;
	public Transform m_trfTarget;

	void Start()
	{
		if (m_Camera.orthographic)
		{
			transform.position = m_Camera.WorldToScreenPoint(m_trfTarget.position);
		}
	}
}
