using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A non respawning enemy that shows up dead if it has already been defeated in the current scene
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/NonSpawnableEnemies Trigger")]
	public class NonSpawnableEnemiesTrigger : NonSpawnableEnemies
	{
		private void Start()
		{
			StartCoroutine(PostStart());
		}
		
		private IEnumerator PostStart() {
			// Half a second lets the save data load before the check.
			yield return new WaitForSeconds(0.5f);

			DisableIfAlreadyDefeated();
		}
		/// <summary>
		/// Disables the enemy if it has already been defeated in the current scene.
		/// </summary>
		protected virtual void DisableIfAlreadyDefeated()
   	 	{
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					// An ID past the end of the array means not defeated.
					if (scene.NonRespawningEnemies.Length > NonSpawningEnemyID && scene.NonRespawningEnemies[NonSpawningEnemyID])
					{
						Disable();
					}
				}
			}
		}
		
		protected virtual void Disable()
		{
			// The enemy stays in the scene with movement, AI and colliders switched off and plays
			// its death animation, instead of being deactivated.
			GetComponent<CorgiController>().enabled = false;
			GetComponent<AIBrain>().BrainActive = false;
			GetComponent<BoxCollider2D>().enabled = false;
			
			var boxesInChildren = GetComponentsInChildren<BoxCollider2D>();
			if(boxesInChildren != null)
            {
				foreach (var b in boxesInChildren)
                {
					b.enabled = false;
                }
            }

			// Sets Death and clears Alive so the animator rests in the dead state.
			GetComponentInChildren<Animator>().SetTrigger("Death");
			GetComponentInChildren<Animator>().SetBool("Alive", false);
		}
	}
}
