using UnityEngine;

public class MusicBackground : MonoBehaviour
{
    public static MusicBackground self;

    void Start()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
        
    }

    void Awake()
    {
        
    }

	// Update is called once per frame
	void Update () {
	
	}
}
