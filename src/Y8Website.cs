/*
 * Makes its button open the Y8 site through Idnet.I.DomInjection on a pointer click. Each frame,
 * it makes the button non-interactable while Idnet.I.IsSponsor is true. Awake stores the Button in
 * a static field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Y8Website : MonoBehaviour {
	public static Button y8;
	void Awake()
	{
		y8 = GetComponent<Button> ();
		Handle_Event ();
	}

	public void OpenWebsite()
	{
        OpenLinkJSPlugin();
	}

	void Update()
	{
        if (Idnet.I.IsSponsor)
        {
            y8.interactable = false;
        }
        else
        {
            y8.interactable = true;
        }
	}

	public void OpenLinkJSPlugin()
	{
		// Schedules OpenLink to run one frame's duration later instead of calling it directly.
		Invoke("OpenLink", Time.deltaTime);
	}

	public void Handle_Event()
	{
		EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
		var pointerDown = new EventTrigger.Entry();
		pointerDown.eventID = EventTriggerType.PointerClick;
		pointerDown.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data);});
		trigger.triggers.Add(pointerDown);

	}

	public void OnPointerDownDelegate(PointerEventData data)
	{
        // Repeats the sponsor check from Update, because the EventTrigger receives clicks even
        // while the Button is non-interactable.
        if (!Idnet.I.IsSponsor)
        {
            Idnet.I.DomInjection("http://y8.com");
        }
    }


    public void OpenLink()
    {

    }
}
