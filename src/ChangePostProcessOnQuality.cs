/*
 * Each frame, fetches the Bloom settings from this object's post-processing volume and turns bloom
 * off at quality levels 0 and 1, and on at level 2 and above.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class ChangePostProcessOnQuality : MonoBehaviour
{
    private Bloom bloomLayer;



    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<PostProcessVolume>().profile.TryGetSettings(out bloomLayer);

        if(QualitySettings.GetQualityLevel() < 2)
        {
            
            bloomLayer.enabled.value = false;

        }
        else
        {

            bloomLayer.enabled.value = true;
        }

    }



}
