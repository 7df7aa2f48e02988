/*
 * Keeps a fixed ring of prebuilt, inactive instances per tag and reuses them in order. Start fills
 * one queue per Pool entry. SpawnFromPool takes the front object, activates and places it, runs
 * its IPooledObject hook and requeues it at the back.
 */
using System.Collections.Generic;
using UnityEngine;

public class FartsPooler : MonoBehaviour
{
    
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;

    }

    public static FartsPooler Instance;

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;



    void Awake()
    {
        Instance = this;
        
    }

    /// <summary>
    /// Instance is set in Awake, but the queues are built here, so spawning only works after this
    /// Start. A duplicate tag makes Dictionary.Add throw.
    /// </summary>
    void Start()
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
            poolDictionary.Add(pool.tag,objectPool);
        }
    }

    public GameObject SpawnFromPool (string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
            {
                Debug.LogWarning("Pool with tag " + tag + " doesn't exist.");
                return null;
            }
        // With size 3, the fourth spawn reuses the first object even if it is still active. A pool
        // of size 0 has nothing to dequeue.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;
        IPooledObject pooledObj = objectToSpawn.GetComponent<IPooledObject>();
        if (pooledObj != null)
        {
            pooledObj.OnObjectSpawn();
        }
        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }
}
