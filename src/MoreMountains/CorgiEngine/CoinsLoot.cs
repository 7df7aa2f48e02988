using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this script to an object and it'll turn it into a coin, adding points to your score when collecting it
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Coins")]
	public class CoinsLoot : MonoBehaviour
    {
		/// <summary>
		/// Amount added on pickup; this coin has no ID and is never recorded in the save.
		/// </summary>
		public int moneyToAdd;
		public MMFeedbacks PickFeedback;

		/// <summary>
		/// When we collide with a Player, we give our coin to it
		/// </summary>
		/// <param name="collider">Collider2D.</param>
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// if what's colliding with the coin ain't a characterBehavior, do nothing and exit
			if (!collider.CompareTag("Player"))
			{
				// Only colliders tagged "Player" collect the coin.
				return ;
			}
			// we add our score to the game manager
			FindObjectOfType<GameManagerClunky>().AddMoney(moneyToAdd);
			// Deactivating the coin stops it from being collected twice.
			gameObject.SetActive(false);

			// we play sounds and particles
			Effects();
		}

		/// <summary>
		/// Handles pick sound and effects instantiation
		/// </summary>
		public void Effects()
		{
			// Feedbacks play only in play mode.
			if (!Application.isPlaying)
			{
				return;
			}
			PickFeedback.PlayFeedbacks();
		}


	}
}
