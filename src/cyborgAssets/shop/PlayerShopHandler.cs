/*
 * Keeps the player's visible art in step with the shop's selected item. On Start and on every
 * SelectedItemChanged it instantiates the selected item's art prefab, announces it through
 * OnUpdatePlayerArt, and swaps it in for the previous art object. The subscription lasts only
 * while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.shop
{
[System.Serializable]
public class UpdateArtEvent : UnityEvent<GameObject>
{
}

public class PlayerShopHandler : MonoBehaviour
{
    public GameObject playerArt;
    public Transform artParent;

    public ShopItems shopItemsScriptableObject;
    public UpdateArtEvent OnUpdatePlayerArt;

    public bool usePrefabLocalPosition;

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
        UpdatePlayerArtToStoreSelectedItem();
    }

    [EditorButton()]
    public void UpdatePlayerArtToStoreSelectedItem()
    {
        //find selected item
        ShopSingleItem _selectedItem = shopItemsScriptableObject.GetSelectedItem();

        //error check
        if (_selectedItem == null)
        {
            Debug.LogWarning("no selected item in shop");
            return;
        }

        //instantiate as a child of the player, or a certain parent if defined
        GameObject createdPlayerArt = Instantiate(_selectedItem.artPrefab, playerArt.transform.position, _selectedItem.artPrefab.transform.rotation, artParent);
        if (usePrefabLocalPosition)
        {
            createdPlayerArt.transform.localPosition = _selectedItem.artPrefab.transform.localPosition;
        }

        //invoke OnUpdatePlayerArt event
        OnUpdatePlayerArt.Invoke(createdPlayerArt);

        // The previous art is only deactivated, and playerArt is then repointed, so the next
        // change hides this new instance in turn.
        playerArt.SetActive(false);

        //save the current equipped art in this script
        playerArt = createdPlayerArt;
    }
}
}
