/*
 * When a Dialogue System conversation ends, adds the value of the Lua variable MoneyToAdd to the
 * game manager's money.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public class MoneyAdder : MonoBehaviour
    {

        void OnConversationEnd(Transform actor)
        {
            var moneyToAdd = DialogueLua.GetVariable("MoneyToAdd").asInt;
            if (moneyToAdd != 0)
            {
                FindObjectOfType<GameManagerClunky>().AddMoney(moneyToAdd);
            }
            // Reset to 0 so the next conversation adds nothing unless it sets the variable again.
            DialogueLua.SetVariable("MoneyToAdd", 0);
        }
    }
}
