/*
 * Plays the new-character sound whenever ShopItems raises UnlockedNewItem. Awake keeps the first
 * instance alive across scene loads, and any later copy disables itself. The handler is added in
 * OnEnable and removed in OnDisable, so a disabled duplicate holds no handler.
 */
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.sfx.sfxCollections;
using UnityEngine;


namespace Assets.com.cyborgAssets.shop
{
    /// <summary>
    /// Plays a sfx when a new shop item is unlocked
    /// </summary>
    public class ShopItemsSFXSingleton : MonoBehaviour
    {
        private static ShopItemsSFXSingleton instance;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
            }
            else if (instance != this)
            {
                enabled = false;
            }
        }

        private void OnEnable()
        {
            ShopItems.UnlockedNewItem += OnUnlockedNewItem;
            
        }

        private void OnDisable()
        {
            ShopItems.UnlockedNewItem -= OnUnlockedNewItem;
        }

        private void OnUnlockedNewItem(ShopSingleItem _shopSingleItem)
        {
            
            // The unlocked item is ignored: every unlock plays the same clip, at the NEW_CHARACTER
            // priority passed to TryPlayImportantSFX.
            ClaireSFX.TryPlayImportantSFX(SFXCollection2D.instance.newCharacter_moveItRight, sfx.ClairePriority.NEW_CHARACTER);
        }
    }
}
