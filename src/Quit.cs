/*
 * Closes the running application through Application.Quit whenever QuitGame is invoked.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
   public virtual void QuitGame(){
	Application.Quit();

}
}
