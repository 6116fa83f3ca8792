/*
 * Shows and hides the shop items screen through showGUIFor, and other shop scripts reach it
 * through the static instance. Each open resets the shop's temporary selection to the committed
 * selected item. A close action supplied by the caller runs when the screen is hidden.
 */
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.shop
{
public class OMGUI_ShopItems : MonoBehaviour
{
    public static OMGUI_ShopItems instance;
    public ShowGUIFor showGUIFor;

    [Header("Refs")]
    public ShopGUIManager shopGUIManager;
    public Button closeButton;
    public UnityEvent closeGUIEvent;

    public bool isSimpleSingleton = true;

    void Awake()
    {
        // With isSimpleSingleton off, instance is left as it was, so it may refer to another
        // object or stay null.
        if (isSimpleSingleton)
        {
            instance = this;
        }
    }

    [EditorButton()]
    public void ShowGUI(UnityAction closeGUIAction)
    {
        showGUIFor.ShowGUI();

        shopGUIManager.shopItemsContainer.shopItems.SetTemporarySelectedItem(shopGUIManager.shopItemsContainer.shopItems.GetSelectedItem());

        // Listeners are replaced on every open, so only the latest caller's close action runs; a
        // null action leaves none.
        closeGUIEvent.RemoveAllListeners();
        if (closeGUIAction != null)
        {
            closeGUIEvent.AddListener(closeGUIAction);
        }
        // Inactive children are included, and matching is exact, so a label already replaced is
        // not matched again by the second check.
        Text[] textArray = GetComponentsInChildren<Text>(true);
        foreach (Text _text in textArray)
        {
            Debug.Log(_text.text + "============");
            if ("Selected" == _text.text)
            {
                _text.text = "已选择";
                Debug.Log(_text.name + "======Selected************");
            }
            if ("Select" == _text.text)
            {
                _text.text = "选择";
                Debug.Log(_text.name + "======Select-------------");
            }
        }
    }

    [EditorButton()]
    public void HideGUI()
    {
        // The close action runs before the screen is hidden.
        closeGUIEvent.Invoke();
        showGUIFor.HideGUI();
    }
}
}
