/*
 * Keeps queues of pre-made inactive objects per tag and reuses them instead of instantiating at
 * runtime. The pooler registers itself as Instance in Awake and builds its queues in Start.
 * MultiItemsSpawner caches that Instance in its own Start. On SpawnItems, it spawns each listed
 * item by tag at its own position and may add one random extra.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiItemsSpawner : MonoBehaviour {

    private ObjectPooler objectPooler;

    [System.Serializable]
    public class Items
    {
        public string ItemTag;
        public int Amount;
    }

    /// <summary>
    /// A slot holding "none" is skipped in the random roll.
    /// </summary>
    public string RandomItem1_10perc = "none";      // 10 perc szans
    public string RandomItem2_5perc = "none";      // 5 perc szans
    public string RandomItem3_1perc = "none";     //  1 perc szans

    public List<Items> items;

    void Start ()
    {
        objectPooler = ObjectPooler.Instance;
    }
	
    public void SpawnItems ()
    {

        foreach (Items item in items)
        {
            for (int i = 0; i < item.Amount; i++)
            {
                objectPooler.SpawnFromPool(item.ItemTag, transform.position, Quaternion.identity);
            }
        }

        SpawnRandomItems();
    }


    void SpawnRandomItems ()
    {
        // The roll is 0 to 99: 0 spawns RandomItem3_1perc (1 in 100), 1 to 5 RandomItem2_5perc (5
        // in 100), 6 to 15 RandomItem1_10perc (10 in 100), and 16 to 99 nothing; the ranges do not
        // overlap, so at most one extra spawns.
        int RandomNumber = Random.Range(0, 100);

        if (RandomNumber == 0 && RandomItem3_1perc != "none")
        {
            objectPooler.SpawnFromPool(RandomItem3_1perc, transform.position, Quaternion.identity);
        }

        if (RandomNumber >= 1 && RandomNumber <= 5 && RandomItem2_5perc != "none")
        {
            objectPooler.SpawnFromPool(RandomItem2_5perc, transform.position, Quaternion.identity);
        }

        if (RandomNumber >= 6 && RandomNumber <= 15 && RandomItem1_10perc != "none")
        {
            objectPooler.SpawnFromPool(RandomItem1_10perc, transform.position, Quaternion.identity);
        }


    }


}

public class ObjectPooler : MonoBehaviour {

    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public static ObjectPooler Instance;

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    void Awake ()
    {
        Instance = this;
    }

    void Start ()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }

            // Dictionary.Add throws on a tag already added, so each pool tag must be unique.
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    public GameObject SpawnFromPool (string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist.");
            return null;
        }

        // The object is taken from the front and put back at the back, so a pool cycles through
        // its objects in order: with size 3, the fourth spawn reuses the first object.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();

        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        // The object is activated and placed before OnObjectSpawn runs, so that hook sees its new
        // position.
        IPooledObject pooledObj = objectToSpawn.GetComponent<IPooledObject>();

        if (pooledObj != null)
        {
            pooledObj.OnObjectSpawn();
        }

        poolDictionary[tag].Enqueue(objectToSpawn);

        return objectToSpawn;
    }

}
