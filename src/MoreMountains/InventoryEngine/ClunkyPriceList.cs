/*
 * Looks up an item's price in a serialized list of item/price entries by matching asset names.
 * Items that aren't listed get a price of zero.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using System.Collections.Generic;

namespace MoreMountains.InventoryEngine
{
public class ClunkyPriceList : MonoBehaviour
{
    
    public List<ClunkyItemPrice> priceList = new List<ClunkyItemPrice>();
    
    public virtual int GetItemPrice(InventoryItem item)
    {
        int _price = 0;
        
        foreach(ClunkyItemPrice p in priceList)
        {
            // When several entries share a name, the last one in the list wins.
            if(p.Item.name == item.name)
            {
                _price = p.Price;                
            }
        }

        return _price;

    }
}
}
