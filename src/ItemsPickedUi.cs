/*
 * Shows a short-lived pickup notice: ShowItemPicked clones the template into the vertical
 * container, sets its icon and localized name, and destroys the clone after TimeToDisappear
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

public class ItemsPickedUi : MonoBehaviour
{
    public GameObject ItemPickTemplate;
    public Transform VerticalGroupContainer;

    public float TimeToDisappear;

    public void ShowItemPicked(string ItemName, Sprite ItemIcon)
    {
        GameObject item_to_add = Instantiate(ItemPickTemplate.gameObject);
        // Passing false keeps the clone's local values rather than its world position, which suits
        // UI placed under a container.
        item_to_add.transform.SetParent(VerticalGroupContainer.transform, false);
        // The template may stay inactive in the scene; only the clone is switched on.
        item_to_add.SetActive(true);
        item_to_add.GetComponent<Image>().sprite = ItemIcon;
        item_to_add.GetComponentInChildren<Text>().text = DialogueManager.GetLocalizedText(ItemName);
        StartCoroutine(RemoveTheInfo(item_to_add));
    }

    IEnumerator RemoveTheInfo(GameObject go)
    {
        yield return new WaitForSeconds(TimeToDisappear);
        Destroy(go);
    }
}
