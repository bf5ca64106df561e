/*
 * Makes its GameObject clickable by adding an EventTrigger in Awake. On a pointer click, it passes
 * the id.net address to Idnet.I.DomInjection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IdnetWebsite : MonoBehaviour {

	void Awake()
	{
		Handle_Event ();
	}

	void Update()
	{
		
	}

	public void OpenWebsite()
	{		
	}

	public void Handle_Event()
	{
		// Every call adds a new EventTrigger, so calling Handle_Event a second time registers a
		// second click handler.
		EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
		var pointerDown = new EventTrigger.Entry();
		pointerDown.eventID = EventTriggerType.PointerClick;
		pointerDown.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data);});
		trigger.triggers.Add(pointerDown);

	}

	public void OnPointerDownDelegate(PointerEventData data)
	{
        Idnet.I.DomInjection("http://id.net");
    }


    public void OpenLink()
    {

    }
}
