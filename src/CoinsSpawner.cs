/*
 * Spawns totCoins objects from the pool's "Coins1" queue, half a unit above this object. A
 * fractional count rounds up, so 2.5 spawns three.
 */
using UnityEngine;

public class CoinsSpawner : MonoBehaviour
{
    private ObjectPooler objectPooler;
    public float totCoins;

    void Start()
    {
        objectPooler = ObjectPooler.Instance;
    }
    

    public void SpawnCoins ()
    {
        for (int i = 0; i < totCoins; i++)
        {
            objectPooler.SpawnFromPool("Coins1", new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), Quaternion.identity);
        }
    }

}
