using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this script to a chest and it'll notify the save system when it gets opened
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Chests")]
	public class Chests : MonoBehaviour
    {
		/// the ID of this chest. Each chest in a scene needs to have a unique ID
		public int ChestID;

        /// <summary>
        /// Call when the chest opens; the event is keyed by the active scene name and ChestID, so
        /// IDs must be unique per scene.
        /// </summary>
        public void Opened()
        {
            CorgiEngineChestEvent.Trigger(SceneManager.GetActiveScene().name, ChestID);
        }

		
	}
}
