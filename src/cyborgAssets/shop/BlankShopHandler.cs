/*
 * Forwards the shop's selected item to inspector-wired listeners through OnShopSingleItemUpdated.
 * It does this once in Start and again whenever ShopItems raises SelectedItemChanged while this
 * component is enabled.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.shop
{
    public class BlankShopHandler : MonoBehaviour
    {
        public ShopItems shopItemsScriptableObject;
        public UpdateShopSingleItemEvent OnShopSingleItemUpdated;

        void OnEnable()
        {
            ShopItems.SelectedItemChanged += OnSelectedItemChanged;
        }

        void OnDisable()
        {
            ShopItems.SelectedItemChanged -= OnSelectedItemChanged;
        }

        void OnSelectedItemChanged()
        {
            UpdatePlayerArtToStoreSelectedItem();
        }

        void Start()
        {
            this.UpdatePlayerArtToStoreSelectedItem();
        }

        [EditorButton]
        public void UpdatePlayerArtToStoreSelectedItem()
        {
            ShopSingleItem shopSingleItem = this.shopItemsScriptableObject.GetSelectedItem();
            // With no selection, the listeners are not invoked and keep showing their previous
            // item.
            if (shopSingleItem == null)
            {
                Debug.LogWarning("no selected item in shop");
                return;

            }
            this.OnShopSingleItemUpdated.Invoke(shopSingleItem);
        }

    }

    /// <summary>
    /// Serializable UnityEvent subclass, so the one-argument event can be set up in the inspector.
    /// </summary>
    [Serializable]
    public class UpdateShopSingleItemEvent : UnityEvent<ShopSingleItem>
    {

    }
}
