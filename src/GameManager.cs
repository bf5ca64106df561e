/*
 * Holds inspector-assigned references to the game canvas, a camera-following object and an AI car.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	[SerializeField] private V_SceneGameCanvas m_UIManager;
	[SerializeField] private GameObject CameraFollowCar;
	[SerializeField] private GameObject AICar;
	
	
}
