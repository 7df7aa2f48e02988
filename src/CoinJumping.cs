/*
 * Gives an object a random velocity each time a pool spawns it: x within ±sideForce, y from half
 * of upForce up to upForce.
 */
using UnityEngine;

public class CoinJumping : MonoBehaviour, IPooledObject
{
    public float upForce = 1f;
    public float sideForce = 0.1f;

    public void OnObjectSpawn() {
            float xForce = Random.Range(-sideForce, sideForce);
            float yForce = Random.Range(upForce/2, upForce);
            Vector3 force = new Vector3(xForce, yForce);
            GetComponent<Rigidbody2D>().velocity = force;
        }
}
