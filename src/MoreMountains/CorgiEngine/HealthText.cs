/*
 * Writes the Player-tagged object's health as current/maximum, such as "40/100", into a Text every
 * frame; the player is looked up once in Start.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{

public class HealthText : MonoBehaviour
{
	protected Health playerHealth;
	public Text healthInfoText;

	 protected void Start()
	{
		playerHealth = GameObject.FindWithTag("Player").GetComponent<Health>();
	}

	 protected void Update()
	{
		healthInfoText.text = playerHealth.CurrentHealth.ToString() + "/" + playerHealth.MaximumHealth.ToString();
	}
}
}
