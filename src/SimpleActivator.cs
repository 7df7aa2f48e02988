/*
 * Sets every GameObject in the assigned array active or inactive together; an empty array does
 * nothing.
 */
using UnityEngine;

public class SimpleActivator : MonoBehaviour
{
    public GameObject[] ObjectsToActivate;
    
    public void EnableObjects()
    {
        foreach(GameObject obj in ObjectsToActivate)
        {
            obj.SetActive(true);
        }
    }

    public void DisableObjects()
    {
        foreach(GameObject obj in ObjectsToActivate)
        {
            obj.SetActive(false);
        }
    }
}
