/*
 * Drives the underground travel map. When the panel is enabled it refreshes the coin line and
 * shows only the destination buttons whose Dialogue System Lua flag reads true. Every frame it
 * checks which UI object the EventSystem has selected and, if its name matches a destination
 * button, writes that destination's price from SetUndergroundTravel into TravelCost. Prices are
 * read each frame, not cached, so a changed price shows on the next frame.
 */
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleUndergroundMapButtons : MonoBehaviour
{
    public GameObject ButtonVillage;
    public GameObject ButtonPrettyForest;
    public GameObject ButtonDarkForest;
    public GameObject ButtonFoggyLake;
    public GameObject ButtonStinkyDungeon;
    public GameObject ButtonWasteland;
    public GameObject ButtonEvilCastle;

    public Text CoinsText;
    public Text TravelCost;
    
    
    /// <summary>
    /// Supplies the per-destination prices read in Update.
    /// </summary>
    public SetUndergroundTravel _setUndergroundTravel;

    private void OnEnable()
    {
        RefreshCoins();
        
        // The Lua flags are read again on every enable, so a discovery made while the panel was
        // hidden shows up the next time it opens.
        if (DialogueLua.GetVariable("MoleVillageDiscovered").AsBool)
        {
            ButtonVillage.SetActive(true);
        }
        else
        {
            ButtonVillage.SetActive(false);
        }

        if (DialogueLua.GetVariable("MolePrettyForestDiscovered").AsBool)
        {
            ButtonPrettyForest.SetActive(true);
        }
        else
        {
            ButtonPrettyForest.SetActive(false);
        }


        if (DialogueLua.GetVariable("MoleDarkForestDiscovered").AsBool)
        {
            ButtonDarkForest.SetActive(true);
        }
        else
        {
            ButtonDarkForest.SetActive(false);
        }

        if (DialogueLua.GetVariable("MoleFoggyLakeDiscovered").AsBool)
        {
            ButtonFoggyLake.SetActive(true);
        }
        else
        {
            ButtonFoggyLake.SetActive(false);
        }

        if (DialogueLua.GetVariable("MoleStinkyDungeonDiscovered").AsBool)
        {
            ButtonStinkyDungeon.SetActive(true);
        }
        else
        {
            ButtonStinkyDungeon.SetActive(false);
        }

        if (DialogueLua.GetVariable("MoleWastelandDiscovered").AsBool)
        {
            ButtonWasteland.SetActive(true);
        }
        else
        {
            ButtonWasteland.SetActive(false);
        }

        if (DialogueLua.GetVariable("MoleEvilCastleDiscovered").AsBool)
        {
            ButtonEvilCastle.SetActive(true);
        }
        else
        {
            ButtonEvilCastle.SetActive(false);
        }

    }

    private void Update()
    {
        // With nothing selected the last shown cost stays in place.
        if (EventSystem.current.currentSelectedGameObject == null){return;}
        
        // Matching is by GameObject name, so the buttons must keep these exact names; a selected
        // object with any other name leaves TravelCost unchanged.
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonVillage")
        {
            TravelCost.text = _setUndergroundTravel.VillagePrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonPrettyForest")
        {
            TravelCost.text = _setUndergroundTravel.PrettyForestPrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonDarkForest")
        {
            TravelCost.text = _setUndergroundTravel.DarkForestPrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonFoggyLake")
        {
            TravelCost.text = _setUndergroundTravel.FoggyLakePrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonStinkyDungeon")
        {
            TravelCost.text = _setUndergroundTravel.StinkyDungeonPrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonWasteland")
        {
            TravelCost.text = _setUndergroundTravel.WastelandPrice.ToString();
        }
        
        if (EventSystem.current.currentSelectedGameObject.name == "ButtonEvilCastle")
        {
            TravelCost.text = _setUndergroundTravel.EvilCastlePrice.ToString();
        }
        
        
    }

    /// <summary>
    /// Does nothing when CoinsText is unassigned or no GameManagerClunky exists in the scene.
    /// </summary>
    public virtual void RefreshCoins()
    {
        if (CoinsText != null)
        {
            GameManagerClunky moneyManager = FindObjectOfType<GameManagerClunky>();
            if (moneyManager != null)
            {
                CoinsText.text = DialogueManager.GetLocalizedText("I've ") + moneyManager.Money.ToString() +
                                 DialogueManager.GetLocalizedText(" coins") ;
            }
        }
    }
}
