using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.InventoryEngine
{	
	/// <summary>
	/// A class used to display a status text when an interaction with an item fails (like : not enough space to drag it, etc)
	/// </summary>
	public class InventoryStatusIndicator : MonoBehaviour 
	{
		/// the duration of the status test
		public float durationTime = 1f;
		/// the text component
		private Text StatusText;

		/// <summary>
		/// On awake, gets text component.
		/// </summary>
		public void Awake()
		{
			// Requires a Text component on this same object. Without one, StatusText is null and
			// the assignment below throws.
			StatusText=this.transform.GetComponent<Text>();
			StatusText.text="";
		}

		/// <summary>
		/// Sets the status text.
		/// </summary>
		/// <param name="text">Text.</param>
		public virtual void SetStatus(string text)
		{
			StatusText.text = text;
			// An earlier timer is stopped, so each message stays its full durationTime.
			StopCoroutine("SelfDisable");
			StartCoroutine("SelfDisable");
		}

		/// <summary>
		/// Coroutine used to disable the text after a while
		/// </summary>
		/// <returns>The disable.</returns>
		IEnumerator SelfDisable()
		{
			// WaitForSeconds uses scaled time, so the message never clears while Time.timeScale is
			// 0.
			yield return new WaitForSeconds(durationTime);
			StatusText.text="";
		}
	}
}
