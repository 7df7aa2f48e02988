/*
 * When a collider tagged Player enters this object's 2D trigger, reads the Dialogue System Lua
 * flag for the selected tutorial part and asks the launcher to start that part only while the flag
 * is false.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class TutorialActivator : MonoBehaviour
{
    /// <summary>
    /// Set per instance; it picks both the Lua flag that is read and the launcher method that is
    /// called.
    /// </summary>
    public TutorialToLaunch _tutorialToLaunch;
    /// <summary>
    /// Must be assigned before the player can enter the trigger, because it is called without a
    /// null check.
    /// </summary>
    public TutorialLauncher tutorialLauncher;
    public enum TutorialToLaunch {
        SecondTutorial, FourthTutorial, FifthTutorial, SixthTutorial, SeventhTutorial, EighthTutorial, TenthTutorial
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Colliders with any other tag do nothing.
        if (other.tag == "Player")
        {
            // Example: with FifthTutorial, tutorial.part5 is read; if it is false,
            // LaunchFifthTutorial runs, and once it is true, re-entering the trigger does nothing.
            switch (_tutorialToLaunch) {
                case TutorialToLaunch.SecondTutorial: if (!DialogueLua.GetVariable("tutorial.part2").asBool) tutorialLauncher.LaunchSecondTutorial(); return;
                case TutorialToLaunch.FourthTutorial: if (!DialogueLua.GetVariable("tutorial.part4").asBool) tutorialLauncher.LaunchFourthTutorial(); return;
                case TutorialToLaunch.FifthTutorial: if (!DialogueLua.GetVariable("tutorial.part5").asBool) tutorialLauncher.LaunchFifthTutorial(); return;
                case TutorialToLaunch.SixthTutorial: if (!DialogueLua.GetVariable("tutorial.part6").asBool) tutorialLauncher.LaunchSixthTutorial(); return;
                case TutorialToLaunch.SeventhTutorial: if (!DialogueLua.GetVariable("tutorial.part7").asBool) tutorialLauncher.LaunchSeventhTutorial(); return;
                case TutorialToLaunch.EighthTutorial: if (!DialogueLua.GetVariable("tutorial.part8").asBool) tutorialLauncher.LaunchEighthTutorial(); return;
                case TutorialToLaunch.TenthTutorial: if(!DialogueLua.GetVariable("tutorial.part10").asBool) tutorialLauncher.LaunchTenthTutorial(); return;
                default: return;
            }
        }
    }
}
