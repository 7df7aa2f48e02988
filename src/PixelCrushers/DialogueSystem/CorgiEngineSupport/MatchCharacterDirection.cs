/*
 * Mirrors the facing of the Corgi Engine Character among its parents every frame, copying the sign
 * of its X scale when the character flips, or its Y rotation when it rotates instead.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.CorgiEngineSupport
{

    [AddComponentMenu("Pixel Crushers/Dialogue System/Third Party/Corgi/Match Character Direction")]
    public class MatchCharacterDirection : MonoBehaviour
    {

        private MoreMountains.CorgiEngine.Character character;

        private void Start()
        {
            character = GetComponentInParent<MoreMountains.CorgiEngine.Character>();
        }

        private void Update()
        {
            if (character.FlipModelOnDirectionChange)
            {
                // Only the sign comes from the character: an own X scale of 0.5 under a character
                // at -1 becomes -0.5.
                transform.localScale = new Vector3(
                    Mathf.Sign(character.transform.localScale.x) * Mathf.Abs(transform.localScale.x),
                    transform.localScale.y,
                    transform.localScale.z);
            }
            else if (character.RotateModelOnDirectionChange)
            {
                transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, character.transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z);
            }
        }
    }
}
