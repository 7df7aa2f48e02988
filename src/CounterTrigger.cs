/*
 * Counts calls from other objects, fires events when the count crosses CountToActivate, and fires
 * StayActions every frame while the count is at or above it.
 */
using UnityEngine;
using UnityEngine.Events;

public class CounterTrigger : MonoBehaviour 
	{
	    [Tooltip("How much must be added before activating")]
	    public int CountToActivate = 1;
	    public int StartingCount;
	    public bool OverActivate;
	    public UnityEvent ActivateActions;
	    public UnityEvent StayActions;
	    public bool OverDeactivate;
	    public UnityEvent DeactivateActions;
	    
	protected int _currentCount;

    public void Increment()
	{
		_currentCount++;

        // With CountToActivate 2, going from 1 to 2 fires; going from 2 to 3 fires again only if
        // OverActivate.
        if(_currentCount == CountToActivate)
		{
			ActivateActions.Invoke();
		}

        if(_currentCount > CountToActivate && OverActivate)
		{
			ActivateActions.Invoke();
		}
    }

    public void Decrement()
	{
		_currentCount--;

        if(_currentCount == CountToActivate - 1)
		{
			DeactivateActions.Invoke();
		}

        if(_currentCount < CountToActivate - 1 && OverDeactivate)
		{
			DeactivateActions.Invoke();
		}
    }

    void Start()
    {
    	// Setting the start count fires no events, even at the threshold.
    	_currentCount = StartingCount;
    }

    void Update()
    {
    	if(_currentCount >= CountToActivate)
    	{
    		StayActions.Invoke();
    	}
    }
}
