using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Marks an enemy that stays defeated once beaten, and reports its defeat for the current scene
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/NonSpawnableEnemies")]
	public class NonSpawnableEnemies : MonoBehaviour
	{
		/// <summary>
		/// Index into this scene's NonRespawningEnemies array.
		/// </summary>
		public int NonSpawningEnemyID = 0;
		
		public void Defeated()
		{
			// Call when the enemy is beaten so its defeat is saved for this scene.
			CorgiEngineNonSpawningEnemyEvent.Trigger(SceneManager.GetActiveScene().name, NonSpawningEnemyID);
		}
	}
}
