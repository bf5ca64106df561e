/*
 * Removes its own GameObject one second after it starts.
 */
using UnityEngine;

public class DestroyAfterSecond : MonoBehaviour {
	private float destroyAfter = 1.0f;

	void Start () {
		Destroy(gameObject,destroyAfter);
	}

	void Update () {
		
	}
}
