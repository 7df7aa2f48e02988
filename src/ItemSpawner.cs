/*
 * Spawns totItems objects from the pool's tagItem queue at this object's position. Because the
 * loop compares against a float, 1.2 spawns two.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    private ObjectPooler objectPooler;
    public string tagItem;
    public float totItems;

    void Start()
    {
        objectPooler = ObjectPooler.Instance;
    }
    

    public void SpawnItems ()
    {
        for (int i = 0; i < totItems; i++)
        {
            objectPooler.SpawnFromPool(tagItem, transform.position, Quaternion.identity);
        }
    }
}
