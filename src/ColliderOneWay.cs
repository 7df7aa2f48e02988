/*
 * Blocks a button-activated area while something enters this trigger from the side its up vector
 * points to, and unblocks it on any exit.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class ColliderOneWay : MonoBehaviour
{
	public bool AllowOneWayCollision = true;
	
	public ButtonActivated ButtonActivatedArea;

	void OnTriggerEnter2D(Collider2D collision)
	{
		Vector2 dirProbe = (collision.transform.position - transform.position).normalized;
		// A positive dot product means the other object lies on the up side; e.g. up (0,1) and an
		// object directly above gives 1.
		if (AllowOneWayCollision && (Vector2.Dot(transform.up, dirProbe) > 0))
		{
			ButtonActivatedArea.Activable = false;
		}
	}
	void OnTriggerExit2D(Collider2D collision)
	{
		ButtonActivatedArea.Activable = true;
	}
}
