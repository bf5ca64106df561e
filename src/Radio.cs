/*
 * Plays radio voice clips on short-lived audio objects placed at the main camera. The Move clip
 * plays three seconds after start, and the completed clip plays when Completed is called.
 */
using UnityEngine;
using System.Collections;

public class Radio : MonoBehaviour 
{
	[SerializeField]
	private AudioClip M_Male_Move;
	[SerializeField]
	private AudioClip M_Male_IAmReady;
	[SerializeField]
	private AudioClip M_Male_yesSir;
	[SerializeField]
	private AudioClip M_Male_Completed;
	[SerializeField]
	private AudioClip M_Male_moveOutTheWay;

	// Use this for initialization
	void Start() 
	{
		StartCoroutine( Process() );
	}

	// Update is called once per frame
	void Update () 
	{
	}

	IEnumerator Process()
	{
		yield return new WaitForSeconds( 3 );
		CreateAudio( "Move", M_Male_Move );
	}
	public void Completed()
	{
		CreateAudio( "completed", M_Male_Completed );
	}

	private void CreateAudio(string name, AudioClip clip){
		// Playback is skipped while any GameObject with the same name exists, so overlapping
		// requests for one clip play it once.
		if(!GameObject.Find(name))
		{
			var obj = new GameObject(name);
			obj.transform.position = Camera.main.transform.position;
			obj.AddComponent<AudioSource>().clip = clip;
			obj.GetComponent<AudioSource>().Play();
			obj.GetComponent<AudioSource>().loop = false;
			obj.AddComponent<DestroyAfterSecond>();
		}
	}
}
