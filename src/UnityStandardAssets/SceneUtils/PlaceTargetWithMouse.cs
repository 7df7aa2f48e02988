using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        // This needs to be on a mouse clickable object (e.g. the floor)
        // This script will place its parent at the mouse click position.

        public float surfaceOffset = 1.5f;		// this can be used for placing things like the camera target infront of the floor.
        public GameObject setTargetOn;			// this script will send a message to a gameobject to set a target to what is being clicked on

        private void Update()
        {
            if (Input.GetMouseButtonDown(0)) { 

                RaycastHit hit;
                // Needs a collider under the cursor and a camera tagged MainCamera; a miss leaves
                // the position unchanged.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    // A floor normal (0,1,0) with offset 1.5 places it 1.5 units above the hit.
                    transform.position = hit.point + hit.normal * surfaceOffset;

                    if (setTargetOn != null) setTargetOn.SendMessage("SetTarget", transform);
                }
            }
        }
    }
}
