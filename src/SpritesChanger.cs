/*
 * Assigns sprites from set A or set B to a list of UI Images, pairing each image with the sprite
 * at the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpritesChanger : MonoBehaviour
{
    public Image[] ImagesToChange;
    public Sprite[] SpritesA, SpritesB;

    public void SetSpritesA()
    {
        for(int i = 0; i < ImagesToChange.Length; i++)
        {
            // When there are more images than sprites, every image gets the first sprite; for
            // example, three images with two sprites all show SpritesA[0].
            if(ImagesToChange.Length > SpritesA.Length)
            {
                ImagesToChange[i].sprite = SpritesA[0];
            }
            else
            {
                ImagesToChange[i].sprite = SpritesA[i];
            }            
        }        
    }

    public void SetSpritesB()
    {
        for (int i = 0; i < ImagesToChange.Length; i++)
        {
            // This is the same rule as SetSpritesA, applied to SpritesB.
            if (ImagesToChange.Length > SpritesB.Length)
            {
                ImagesToChange[i].sprite = SpritesB[0];
            }
            else
            {
                ImagesToChange[i].sprite = SpritesB[i];
            }
        }
    }
}
