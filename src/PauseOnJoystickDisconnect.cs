/*
 * Every period seconds, reads the joystick names and fires the engine's pause-menu event once for
 * each empty entry, which is taken as a disconnected controller.
 */
using UnityEngine;
using UnityEngine.UI;

using MoreMountains.CorgiEngine;

public class PauseOnJoystickDisconnect : MonoBehaviour
{
    public float period = 2.0f;
    private float nextActionTime;

    void Update()
    {
        if (Time.time > nextActionTime)
        {
            // Adding period to the old deadline keeps checks on a fixed grid; after a long stall
            // it runs on several frames in a row until it catches up.
            nextActionTime += period;

            string[] controllers = Input.GetJoystickNames();

            if (0 != controllers.Length)
            {
                for (int i = 0; i < controllers.Length; ++i)
                {
                    if (string.IsNullOrEmpty(controllers[i]))
                    {
                        Debug.Log(
                            "Controller " + i + " "
                                      + "is disconnected.");

                        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.PauseMenu);
                    }
                }
            }
        }
    }
}
