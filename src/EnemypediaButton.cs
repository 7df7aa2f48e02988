/*
 * When this UI element gets selected, asks the scene's Enemypedia to show the card named CardName.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.EventSystems;

public class EnemypediaButton : MonoBehaviour, ISelectHandler
{
    public string CardName;
    
    public void OnSelect(BaseEventData eventData)
    {
        FindObjectOfType<Enemypedia>().ShowCard(CardName);

    }
}
