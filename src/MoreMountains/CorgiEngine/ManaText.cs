/*
 * Writes the Player-tagged object's mana as current/maximum, such as "30/50", into a Text every
 * frame; the player is looked up once in Start.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{

public class ManaText : MonoBehaviour
{
	protected Mana playerMana;
	public Text manaInfoText;

	 protected void Start()
	{
		playerMana = GameObject.FindWithTag("Player").GetComponent<Mana>();
	}

	 protected void Update()
	{
		manaInfoText.text = playerMana.CurrentMana.ToString() + "/" + playerMana.MaximumMana.ToString();
	}
}
}
