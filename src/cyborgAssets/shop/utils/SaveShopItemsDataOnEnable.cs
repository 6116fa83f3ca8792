/*
 * Saves all data of the assigned ShopItems whenever this component becomes enabled.
 */
using UnityEngine;


namespace Assets.com.cyborgAssets.shop.utils
{
    public class SaveShopItemsDataOnEnable : MonoBehaviour
    {
        public ShopItems shopItems;
        private void OnEnable()
        {
            shopItems.SaveAllData();
        }
    }
}
