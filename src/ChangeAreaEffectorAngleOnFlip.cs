/*
 * Each frame, enables the right or left area-effector object to match the horizontal scale of a
 * watched object.
 */
using UnityEngine;

public class ChangeAreaEffectorAngleOnFlip : MonoBehaviour
{
    public GameObject ObjectToCheckFlipState;

    public GameObject AreaEffectorRight;
    public GameObject AreaEffectorLeft;


    void Update()
    {

        // Only exact scales of 1 and -1 switch the pair; any other value keeps the previous state.
        if(ObjectToCheckFlipState.transform.localScale.x == 1)
        {
            AreaEffectorRight.SetActive(true);
            AreaEffectorLeft.SetActive(false);
        }

        if (ObjectToCheckFlipState.transform.localScale.x == -1)
        {
            AreaEffectorRight.SetActive(false);
            AreaEffectorLeft.SetActive(true);
        }

    }
}
