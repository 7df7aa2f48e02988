using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FartingSpawner : MonoBehaviour
{
    private FartsPooler objectPooler;
    public string ItemTag;
    private Dictionary<GameObject, Coroutine> fartTimers = new Dictionary<GameObject, Coroutine>();

    void Start()
    {
        objectPooler = FartsPooler.Instance;
    }
    

    public void SpawnFart ()
    {
            GameObject fart = objectPooler.SpawnFromPool(ItemTag, transform.position, Quaternion.identity);
            // Each fart is hidden 7 seconds after its own spawn; a fart the pool hands out again
            // drops the timer of its earlier spawn.
            if (fartTimers.TryGetValue(fart, out Coroutine timer)) StopCoroutine(timer);
            fartTimers[fart] = StartCoroutine(DestroyFart(fart));
    } 

    IEnumerator DestroyFart(GameObject fart)
    {
        yield return new WaitForSeconds(7f);
        fart.SetActive(false);
    }

}
