using UnityEngine;

public class DestroyObjectAfterSecond : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DestroyObject(gameObject,2.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
