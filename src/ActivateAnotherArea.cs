/*
 * When an object tagged Player enters this trigger, one button-activated zone becomes usable and
 * another stops being usable.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class ActivateAnotherArea : MonoBehaviour

{
    public ButtonActivated AreaToActivate;
    public ButtonActivated AreaToDeactivate;

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Player")
        {
            AreaToActivate.Activable = true;
            AreaToDeactivate.Activable = false;

        }

    }

}
