/*
 * Invokes EventToStart DelayForTheEvent seconds after StartTheEvent is called; each call runs its
 * own coroutine, so two calls invoke the event twice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ClunkyHeroLateEvent : MonoBehaviour
{

    public UnityEvent EventToStart;

    public float DelayForTheEvent = 0.5f;


    public void StartTheEvent()
    {

        StartCoroutine(StartTheEventDelay());

    }

    IEnumerator StartTheEventDelay()
    {

        yield return new WaitForSeconds(DelayForTheEvent);
        EventToStart.Invoke();


    }
}
