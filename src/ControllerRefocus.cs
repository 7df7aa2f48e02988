/*
 * Keeps a UI object selected by remembering the last selection and restoring it whenever the event
 * system reports none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ControllerRefocus : MonoBehaviour
{
	GameObject lastselect;

	void Start () {
		// Until a selection has been seen, this new empty object is what gets restored.
		lastselect = new GameObject();
	}
	
	void Update () {

		if (EventSystem.current.currentSelectedGameObject == null)
		{
			EventSystem.current.SetSelectedGameObject(lastselect);
		}
		else
		{
			lastselect = EventSystem.current.currentSelectedGameObject;
		}
		
	}
}
