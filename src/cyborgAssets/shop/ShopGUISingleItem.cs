/*
 * Drives one shop tile bound to the shop list entry at index. It redraws price, name, unlock
 * notification, the temporary-selection marker and one of three states (selected, unlocked,
 * locked) on enable, on Start and on both ShopItems selection events. A click only temporarily
 * selects the item. Committing happens through the manager's header select button, or directly
 * through SelectItem when header buttons are off. Buying and the coins message go through
 * ShopItems and ShopGUIManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Assets.com.cyborgAssets.shop.ShopGUIManager;
using Assets.com.cyborgAssets.gui.oneMethod;

namespace Assets.com.cyborgAssets.shop
{
public class ShopGUISingleItem : MonoBehaviour
{
    public ShopItems shopItems;
    public int index;
    public Text priceLabel;
    public Text nameLabel;
    public GameObject temporarySelectedGameObject;
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject selectedButton;

    //notification
    public OneMethodGUIButtonNotification buttonNotification;
    public Image circleBackground;
    public Image itemImage;

    [Header("Auto")]
    public ShopGUIManager shopGUIManager;
    public bool autoLoadItem = true;
    public Color backgroundSelectedColor = Color.cyan;
    public Color backgroundUnlockedColor = Color.cyan;
    public Color backgroundLockedColor = Color.grey;
    public bool autoLoadShopIcon = true;

    /// <summary>
    /// Builds the notification key from the item's save ID; for example an ID of "sword" gives
    /// "ItemUnlockedNotification_sword".
    /// </summary>
    public static string GetShopSingleItemNotificationButtonID(string _itemUniqueSaveID)
    {
        return "ItemUnlockedNotification_" + _itemUniqueSaveID;
    }

    void OnEnable()
    {
        ShopItems.SelectedItemChanged += OnSelectedItemChanged;
        ShopItems.TemporarySelectedItemChanged += OnTemporarySelectedItemChanged;

        //auto update
        if (autoLoadItem)
        {
            UpdateGUI();
        }
    }

    void OnDisable()
    {
        ShopItems.SelectedItemChanged -= OnSelectedItemChanged;
        ShopItems.TemporarySelectedItemChanged -= OnTemporarySelectedItemChanged;
    }

    void OnSelectedItemChanged()
    {
        UpdateGUI();
    }
    void OnTemporarySelectedItemChanged()
    {
        UpdateGUI();
    }

    void Start()
    {
        if (autoLoadShopIcon)
        {
            itemImage.sprite = GetTargetItem().shopIcon;
        }

        if (autoLoadItem)
        {
            UpdateGUI();
        }       
    }

    ShopSingleItem GetShopItem()
    {
        return shopItems.shopItemsList[index];
    }

    [EditorButton()]
    public void UpdateGUI()
    {
        //in currency
        ShopSingleItem _item = GetShopItem();
        priceLabel.text = _item.price.ToString();
        nameLabel.text = _item.DisplayName;

        //notification
        if (shopItems.showUnlockedItemRedNotification)
        {
            buttonNotification.uniqueSaveID = GetShopSingleItemNotificationButtonID(_item.uniqueSaveID);
            buttonNotification.UpdateNotificationState();
        }

        //temporary selected active switch 
        if (shopItems.GetTemporarySelectedItem() == _item)
        {
            temporarySelectedGameObject.SetActive(true);
        }
        else
        {
            temporarySelectedGameObject.SetActive(false);
        }



        //item is selected
        if (_item == shopItems.GetSelectedItem())
        {
            SelectedGUIEffects();
            return;
        }



        //item is unlocked
        if (_item.savedData.isUnlocked)
        {
            UnlockedGUIEffects();
            return;
        }
        
        //item is locked
        if (!_item.savedData.isUnlocked)
        {
            BuyGUIEffects();
            return;
        }
    }

    [EditorButton()]
    void SelectedGUIEffects()
    {   
        selectedButton.SetActive(true);
        selectButton.SetActive(false);
        buyButton.SetActive(false);
        itemImage.color = Color.white;
        circleBackground.color = backgroundSelectedColor;
    }

    [EditorButton()]
    void UnlockedGUIEffects()
    {     
        selectedButton.SetActive(false);
        selectButton.SetActive(true);
        buyButton.SetActive(false);
        itemImage.color = Color.white;
        circleBackground.color = backgroundUnlockedColor;
    }

    [EditorButton()]
    void BuyGUIEffects()
    {
        selectedButton.SetActive(false);
        selectButton.SetActive(false);
        buyButton.SetActive(true);
        itemImage.color = Color.grey;
        circleBackground.color = backgroundLockedColor;
    }

    [EditorButton()]
    public void TryBuyItem()
    {
        ShopSingleItem _item = GetTargetItem();


        // On a failed purchase the only feedback is the not-enough-coins label for its default 2
        // seconds; this tile is not redrawn.
        if (shopItems.TryBuyItem(_item))
        {
            //success buy
            UpdateGUI();
        }
        else
        {
            shopGUIManager.ShowNoEnoughCoinsLabel();
        }
    }

    public void ShowAchievementDescriptionModal()
    {
        //get text
        ShopSingleItem _item = GetTargetItem();
        string description = ShopItemsLocalization.GetAchievementDescription(shopItems, _item);
        Debug.Log(description + "===============");
        // Replaces the first space-separated word with a fixed word and joins the pieces without
        // spaces: "Reach 50 points" becomes that word followed by "50points", and an empty
        // description yields the word alone.
        string[] descrptions = description.Split(' ');
        descrptions[0] = "完成"; 
        description = string.Concat(descrptions);
        // With the header option on, the text goes to the header and the modal is skipped.
        if (shopGUIManager.showAchievementDescriptionInHeader)
        {
            
            shopGUIManager.DisplayAchievementDescriptionInHeader(description);
            return;
        }

        //modal ok instance
        OneMethodGUIModalOK.instance.ShowGUI(
            10000000,
            0,
            false,
            _item.DisplayName,
            _item.shopIcon,
            description,
            null);
    }


    void TemporarySelectThisItem()
    {
        ShopSingleItem _item = GetTargetItem();
        shopItems.SetTemporarySelectedItem(_item);
    }

    /// <summary>
    /// Returns null with a logged error when index is at or past the list length.
    /// </summary>
    ShopSingleItem GetTargetItem()
    {
        if(index >= shopItems.shopItemsList.Count)
        {
            Debug.LogError("shop gui index is larger than shop items list count, game object name = " + gameObject.name);
            return null;
        }
        return shopItems.shopItemsList[index];
    }

    [EditorButton()]
    public void SelectItem()
    {
        ShopSingleItem _item = GetTargetItem();
        // The temporary selection is set to the same item before committing, so both selections
        // agree after the click.
        shopItems.SetTemporarySelectedItem(_item);
        shopItems.SelectItem(_item);
        buttonNotification.SaveHideNotification();

        //close shop on item select
        if (shopGUIManager.closeShopOnItemSelect)
        {
            shopItems.HideShopScene();
            OMGUI_ShopItems.instance.HideGUI();

            //top notification
            if (shopGUIManager.showTopNotificationOnSelectingItem)
            {
                OneMethodGUITopNotification.instance.ShowNotification(2, _item.shopIcon, _item.GetSelectedString());
            }
        }
    }

    [EditorButton()]
    public void UnlockedItemClickActions()
    {

        //hide notification
        buttonNotification.SaveHideNotification();

        //show select button in header
        shopGUIManager.ShowHeaderSelectButton_HideAllOthers();

        //temporary select item
        if (shopGUIManager.headerButtonsEnabled)
        {
            TemporarySelectThisItem();

            return;
        }

        //skip header elements thing
        SelectItem();
    }
    [EditorButton()]
    public void LockedItemClickActions()
    {
        //debug
        Debug.Log("ShopGUISingleItem_LockedItemClickActions***********");

        //hide all header elements
        shopGUIManager.HideAllHeaderElements();
        ShowAchievementDescriptionModal();


        //temporary select item
        TemporarySelectThisItem();
    }
    [EditorButton()]
    public void SelectedItemClickActions()
    {
        //debug
        Debug.Log("ShopGUISingleItem_SelectedItemClickActions=======");

        //temporary select item
        TemporarySelectThisItem();
        shopGUIManager.HideAllHeaderElements();
        shopGUIManager.ShowHeaderSelectedLabel();
    }
}
}
