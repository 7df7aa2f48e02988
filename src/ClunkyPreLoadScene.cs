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
        // GameObject.Find sees only active objects, so the hidden part is looked up among the loaded scenes' roots.
        for (int i = 0; i < SceneManager.sceneCount; i++)
            foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                if (root.name == SceneObjToActivate) root.SetActive(true);
    }
}
