using UnityEngine;

public class V_loginScene : MonoBehaviour
{

    [SerializeField]
    private GameObject Panel;

    public static bool showPanel;

    // Use this for initialization
    void Start()
    {
        showPanel = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (showPanel)
        {
            Panel.SetActive(true);
        }
        else
        {
            Panel.SetActive(false);
        }

    }
}
