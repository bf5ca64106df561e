/*
 * Plays the click clip on a new AudioSource that has its own GameObject, so the sound keeps
 * playing when the button's scene unloads. The object survives scene changes, and the added
 * DestroyObjectAfterSecond component removes it later.
 */
using UnityEngine;

public class AudioButton : MonoBehaviour
{
    public AudioClip m_ButtonClick;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayAudio()
    {
        AudioSource audioSource = new GameObject().AddComponent<AudioSource>();
        audioSource.loop = false;
        audioSource.volume = 1f;
        audioSource.PlayOneShot(m_ButtonClick);
        DontDestroyOnLoad(audioSource.gameObject);
        audioSource.gameObject.AddComponent<DestroyObjectAfterSecond>();
    }
}
