/*
 * Runs the shop screen's header and the not-enough-coins message. The header holds a text label, a
 * select button and a selected label; every show or hide method except the two label ones does
 * nothing when headerButtonsEnabled is off. Item tiles call into it for header state and the coins
 * message. While enabled, it refreshes the header text whenever ShopItems raises
 * SelectedItemChanged. An editor button also spawns one item tile per enabled shop item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Assets.com.cyborgAssets.shop.ShopGUISingleItem;
using Assets.com.cyborgAssets.gui.oneMethod;

namespace Assets.com.cyborgAssets.shop
{
public class ShopGUIManager : MonoBehaviour
{
    public static ShopGUIManager instance;
    public Text noEnoughCoinsLabel;
    public ShopItemsContainer shopItemsContainer;
    /// <summary>
    /// Read by both this class and ShopGUISingleItem to decide whether committing a selection
    /// closes the shop.
    /// </summary>
    public bool closeShopOnItemSelect = true;
    public bool showTopNotificationOnSelectingItem;
    public GameObject selectButton_InHeader;
    public GameObject selectedLabel_InHeader;
    [Header("Header Buttons Enabled")]
    [Tooltip("Created to revert V1.35 changes, disabled means all the methods to show & hide header buttons will do nothing")]
    public bool headerButtonsEnabled = true;
    [Header("Achievement in header")]
    public bool showAchievementDescriptionInHeader;
    public Text headerLabel;
    [Header("Auto name in header")]
    public bool autoDisplayItemNameInHeader = true;



    [Header("generate items button")]
    public Transform itemsParent;
    public GameObject itemGUIPrefab;





    Coroutine disableNoEnoughCoinsLabelCoroutine;

    void Awake()
    {
        Debug.Log("ShopGUIManager_Awake=============");
        instance = this;
        noEnoughCoinsLabel.gameObject.SetActive(false);
          // HideAllHeaderElements is a no-op when headerButtonsEnabled is off, so the header then
          // keeps whatever the scene set.
          HideAllHeaderElements();
    }
    void OnEnable()
    {
        Debug.Log("ShopGUIManager_OnEnable=============");

        // With header buttons enabled, the label this shows is hidden again just below, so the
        // header opens with only the selected label visible, though its text is still refreshed.
        UpdateHeaderLabel();

        //make sure the header elements are only the ones we want
        if (headerButtonsEnabled)
        {
            HideAllHeaderElements();
            ShowHeaderSelectedLabel();
        }

        ShopItems.SelectedItemChanged += OnSelectedItemChanged;

        // The loading overlay is hidden if one exists; a missing instance is simply skipped.
        if (OneMethodGUILoadingCanvas.instance != null)
        {
            OneMethodGUILoadingCanvas.instance.HideGUI();
        }
    }
    void OnDisable()
    {
        Debug.Log("ShopGUIManager_OnDisable=============");
        ShopItems.SelectedItemChanged -= OnSelectedItemChanged;
        noEnoughCoinsLabel.gameObject.SetActive(false);
    }


    void OnSelectedItemChanged()
    {
        UpdateHeaderLabel();
        Debug.Log(headerLabel.text + "================");
    }
    void UpdateHeaderLabel()
    {
        Debug.Log("ShopGUIManager_UpdateHeaderLabel=============");
        //hide all elements first
        HideAllHeaderElements();

        //active header label
        ShowHeaderLabel();

        //update text
        if (autoDisplayItemNameInHeader)
        {
            // Reads the committed selection, not the temporary one, so browsing items does not
            // change this text.
            headerLabel.text = shopItemsContainer.shopItems.GetSelectedItem().DisplayName;
        }
    }
    /// <summary>
    /// Not guarded by headerButtonsEnabled, unlike the button methods, so the label can appear even
    /// when header buttons are turned off.
    /// </summary>
    public void ShowHeaderLabel()
    {
        Debug.Log("ShopGUIManager_ShowHeaderLabel=============");
        headerLabel.gameObject.SetActive(true);
    }
    public void HideHaderLabel()
    {
        Debug.Log("ShopGUIManager_HideHaderLabel=============");
        headerLabel.gameObject.SetActive(false);
    }

    public void HideAllHeaderElements()
    {
        Debug.Log("ShopGUIManager_HideAllHeaderElements=============");
        if (!headerButtonsEnabled)
        {
            return;
        }

        headerLabel.gameObject.SetActive(false);
        selectButton_InHeader.SetActive(false);
        selectedLabel_InHeader.SetActive(false);
    }
    /// <summary>
    /// Clears the header before showing the select button, whereas ShowHeaderSelectButton leaves
    /// the other elements as they are.
    /// </summary>
    public void ShowHeaderSelectButton_HideAllOthers()
    {
        Debug.Log("ShopGUIManager_ShopHeaderSelectButton_HideAllOthers=============");
        if (!headerButtonsEnabled)
        {
            return;
        }

        HideAllHeaderElements();
        ShowHeaderSelectButton();
    }
    public void ShowHeaderSelectButton()
    {
        Debug.Log("ShopGUIManager_ShowHeaderSelectButton=============");
        if (!headerButtonsEnabled)
        {
            return;
        }

        selectButton_InHeader.SetActive(true);
    }
    public void ShowHeaderSelectedLabel()
    {
        Debug.Log("ShopGUIManager_ShowHeaderSelectedLabel=============");
        if (!headerButtonsEnabled)
        {
            return;
        }

        selectedLabel_InHeader.SetActive(true);
    }
    public void HideHeaderSelectButton()
    {
        Debug.Log("ShopGUIManager_HideHeaderSelectButton=============");
        if (!headerButtonsEnabled)
        {
            return;
        }

        selectButton_InHeader.SetActive(false);
    }
    /// <summary>
    /// Commits the item the player was browsing; this is the second step after
    /// UnlockedItemClickActions has temporarily selected it.
    /// </summary>
    public void HeaderSelectButtonClickActions()
    {
        Debug.Log("ShopGUIManager_HeaderSelectButtonClickActions=============");
        ShopSingleItem _item = shopItemsContainer.shopItems.GetTemporarySelectedItem();
        if (_item == null)
        {
            Debug.LogError("No temporary item is selected, select button should not be shown if no temporary selected item is shown, will return");

            return;
        }

        //select item
        shopItemsContainer.shopItems.SelectItem(_item);

        //show selected label in header corner
        HideAllHeaderElements();
        ShowHeaderSelectedLabel();

        // Closing goes through the static OMGUI_ShopItems instance, whose HideGUI also fires the
        // close action given when the shop was opened.
        if (closeShopOnItemSelect)
        {
            OMGUI_ShopItems.instance.HideGUI();
        }
    }
    /// <summary>
    /// The header text set here stays until the next SelectedItemChanged, since only committed
    /// selection changes rewrite it in this class.
    /// </summary>
    public void DisplayAchievementDescriptionInHeader(string _description)
    {
        Debug.Log("ShopGUIManager_DisplayAchievementDescriptionInHeader=============");
        HideAllHeaderElements();
        ShowHeaderLabel();
        headerLabel.text = _description;
    }
    /// <summary>
    /// Repeated calls restart the timer rather than stacking: with the default of 2 seconds, calls
    /// at 0 s and 1.5 s hide the label at 3.5 s.
    /// </summary>
    public void ShowNoEnoughCoinsLabel(float _duration = 2)
    {
        Debug.Log("ShopGUIManager_ShowNoEnoughCoinsLabel=============");
        //show no enough coins label and start a timer to disable it
        noEnoughCoinsLabel.gameObject.SetActive(true);

        //stop coroutine if any coroutines
        if (disableNoEnoughCoinsLabelCoroutine != null)
        {
            StopCoroutine(disableNoEnoughCoinsLabelCoroutine);
        }

        //restart if any
        disableNoEnoughCoinsLabelCoroutine = StartCoroutine(DisableNoEnoughCoinsLabel(_duration));
    }
    IEnumerator DisableNoEnoughCoinsLabel(float _duration)
    {
        Debug.Log("ShopGUIManager_DisableNoEnoughCoinsLabel=============");
        yield return new WaitForSeconds(_duration);
        // A disable in mid-timer stops this; OnDisable hides the label then.
        noEnoughCoinsLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds tiles on each press without clearing itemsParent first. Each tile's index is its
    /// position in the full list, not a count of enabled items, so with item 1 of four disabled the
    /// tiles get indices 0, 2 and 3.
    /// </summary>
    [EditorButton()]
    public void EditorGenerateAllEnabledShopItems()
    {
        Debug.Log("ShopGUIManager_EditorGenerateAllEnabledShopItems=============");
        ShopItems _shopItems = shopItemsContainer.shopItems;
        for (int i = 0; i < _shopItems.shopItemsList.Count; i++)
        {
            //skip disabled items
            if (!_shopItems.shopItemsList[i].enabledMine)
            {
                continue;
            }

            //generate
            GameObject selectItem = Instantiate(itemGUIPrefab, itemGUIPrefab.transform.position, itemGUIPrefab.transform.rotation, itemsParent);
            ShopGUISingleItem shopGUI = selectItem.GetComponent<ShopGUISingleItem>();
            shopGUI.index = i;
            shopGUI.shopGUIManager = this;
        }
    }
}
}
