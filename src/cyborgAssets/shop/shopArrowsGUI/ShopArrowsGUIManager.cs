/*
 * Runs the arrow-based shop view, which browses one item at a time by moving the temporary
 * selection. While enabled, it redraws on each TemporarySelectedItemChanged: arrow visibility, the
 * shop button notification and the achievement panel. Enable and disable both reset the temporary
 * selection to the committed item, so leaving the view drops any browsing.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using UnityEngine;

namespace Assets.com.cyborgAssets.shop.shopArrowsGUI
{
public class ShopArrowsGUIManager : MonoBehaviour
{
    public ShopArrowsGUIRefs shopArrowsGUIRefs;
    public GameObject rightArrow;
    public GameObject leftArrow;

    bool startWasCalled;

    void Start()
    {
        startWasCalled = true;
        shopArrowsGUIRefs.shopItemsContainer.shopItems.SetTemporarySelectedItem(shopArrowsGUIRefs.shopItemsContainer.shopItems.GetSelectedItem());
        UpdateGUI();
    }

    void OnEnable()
    {
        ShopItems.TemporarySelectedItemChanged += OnTemporaryItemChanged;
        // Unity calls OnEnable before Start, so the first OnEnable skips the reset and Start
        // performs it; later enables perform it themselves.
        if (startWasCalled)
        {
            shopArrowsGUIRefs.shopItemsContainer.shopItems.SetTemporarySelectedItem(shopArrowsGUIRefs.shopItemsContainer.shopItems.GetSelectedItem());
        }
        UpdateGUI();
    }
    void OnDisable()
    {
        ShopItems.TemporarySelectedItemChanged -= OnTemporaryItemChanged;
        shopArrowsGUIRefs.shopItemsContainer.shopItems.SetTemporarySelectedItem(shopArrowsGUIRefs.shopItemsContainer.shopItems.GetSelectedItem());
    }

    [EditorButton()]
    void OnTemporaryItemChanged()
    {
        UpdateGUI();
    }

    void UpdateGUI()
    {
        ShopItems _shopItems = shopArrowsGUIRefs.shopItemsContainer.shopItems;
        int temporarySelectedIndex = shopArrowsGUIRefs.shopItemsContainer.shopItems.GetTemporaryOrSelectedItemIndex();
        ShopSingleItem _singleItem = _shopItems.shopItemsList[temporarySelectedIndex];

        //Hide left arrow
        bool _arrowLeft = (true);
        // With a single-item list the index is both 0 and Count - 1, so both arrows are hidden.
        if (temporarySelectedIndex == 0)
        {
            _arrowLeft = false;
        }
        leftArrow.SetActive(_arrowLeft);

        //Hide right arrow
        bool _arrowRight = (true);
        if (temporarySelectedIndex == shopArrowsGUIRefs.shopItemsContainer.shopItems.shopItemsList.Count - 1)
        {
            _arrowRight = false;
        }
        rightArrow.SetActive(_arrowRight);


        //hide shop button notification when clicking on the shop arrow
        string shopButtonNotificationID = _shopItems.shopButtonNotificationID;
        OMGUINotificationData notificationData = OneMethodGUIButtonNotification.LoadV1Data(shopButtonNotificationID);
        // The stored notification is cleared when it was raised for the item now shown or when it
        // records no source item.
        if (notificationData.sourceItemID == _singleItem.uniqueSaveID || string.IsNullOrEmpty(notificationData.sourceItemID))
        {
            shopArrowsGUIRefs.shopButtonNotification.SaveHideNotification();
        }

        // Unlocked items hide the achievement panel; locked ones show their progress toward
        // unlocking.
        if (_singleItem.savedData.isUnlocked)
        {
            shopArrowsGUIRefs.shopArrowsAchievementModule.HideAchievement();
        }
        else
        {
            shopArrowsGUIRefs.shopArrowsAchievementModule.ShowAchievement(_singleItem);
        }
    }

    [EditorButton()]
    public void RightArrowClickActions()
    {
        shopArrowsGUIRefs.shopItemsContainer.shopItems.SelectAndORTemporarySelectNextItem();
    }
    [EditorButton()]
    public void LeftArrowClickActions()
    {
        shopArrowsGUIRefs.shopItemsContainer.shopItems.SelectAndORTemporarySelectPreviousItem();
    }
}
}
