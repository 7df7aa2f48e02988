using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Copies this object's Image sprite onto DestinationSprite, for example from a UI event.
/// </summary>
public class GiveThisSpriteToAnotherOne : MonoBehaviour
{
    public Image DestinationSprite;

    public void ChangeTheSprite()
    {
        DestinationSprite.sprite = GetComponent<Image>().sprite;
        
    }
}
