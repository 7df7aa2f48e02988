/*
 * Runs a gate that needs five potatoes, one per area. On Start, each potato display object is
 * shown or hidden from its Lua flag, so deliveries already recorded in Lua are shown again.
 * InteractWithGate starts a coroutine that takes each potato the player holds from the tagged main
 * inventory, records it in Lua and shows it. The gate then opens only if all five flags are set.
 * Item names are fixed strings, while the Lua variable names come from the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;

public class ClunkyEvilGate : MonoBehaviour
{
    /// <summary>
    /// PositiveFeedback plays when the gate opens, NegativeFeedback when any flag is still missing,
    /// and PotatoAddedFeedback once per delivered potato.
    /// </summary>
    public MMFeedbacks PositiveFeedback;
    public MMFeedbacks NegativeFeedback;
    public MMFeedbacks PotatoAddedFeedback;

    //Potatoes

    public GameObject PotatoPrettyForest;
    /// <summary>
    /// Each Lua variable holds whether its potato has been delivered; it is read in Start and in
    /// GateTimer and set to true on delivery.
    /// </summary>
    public string LuaVarPrettyForest;

    public GameObject PotatoDarkForest;
    public string LuaVarDarkForest;

    public GameObject PotatoStinkyDungeon;
    public string LuaVarStinkyDungeon;

    public GameObject PotatoFoggyLake;
    public string LuaVarFoggyLake;

    public GameObject PotatoWasteland;
    public string LuaVarWasteland;

    /// <summary>
    /// Invoked for each interaction that finds all five flags true, after PositiveFeedback starts.
    /// </summary>
    public UnityEvent OnActivation;

    private void Start()
    {

        if (DialogueLua.GetVariable(LuaVarPrettyForest).asBool)
        {
            PotatoPrettyForest.SetActive(true);
        }
        else
        {
            PotatoPrettyForest.SetActive(false);
        }
        if (DialogueLua.GetVariable(LuaVarDarkForest).asBool)
        {
            PotatoDarkForest.SetActive(true);
        }
        else
        {
            PotatoDarkForest.SetActive(false);
        }
        if (DialogueLua.GetVariable(LuaVarStinkyDungeon).asBool)
        {
            PotatoStinkyDungeon.SetActive(true);
        }
        else
        {
            PotatoStinkyDungeon.SetActive(false);
        }
        if (DialogueLua.GetVariable(LuaVarFoggyLake).asBool)
        {
            PotatoFoggyLake.SetActive(true);
        }
        else
        {
            PotatoFoggyLake.SetActive(false);
        }
        if (DialogueLua.GetVariable(LuaVarWasteland).asBool)
        {
            PotatoWasteland.SetActive(true);
        }
        else
        {
            PotatoWasteland.SetActive(false);
        }

    }

    public void InteractWithGate()
    {

        StartCoroutine(GateTimer());

    }


    IEnumerator GateTimer()
    {
        // Each held potato is delivered in turn and followed by a two second wait; only one of
        // each kind is removed even if the player holds several.
        Inventory MainInventory = GameObject.FindGameObjectWithTag("MainInventory").GetComponent<Inventory>();

        if (MainInventory.GetQuantity("Potato_PrettyForest") >= 1)
        {
            PotatoAddedFeedback.PlayFeedbacks();
            DialogueLua.SetVariable(LuaVarPrettyForest, true);
            PotatoPrettyForest.SetActive(true);
            RemoveItemByName("Potato_PrettyForest", 1);
            yield return new WaitForSeconds(2f);

        }
        if (MainInventory.GetQuantity("Potato_DarkForest") >= 1)
        {
            PotatoAddedFeedback.PlayFeedbacks();
            DialogueLua.SetVariable(LuaVarDarkForest, true);
            PotatoDarkForest.SetActive(true);
            RemoveItemByName("Potato_DarkForest", 1);
            yield return new WaitForSeconds(2f);

        }
        if (MainInventory.GetQuantity("Potato_StinkyDungeon") >= 1)
        {
            PotatoAddedFeedback.PlayFeedbacks();
            DialogueLua.SetVariable(LuaVarStinkyDungeon, true);
            PotatoStinkyDungeon.SetActive(true);
            RemoveItemByName("Potato_StinkyDungeon", 1);
            yield return new WaitForSeconds(2f);

        }
        if (MainInventory.GetQuantity("Potato_FoggyLake") >= 1)
        {
            PotatoAddedFeedback.PlayFeedbacks();
            DialogueLua.SetVariable(LuaVarFoggyLake, true);
            PotatoFoggyLake.SetActive(true);
            RemoveItemByName("Potato_FoggyLake", 1);
            yield return new WaitForSeconds(2f);

        }
        if (MainInventory.GetQuantity("Potato_Wasteland") >= 1)
        {
            PotatoAddedFeedback.PlayFeedbacks();
            DialogueLua.SetVariable(LuaVarWasteland, true);
            PotatoWasteland.SetActive(true);
            RemoveItemByName("Potato_Wasteland", 1);
            yield return new WaitForSeconds(2f);

        }

        // The flags are read back from Lua, so potatoes given in earlier interactions count.
        // Example: with three already recorded and the last two held now, the two deliveries take
        // four seconds, then the gate opens.
        if (DialogueLua.GetVariable(LuaVarPrettyForest).asBool)
        {
            if (DialogueLua.GetVariable(LuaVarDarkForest).asBool)
            {
                if (DialogueLua.GetVariable(LuaVarStinkyDungeon).asBool)
                {
                    if (DialogueLua.GetVariable(LuaVarFoggyLake).asBool)
                    {
                        if (DialogueLua.GetVariable(LuaVarWasteland).asBool)
                        {

                            PositiveFeedback.PlayFeedbacks();
                            if (OnActivation != null)
                            {
                                OnActivation.Invoke();
                            }

                            // Ends the coroutine here so NegativeFeedback does not also play.
                            yield break;
                        }
                    }
                }
            }
        }

        // Reached whenever any of the five flags is false, including after partial deliveries in
        // this same call.
        NegativeFeedback.PlayFeedbacks();

    }


    /// <summary>
    /// Removes the given quantity from one inventory slot holding the item and returns the
    /// inventory's result, or false when no index is found for the name.
    /// </summary>
    public virtual bool RemoveItemByName(string itemName, int quantity)
    {

        Inventory MainInventory = GameObject.FindGameObjectWithTag("MainInventory").GetComponent<Inventory>();
        List<int> indexes = MainInventory.InventoryContains(itemName);

        if (indexes.Count > 0)
        {
            // Takes the last index in the returned list, so with the item in slots 2 and 5 the
            // removal comes from slot 5.
            int index = indexes[indexes.Count - 1];
            return MainInventory.RemoveItem(index, quantity);
        }

        return false;
    }

}
