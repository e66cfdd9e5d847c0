/*
 * Adds bought items to the counts in the player data's shopItems; an item not yet there counts
 * from 0, so 3 grenades with none owned store 3.
 */
using System.Collections.Generic;
using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The player's shop items.
    /// </summary>
    public class CShopItemDataManager
    {
        public void PurchaseShopItemsTopDeal(EShopItemID pItem, int pCount)
        {
            Dictionary<EShopItemID, int> items = CSingleton<CZombieKiller>.Instance.GetPlayerData().shopItems;
            items.TryGetValue(pItem, out int count);
            items[pItem] = count + pCount;
        }
    }
}
