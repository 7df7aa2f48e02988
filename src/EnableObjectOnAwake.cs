/*
 * Activates the assigned object as soon as this component awakes.
 */
using UnityEngine;

public class EnableObjectOnAwake : MonoBehaviour
{
    public GameObject ObjectToActivate;
    
    void Awake()
    {
        ObjectToActivate.SetActive(true);
    }

}
