/*
 * A public parameterless method that hides the shop scene through the ShopGUIManager singleton, so
 * it can be wired to a button event.
 */
using UnityEngine;


namespace Assets.com.cyborgAssets.shop.utils
{
    public class ShopCloseButton : MonoBehaviour
    {
        public void UnloadShopScene()
        {
            ShopGUIManager.instance.shopItemsContainer.shopItems.HideShopScene();
        }
    }
}
