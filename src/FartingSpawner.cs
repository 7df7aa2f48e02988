using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FartingSpawner : MonoBehaviour
{
    private FartsPooler objectPooler;
    public string ItemTag;

    void Start()
    {
        objectPooler = FartsPooler.Instance;
    }
    

    public void SpawnFart ()
    {
            objectPooler.SpawnFromPool(ItemTag, transform.position, Quaternion.identity);
            // Each fart schedules its own hide after 7 seconds. The hide targets whichever active
            // object tagged Farts is found first, which need not be this one.
            StartCoroutine(DestroyFart());
    } 

    IEnumerator DestroyFart()
    {
        yield return new WaitForSeconds(7f);
        GameObject.FindGameObjectWithTag("Farts").SetActive(false);
    }

}
