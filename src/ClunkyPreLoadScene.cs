using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;

public class ClunkyPreLoadScene : MonoBehaviour
{
    public void LoadAdditiveScene(string SceneToLoad)
    {
        // Skips a scene that is already loaded, so repeated calls never add a second copy.
        if (!SceneManager.GetSceneByName(SceneToLoad).isLoaded)
        {
            SceneManager.LoadScene(SceneToLoad, LoadSceneMode.Additive);
        }
    }

    public void RemoveAdditiveScene(string SceneObjToDestroy)
    {
        // Destroys the first active object with that name; the loaded scene itself stays loaded.
        Destroy(GameObject.Find(SceneObjToDestroy));
    }

    public void ActivateScene(string SceneObjToActivate)
    {
        GameObject.Find(SceneObjToActivate).SetActive(true);
    }
}
