/*
 * Keeps the shop's item catalogue and achievement types in a ScriptableObject asset, and persists
 * each item's unlock and selection flags, each achievement's points and the coin count through
 * SaveGame, keyed by unique ids. Items unlock either by purchase with coins or when an
 * achievement's collected points reach the item's threshold. LoadAllData must run before the
 * achievement methods, because it fills every savedData and then builds the id lookups that
 * GetAchievementTypeByID and CheckToUnlockAchievementItem read. Changes made by the NoSave methods
 * stay in memory until SaveAllData writes them. Static events tell listeners when the selected
 * item changes, when the previewed item changes or when a new item is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.com.cyborgAssets.cyborgSettings;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using BayatGames.SaveGameFree;
using UnityEngine.SceneManagement;

namespace Assets.com.cyborgAssets.shop
{
    [System.Serializable]
    public class ShopSingleItem
    {
        public string displayName;
        /// <summary>
        /// Used as the SaveGame key for this item's savedData and to match items in GetItem and
        /// GetItemIndex, so two items sharing an id would read and write the same saved flags;
        /// ValidateItemsIDs logs an error when that happens.
        /// </summary>
        public string uniqueSaveID;
        public Sprite shopIcon;
        public GameObject artPrefab;
        [Header("price & achievemnt info")]
        public int price = 0;
        /// <summary>
        /// When true, and the item is neither startUnlocked nor already unlocked,
        /// InitDictOfAchievementTypesToLockedItems queues it under the achievement whose
        /// uniqueSaveID equals achievemntTypeUniqueSaveID.
        /// </summary>
        public bool isAchievementType;
        public string achievemntTypeUniqueSaveID;
        [Header("saved & default data")]
        public bool startUnlocked;
        /// <summary>
        /// Fallback used by GetSelectedItem when no item has a saved selection; ValidateItemsIDs
        /// expects at most one item to set it.
        /// </summary>
        public bool startSelected;
        /// <summary>
        /// LoadAllData replaces this with the saved copy or a fresh instance, so values set here in
        /// the inspector do not survive loading.
        /// </summary>
        public ShopSingleItemSavedData savedData;
        [Header("Keep it up specific data")]
        public GameObject ballArtPrefab;
        [Header("SnakeIO Data")]
        public SnakeSkinSO snakeIOSkinSO;
        [Header("enabled or not")]
        public bool enabledMine = true;
        /// <summary>
        /// Compared with the achievement's collectedPoints, and also the sort key of the locked
        /// queue, so lower thresholds unlock first.
        /// </summary>
        public int achievementPointsToUnlock = 100;
        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }
        public string GetSelectedString()
        {
            // Uses the raw displayName, e.g. displayName "Red" gives "Selected Red".
            string selectedString = "Selected " + displayName;
            return selectedString;
        }
    }
    /// <summary>
    /// The only per-item state written to SaveGame; both flags start false when no save exists.
    /// </summary>
    [System.Serializable]
    public class ShopSingleItemSavedData
    {
        public bool isUnlocked;
        public bool isSelected;
    }
    /// <summary>
    /// A counter that unlocks items. Its uniqueSaveID keys both its saved points and its
    /// locked-item queue, and items refer to it through achievemntTypeUniqueSaveID.
    /// </summary>
    [System.Serializable]
    public class AchievementType
    {
        /// <summary>
        /// Must be unique within achievementTypesList, because Dictionary.Add throws on a repeated
        /// key; two types left at this default would collide.
        /// </summary>
        public string uniqueSaveID = "NotSet";
        [Tooltip("enable this for summation achievements ( example:  play 1000 times to unlock, it will auto display 150/1000 )")]
        public bool showSumOfTotalText;
        [TextArea(3, 10)]
        public string developerDescription;
        [Tooltip("example: score 1000 points - 'points' is the description after value")]
        public string descriptionAfterValue;
        [Tooltip("example: score 1000 points - 'score' is the description before value")]
        public string descriptionBeforeValue;

        //data
        public AchievementTypeSavedData savedData;

        /// <summary>
        /// Joins the before text, the target and the after text, with two spaces on each side of
        /// the target. With showSumOfTotalText it appends progress: "score", "1000", "points" and
        /// 150 collected give "score  1000  points", then a new line with " 150 / 1000". savedData
        /// must be set whenever the progress line is added.
        /// </summary>
        public string GetDescriptionString(string _itemTargetPoints)
        {
            string desc = descriptionBeforeValue + "  " + _itemTargetPoints + "  " + descriptionAfterValue;
            if (showSumOfTotalText)
            {
                desc += "\n " + savedData.collectedPoints + " / " + _itemTargetPoints;
            }
            return desc;
        }

    }
    [System.Serializable]
    public class AchievementTypeSavedData
    {
        /// <summary>
        /// The running value that unlock checks compare against item thresholds.
        /// </summary>
        public int collectedPoints;
        /// <summary>
        /// Raised by TryAchievementHighscore whenever collectedPoints exceeds it; setting the
        /// points lower, or the reset zeroing them, leaves it unchanged.
        /// </summary>
        public int achievementHighscore;
    }

    public class ShopItemsContainer : ScriptableObject
    {
        public ShopItems shopItems;
    }

    public class ShopItemsLocalization
    {
        public const string SHOP_GUI_SELECTED = "Shop/Gui/selected";
        public const string SHOP_GUI_UNLCOKED = "Shop/Gui/Unlocked";
        public static string GetShopGUIUnlockedLocalized()
        {
            return "Unlocked ";
        }

        /// <summary>
        /// Uses the item's own achievementPointsToUnlock as the target, with single spaces and a
        /// trailing space before the counter. For example, "score", 1000, "points" and 150
        /// collected with showSumOfTotalText give "score 1000 points " followed by a new line with
        /// " 150 / 1000". The item's achievemntTypeUniqueSaveID must name a loaded achievement
        /// type, because the looked-up type is used directly.
        /// </summary>
        public static string GetAchievementDescription(ShopItems _shopItems, ShopSingleItem _shopSingleItem)
        {
            AchievementType achievementType = _shopItems.GetAchievementTypeByID(_shopSingleItem.achievemntTypeUniqueSaveID);

            string piecesCounter = string.Empty;
            if (achievementType.showSumOfTotalText)
            {
                piecesCounter = "\n " + achievementType.savedData.collectedPoints + " / " + _shopSingleItem.achievementPointsToUnlock;
            }
            string desc = achievementType.descriptionBeforeValue + " " + _shopSingleItem.achievementPointsToUnlock + " " + achievementType.descriptionAfterValue + " " + piecesCounter;
            return desc;
        }

        public static string GetUnlockedItemTopNotification(ShopSingleItem _shopSingleItem)
        {
            string notificationString = "Unlocked " + _shopSingleItem.displayName + "!";
            return notificationString;
        }
    }

    /// <summary>
    /// Since this state lives on a ScriptableObject asset, every scene that references the same
    /// asset shares the same coins, selection and achievement progress in memory.
    /// </summary>
    public class ShopItems : ScriptableObject
    {
        /// <summary>
        /// achievement constants (please use only ids of the achievements in "achievemntTypesList")
        /// </summary>
        /// 

        public const string RISKY_SHOT_SINGLE_GAME = "RISKY_SHOT_SINGLE_GAME";
        /// <summary>
        /// Game code passes these to the achievement methods; each one only works if it equals a
        /// uniqueSaveID in achievementTypesList, otherwise GetAchievementTypeByID returns null.
        /// </summary>
        public const string RISKY_SHOT_TOTAL = "RISKY_SHOT_TOTAL";
        public const string RISKY_SHOT_CONSECUTIVE = "RISKY_SHOT_CONSECUTIVE";
        public const string POINTS_SINGLE_GAME = "POINTS_SINGLE_GAME";
        public const string POINTS_TOTAL = "POINTS_TOTAL";

        public const string CONSECUTIVE_DAYS_SHOP_ID = "CONSECUTIVE_DAYS_SHOP_ID";
        public const string SECOND_CHANCE_ACHIEVEMENT_ID = "SECOND_CHANCE_ACHIEVEMENT_ID";

        /// <summary>
        /// Gates only diagnostic Debug output; behaviour is otherwise the same.
        /// </summary>
        public bool enableLog = false;


        /// <summary>
        /// Static, so subscribers hear changes from any ShopItems instance. It is raised after
        /// SelectItem saves and at the end of every full LoadAllData.
        /// </summary>
        public static event Action SelectedItemChanged;
        [TextArea]
        public string help =
            "ensure first letter of names & ids is uppercase, since google docs or I2Localize make it upper case leading to mismatched IDs";
        /// <summary>
        /// The null check skips the raise when nobody has subscribed, since invoking a null
        /// delegate throws.
        /// </summary>
        public static void LaunchSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged();
        }
        /// <summary>
        /// Raised for preview changes that do not touch the saved selection.
        /// </summary>
        public static event Action TemporarySelectedItemChanged;
        public void LaunchTemporarySelectedItemChanged()
        {
            if (TemporarySelectedItemChanged != null)
                TemporarySelectedItemChanged();
        }


        /// <summary>
        /// Raised from UnlockItemNoSave before anything is saved, so handlers see the new unlocked
        /// flag only in memory.
        /// </summary>
        public static event Action<ShopSingleItem> UnlockedNewItem;
        public static void LaunchUnlockedNewItem(ShopSingleItem _shopSingleItem)
        {
            if (UnlockedNewItem != null)
                UnlockedNewItem(_shopSingleItem);
        }



        /// <summary>
        /// NonSerialized, so it is not stored with the asset and starts false whenever the asset is
        /// loaded; LoadAllData(true) uses it to skip repeated loads.
        /// </summary>
        [NonSerialized]
        public bool isDataLoaded;

        [SerializeField]
        private int _coins = 0;
        public int Coins
        {
            get { return _coins; }
            set { _coins = value; }
        }
        /// <summary>
        /// Key used by ShowShopButtonNotification and HideShopButtonNotification. SaveAllData and
        /// the reset use the separate _shopButtonNotificaitonID, which has the same default text,
        /// so the two fields must be kept equal for all of these to affect one badge.
        /// </summary>
        public string shopButtonNotificationID = "ShopButtonNotification";
        /// <summary>
        /// Must match a scene name in the build for LoadSceneAsync and GetSceneByName to find it.
        /// </summary>
        public string shopSceneName = "shop creation scene";

        /// <summary>
        /// When true, OnEnable loads the saved data, at most once per asset load.
        /// </summary>
        public bool autoLoad = true;
        public bool vibrateOnUnlockItem = false;
        public bool showUnlockedItemRedNotification = false;

        /// <summary>
        /// Its order defines the indices used by GetItemIndex and the wrap-around previews, and
        /// item 0 is the fallback selection.
        /// </summary>
        public List<ShopSingleItem> shopItemsList;
        public List<AchievementType> achievementTypesList;
        /// <summary>
        /// For each achievement id, the items still locked, sorted ascending by
        /// achievementPointsToUnlock; CheckToUnlockAchievementItem takes items from the front. Null
        /// until InitDictOfAchievementTypesToLockedItems runs.
        /// </summary>
        Dictionary<string, List<ShopSingleItem>> achievementToLockedShopItemsDictionary;
        /// <summary>
        /// Lookup behind GetAchievementTypeByID, rebuilt together with the queue dictionary.
        /// </summary>
        Dictionary<string, AchievementType> idToAchievementTypeDictionary;

        [Tooltip("if no selected item is found when calling GetSelectedItem(), then it unlocks & sets the first item as selected ")]
        public bool ensureAnItemIsSelected = true;


        /// <summary>
        /// Controls only the top notification shown on an achievement unlock; the pending modal and
        /// the button badges are set either way.
        /// </summary>
        public bool autoShowAchievementTopNotification = true;

        [EditorButtonAttributeScriptableObject]
        public void ShowShopScene()
        {
            // The loading canvas is shown and the shop badge cleared before the load starts.
            // Loading with Additive keeps the current scene loaded underneath.
            OneMethodGUILoadingCanvas.instance.ShowGUI();
            HideShopButtonNotification();

            SceneManager.LoadSceneAsync(shopSceneName, LoadSceneMode.Additive);
        }
        [EditorButtonAttributeScriptableObject]
        public void HideShopScene()
        {
            // IsValid guards the unload, so calling this while the shop scene is not loaded does
            // nothing.
            if (SceneManager.GetSceneByName(shopSceneName).IsValid())
            {
                SceneManager.UnloadSceneAsync(shopSceneName);
            }
        }
        public void ShowShopButtonNotification(string sourceItemID)
        {
            // Stores the show flag together with the id of the item that caused the badge, saved
            // under shopButtonNotificationID.
            OMGUINotificationData notificationData = default(OMGUINotificationData);
            notificationData.showNotification = true;
            notificationData.sourceItemID = sourceItemID;
            OneMethodGUIButtonNotification.SaveShowNotificationStatic(shopButtonNotificationID, notificationData);
        }
        public void HideShopButtonNotification()
        {
            OneMethodGUIButtonNotification.SaveHideNotificationStatic(shopButtonNotificationID);
        }

        /// <summary>
        /// Set by UnlockItemNoSave and consumed by TryShowNewItemUnlockedModal. Only the latest
        /// unlock is remembered, so several unlocks before one check show a single modal for the
        /// last item.
        /// </summary>
        bool showNewItemUnlockedModal = false;
        ShopSingleItem newUnlockedShopItem;
        void ShowNewItemUnlockedModal()
        {
            ShopSingleItem shopSingleItem = newUnlockedShopItem;

            // Uses the fixed "Unlocked " text as the message, the item's display name as the title
            // and its shop icon as the image.
            string unlocString = ShopItemsLocalization.GetShopGUIUnlockedLocalized();
            string title = shopSingleItem.DisplayName;
            UnityEngine.Sprite shopSprite = shopSingleItem.shopIcon;

            OneMethodGUIModalOK.instance.ShowGUI(10000f, default(float), false, unlocString, shopSprite, title, null);
        }
        public bool TryShowNewItemUnlockedModal()
        {
            // The flag is cleared before showing, so the pending modal appears at most once; the
            // return value tells the caller whether anything was shown.
            if (showNewItemUnlockedModal)
            {
                showNewItemUnlockedModal = false;
                ShowNewItemUnlockedModal();
                return true;
            }
            return false;
        }


        private string _shopButtonNotificaitonID = "ShopButtonNotification";

        /// <summary>
        /// Unity calls this when the asset is loaded or enabled; passing true turns repeat calls
        /// into no-ops once the data is loaded.
        /// </summary>
        public void OnEnable()
        {
            Debug.Log("shop OnEnable() ");
            if (autoLoad)
            {
                LoadAllData(true);
            }
        }

        /// <summary>
        /// Works in two passes. The first maps every achievement id to its type. The second
        /// collects, for each type, the enabled achievement items that are still locked and point
        /// to that id. Because it reads savedData.isUnlocked, it must run after the item data is
        /// loaded.
        /// </summary>
        void InitDictOfAchievementTypesToLockedItems()
        {
            idToAchievementTypeDictionary = new Dictionary<string, AchievementType>();
            for (int i = 0; i < achievementTypesList.Count; i++)
            {
                AchievementType temp = achievementTypesList[i];

                idToAchievementTypeDictionary.Add(temp.uniqueSaveID, achievementTypesList[i]);
            }
            achievementToLockedShopItemsDictionary = new Dictionary<string, List<ShopSingleItem>>();

            for (int i = 0; i < achievementTypesList.Count; i++)
            {
                AchievementType tempAchievementType = achievementTypesList[i];

                List<ShopSingleItem> lockedItems = new List<ShopSingleItem>();

                for (int itIndex = 0; itIndex < shopItemsList.Count; itIndex++)
                {
                    ShopSingleItem tempShopItem = shopItemsList[itIndex];

                    if (tempShopItem.enabledMine == false)
                    {
                        continue;
                    }
                    if (tempShopItem.isAchievementType == false)
                    {
                        continue;
                    }

                    if (tempShopItem.startUnlocked)
                    {
                        continue;
                    }
                    // Items already unlocked by a save are left out, so a reload never unlocks
                    // them again.
                    if (tempShopItem.savedData.isUnlocked)
                    {
                        continue;
                    }

                    if (tempShopItem.achievemntTypeUniqueSaveID == tempAchievementType.uniqueSaveID)
                    {
                        lockedItems.Add(tempShopItem);
                    }
                }
                // Sorting ascending lets CheckToUnlockAchievementItem test only index 0; for
                // example, thresholds 500, 100, 300 become 100, 300, 500.
                lockedItems.Sort(delegate (ShopSingleItem p1, ShopSingleItem p2)
                { return (p1.achievementPointsToUnlock).CompareTo((p2.achievementPointsToUnlock)); });

                if (enableLog)
                {
                    Debug.Log("-------------- new list -------------------");
                    Debug.Log("achievement id = " + tempAchievementType.uniqueSaveID);
                    for (int itIndex = 0; itIndex < lockedItems.Count; itIndex++)
                    {
                        Debug.Log(lockedItems[itIndex].achievementPointsToUnlock.ToString());
                    }
                }
                achievementToLockedShopItemsDictionary.Add(tempAchievementType.uniqueSaveID, lockedItems);
            }
        }

        [EditorButtonAttributeScriptableObject]
        public ShopSingleItem GetSelectedItem()
        {
            ShopSingleItem tempItem;

            ShopSingleItem startSelectedItem = null;
            ShopSingleItem savedSelectedItem = null;

            for (int i = 0; i < shopItemsList.Count; i++)
            {
                tempItem = shopItemsList[i];
                if (tempItem.startSelected)
                {
                    startSelectedItem = tempItem;
                }
                if (tempItem.savedData.isSelected)
                {
                    savedSelectedItem = tempItem;
                    break;
                }
            }

            if (savedSelectedItem == null)
            {
                if (startSelectedItem == null)
                {
                    Debug.LogError("no selected item found in shop items list, will select  first item =" + ensureAnItemIsSelected);
                    if (ensureAnItemIsSelected && shopItemsList.Count > 0)
                    {
                        shopItemsList[0].savedData.isUnlocked = true;
                        shopItemsList[0].savedData.isSelected = true;
                        savedSelectedItem = shopItemsList[0];
                    }
                }
                else
                {
                    savedSelectedItem = startSelectedItem;
                }
            }
            return savedSelectedItem;
        }

        public int GetSelectedItemIndex()
        {
            // Goes through GetSelectedItem, so the item-0 fallback may be applied here as well.
            ShopSingleItem selectedItem = GetSelectedItem();

            return GetItemIndex(selectedItem);
        }

        /// <summary>
        /// Matches by uniqueSaveID and keeps the last match. With no match it logs an error and
        /// returns 0, so for a non-empty list the result is always a valid index.
        /// </summary>
        public int GetItemIndex(ShopSingleItem item)
        {
            ShopSingleItem selectedItem = item;

            int foundIndex = -1;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                if (selectedItem.uniqueSaveID == shopItemsList[i].uniqueSaveID)
                {
                    foundIndex = i;
                }
            }
            if (foundIndex == -1)
            {
                foundIndex = 0;
                Debug.LogError("Selected item didn't match any item in the list, will return 0 as the selected item index");
            }
            return foundIndex;
        }

        /// <summary>
        /// Clears isSelected on every item so that only the given item stays selected, even if
        /// saved data had several, then saves everything and raises SelectedItemChanged. Returns
        /// the previous selection. It does not check isUnlocked, so callers decide whether the item
        /// may be chosen.
        /// </summary>
        public ShopSingleItem SelectItem(ShopSingleItem _shopSingleItem)
        {

            ShopSingleItem alreadySelectedItem = GetSelectedItem();
            if (alreadySelectedItem != null)
            {
                alreadySelectedItem.savedData.isSelected = false;
            }
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                shopItemsList[i].savedData.isSelected = false;
            }
            _shopSingleItem.savedData.isSelected = true;

            SaveAllData();
            LaunchSelectedItemChanged();


            return alreadySelectedItem;
        }
        [EditorButtonAttributeScriptableObject]
        public void TestSetSelectedItem()
        {
            // Editor helper that needs at least two items in the list.
            SelectItem(shopItemsList[1]);
        }

        /// <summary>
        /// The previewed item, which is never saved; null means the index helpers fall back to the
        /// saved selection.
        /// </summary>
        ShopSingleItem temporarySelectedItem;
        public ShopSingleItem GetTemporarySelectedItem()
        {
            return temporarySelectedItem;
        }
        public void SetTemporarySelectedItem(ShopSingleItem newTemporarySelectedItem)
        {
            // The event fires even when the new value equals the old one or is null.
            this.temporarySelectedItem = newTemporarySelectedItem;
            LaunchTemporarySelectedItemChanged();
        }

        public int GetTemporaryOrSelectedItemIndex()
        {
            // The preview takes priority over the saved selection.
            ShopSingleItem selectedItem = GetTemporarySelectedItem();
            if (selectedItem == null)
            {
                selectedItem = GetSelectedItem();
            }

            return GetItemIndex(selectedItem);
        }


        [EditorButtonAttributeScriptableObject]
        public void TemporarySelectNextItem()
        {
            TemporarySelectNextOrPrevious(true);
        }
        [EditorButtonAttributeScriptableObject]
        public void TemporarySelectPreviousItem()
        {
            TemporarySelectNextOrPrevious(false);
        }
        /// <summary>
        /// Steps one position and wraps at both ends: with 5 items, next from index 4 gives 0 and
        /// previous from index 0 gives 4. Any item, locked or not, can become the preview.
        /// </summary>
        private void TemporarySelectNextOrPrevious(bool selectNext)
        {
            int selectedItemIndex = GetTemporaryOrSelectedItemIndex();
            if (selectNext)
            {
                selectedItemIndex++;
            }
            else
            {
                selectedItemIndex--;
            }
            if (selectedItemIndex >= shopItemsList.Count)
            {
                selectedItemIndex = 0;
            }
            if (selectedItemIndex < 0)
            {
                selectedItemIndex = shopItemsList.Count - 1;
            }
            ShopSingleItem newSelectedItem = shopItemsList[selectedItemIndex];

            SetTemporarySelectedItem(newSelectedItem);
        }

        [EditorButtonAttributeScriptableObject]
        public void SelectAndORTemporarySelectNextItem()
        {
            SelectAndORTemporarySelectNext(true);
        }
        [EditorButtonAttributeScriptableObject]
        public void SelectAndORTemporarySelectPreviousItem()
        {
            SelectAndORTemporarySelectNext(false);
        }
        /// <summary>
        /// Uses the same wrap-around step, but also commits the selection when the new item is
        /// unlocked. Locked items only become the preview, so the saved selection stays on the last
        /// unlocked item passed.
        /// </summary>
        private void SelectAndORTemporarySelectNext(bool selectNext)
        {
            int selectedItemIndex = GetTemporaryOrSelectedItemIndex();
            if (selectNext)
            {
                selectedItemIndex++;
            }
            else
            {
                selectedItemIndex--;
            }
            if (selectedItemIndex >= shopItemsList.Count)
            {
                selectedItemIndex = 0;
            }
            if (selectedItemIndex < 0)
            {
                selectedItemIndex = shopItemsList.Count - 1;
            }
            ShopSingleItem newSelectedItem = shopItemsList[selectedItemIndex];

            if (newSelectedItem.savedData.isUnlocked)
            {
                SelectItem(newSelectedItem);
            }
            SetTemporarySelectedItem(newSelectedItem);
        }



        [EditorButtonAttributeScriptableObject]
        public void TestUnlock5ItemsAndSave()
        {
            // Unlocks at most the first five items, each through UnlockItemNoSave so events and
            // badges fire, then saves once.
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                if (i >= 5)
                {
                    break;
                }
                UnlockItemNoSave(shopItemsList[i]);
            }
            SaveAllData();
        }
        [EditorButtonAttributeScriptableObject]
        public void TestUnlockAllItemsAndSave()
        {
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                UnlockItemNoSave(shopItemsList[i]);
            }
            SaveAllData();
        }
        [EditorButtonAttributeScriptableObject]
        public void TestLockAllItemsAndSave()
        {
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                // Sets the flags directly without raising events; startUnlocked items get their
                // unlock back on the next load.
                shopItemsList[i].savedData.isUnlocked = false;
            }
            SaveAllData();
        }
        [EditorButtonAttributeScriptableObject]
        public void TestLoadAllData()
        {
            // Passes false to force a reload even after data has been loaded.
            LoadAllData(false);
        }



        /// <summary>
        /// Succeeds when the balance is at least the price; for example, 120 coins and a price of
        /// 100 leave 20. It unlocks the item, deducts the price and saves all data in one write. On
        /// failure nothing changes and it returns false.
        /// </summary>
        public bool TryBuyItem(ShopSingleItem _shopSingleItem)
        {
            int tempCoins = Coins;
            if (tempCoins >= _shopSingleItem.price)
            {
                UnlockItemNoSave(_shopSingleItem);

                Coins -= _shopSingleItem.price;
                SaveAllData();

                return true;
            }

            return false;
        }

        public ShopSingleItem GetItem(string _itemSaveID)
        {
            ShopSingleItem tempItem;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                tempItem = shopItemsList[i];
                if (tempItem.uniqueSaveID == _itemSaveID)
                {
                    return tempItem;
                }
            }

            Debug.LogError("Item ID NOT FIND IN SHOP ITEMS LIST");
            return null;
        }
        [EditorButtonAttributeScriptableObject]
        public void SaveAllData()
        {
            SaveGame.Save("shopCoinsCount", Coins);
            if (_delayedSaveShowButtonNotification)
            {
                _delayedSaveShowButtonNotification = false;
                OneMethodGUIButtonNotification.SaveShowNotificationStatic(_shopButtonNotificaitonID);
            }
            ShopSingleItem tempItem;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                tempItem = shopItemsList[i];
                SaveGame.Save(tempItem.uniqueSaveID, tempItem.savedData);
            }
            AchievementType tempAchievementType;
            for (int i = 0; i < achievementTypesList.Count; i++)
            {
                tempAchievementType = achievementTypesList[i];

                SaveGame.Save(tempAchievementType.uniqueSaveID, tempAchievementType.savedData);
            }
        }
        /// <summary>
        /// With _onlyLoadFirstTime true and data already loaded, it returns at once. Otherwise it
        /// reads coins if they were saved, replaces each item's and achievement's savedData with
        /// the saved copy or a new zeroed one, forces startUnlocked items unlocked, rebuilds both
        /// dictionaries and raises SelectedItemChanged.
        /// </summary>
        public void LoadAllData(bool _onlyLoadFirstTime = false)
        {
            if (isDataLoaded)
            {
                if (_onlyLoadFirstTime)
                {
                    return;
                }
            }
            if (SaveGame.Exists("shopCoinsCount"))
            {
                _coins = SaveGame.Load("shopCoinsCount", _coins);
            }

            isDataLoaded = true;

            if (enableLog)
            {
                Debug.Log("Loading achievement items =======================++++*********************************");
            }
            ShopSingleItem tempItem;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                tempItem = shopItemsList[i];
                if (enableLog)
                {
                    Debug.LogFormat("temp item = {0}", tempItem.ToString());
                }

                if (enableLog)
                {
                    Debug.LogFormat("temp item save data= {0}", tempItem.savedData);
                }
                if (SaveGame.Exists(tempItem.uniqueSaveID))
                {
                    if (enableLog)
                    {
                        Debug.LogFormat("save data exists, loading it ...= ");
                    }
                    tempItem.savedData = SaveGame.Load<ShopSingleItemSavedData>(tempItem.uniqueSaveID);

                    // A null load result is swapped for a fresh instance, so later code can read
                    // the flags without null checks.
                    if (tempItem.savedData == null)
                    {
                        tempItem.savedData = new ShopSingleItemSavedData();
                    }
                    if (enableLog)
                    {
                        Debug.LogFormat("loaded data = {0}", tempItem.savedData);
                    }
                }
                else
                {
                    if (enableLog)
                    {
                        Debug.LogFormat("save data DOES NOT EXIST, creating it ...= ");
                    }
                    tempItem.savedData = new ShopSingleItemSavedData();
                    if (enableLog)
                    {
                        Debug.LogFormat("created  data = {0}", tempItem.savedData);
                    }
                }
                // Applied after loading, so a saved false cannot lock a start-unlocked item.
                if (tempItem.startUnlocked)
                {
                    tempItem.savedData.isUnlocked = true;
                }
            }

            if (enableLog)
            {
                Debug.Log("Loading achievement types =======================++++*********************************");
            }
            AchievementType tempAchievementType;
            for (int i = 0; i < achievementTypesList.Count; i++)
            {
                tempAchievementType = achievementTypesList[i];

                if (enableLog)
                {
                    Debug.LogFormat("temp item = {0}", tempAchievementType.ToString());

                    Debug.LogFormat("temp item  id = {0}", tempAchievementType.uniqueSaveID);

                    Debug.LogFormat("temp item save data= {0}", tempAchievementType.savedData);
                }

                if (SaveGame.Exists(tempAchievementType.uniqueSaveID))
                {
                    if (enableLog)
                    {
                        Debug.LogFormat("save data exists, loading it ...= ");
                    }

                    tempAchievementType.savedData = SaveGame.Load<AchievementTypeSavedData>(tempAchievementType.uniqueSaveID);

                    if (tempAchievementType.savedData == null)
                    {
                        tempAchievementType.savedData = new AchievementTypeSavedData();
                    }
                    if (enableLog)
                    {
                        Debug.LogFormat("loaded data = {0}", tempAchievementType.savedData);
                    }
                }
                else
                {
                    if (enableLog)
                    {
                        Debug.LogFormat("save data DOES NOT EXIST, creating it ...= ");
                    }
                    tempAchievementType.savedData = new AchievementTypeSavedData();
                    if (enableLog)
                    {
                        Debug.LogFormat("created  data = {0}", tempAchievementType.savedData);
                    }
                }

            }

            // Must come after the item loads, because the queues skip items whose loaded
            // isUnlocked is true.
            InitDictOfAchievementTypesToLockedItems();


            LaunchSelectedItemChanged();

            if (enableLog)
            {
                Debug.Log("finishes loading =======================++++*********************************");
            }
        }

        /// <summary>
        /// Sets the flag, remembers the item for the pending modal, raises UnlockedNewItem and
        /// saves the shop button badge. It vibrates only when both this asset's option and the
        /// global vibration setting are on. The item's savedData reaches SaveGame only on the next
        /// SaveAllData.
        /// </summary>
        public void UnlockItemNoSave(ShopSingleItem _shopSingleItem)
        {
            _shopSingleItem.savedData.isUnlocked = true;
            newUnlockedShopItem = _shopSingleItem;
            showNewItemUnlockedModal = true;
            LaunchUnlockedNewItem(_shopSingleItem);

            ShowShopButtonNotification(_shopSingleItem.uniqueSaveID);
            if (vibrateOnUnlockItem)
            {
                if (CyborgSettings.isVibrationOn)
                {
                    Handheld.Vibrate();
                }
            }
        }

        /// <summary>
        /// Returns null when the id is not a key; ids must match exactly, including case. It relies
        /// on the dictionary built by LoadAllData.
        /// </summary>
        public AchievementType GetAchievementTypeByID(string _achievementID)
        {
            if (enableLog)
            {
                Debug.Log("==============================================");
                Debug.Log("const achievement id ==RISKY_SHOT_SINGLE_GAME===========");
                Debug.Log("const achievement id ==RISKY_SHOT_TOTAL===========");
                Debug.Log("receieved id ==" + _achievementID + "===========");
                Debug.Log("dictionary =");
                foreach (KeyValuePair<string, AchievementType> kvp in idToAchievementTypeDictionary)
                {
                    Debug.LogFormat("Key =={0}==, Value =={1}==", kvp.Key, kvp.Value.uniqueSaveID);
                }
            }

            AchievementType tempAchievementType;
            bool dictionaryFound = idToAchievementTypeDictionary.TryGetValue(_achievementID, out tempAchievementType);
            if (enableLog)
            {
                if (dictionaryFound)
                {
                    Debug.Log("successfully returned value from dictionary " + tempAchievementType.ToString());
                }
                else
                {
                    Debug.Log("couldn't get value from dictionary");
                }
                Debug.Log("==============================================");
            }
            return tempAchievementType;
        }

        /// <summary>
        /// Adds to the running total, raises the high score if it is passed, then unlocks at most
        /// the next queued item, and returns the new total. For example, 90 plus 20 gives 110,
        /// which unlocks a queued item needing 100. Nothing is saved here.
        /// </summary>
        public int addPointsToAchievementTypeNoSave(string _achievementID, int _pointsToAdd)
        {
            AchievementType tempAchievementType = GetAchievementTypeByID(_achievementID);
            tempAchievementType.savedData.collectedPoints = tempAchievementType.savedData.collectedPoints + _pointsToAdd;

            TryAchievementHighscore(tempAchievementType);
            CheckToUnlockAchievementItem(tempAchievementType);

            return tempAchievementType.savedData.collectedPoints;
        }

        /// <summary>
        /// Overwrites the total instead of adding to it. A value lower than before leaves the high
        /// score as it is and never locks items again.
        /// </summary>
        public void SetPointsOfAchievementTypeNoSave(string _achievementID, int _newPointsValue)
        {
            AchievementType tempAchievementType = GetAchievementTypeByID(_achievementID);

            if (tempAchievementType == null)
            {
                Debug.LogError("achievement type not found, make sure it exists in the store");
                return;
            }
            tempAchievementType.savedData.collectedPoints = _newPointsValue;

            TryAchievementHighscore(tempAchievementType);
            CheckToUnlockAchievementItem(tempAchievementType);
        }

        void TryAchievementHighscore(AchievementType achievementType)
        {
            if (achievementType.savedData.collectedPoints > achievementType.savedData.achievementHighscore)
            {
                achievementType.savedData.achievementHighscore = achievementType.savedData.collectedPoints;
            }
        }

        /// <summary>
        /// Only the front of the sorted queue is checked, so one call unlocks at most one item even
        /// when the points pass several thresholds. For example, with a queue of 100 and 300 and
        /// 350 points, the 100 item unlocks now and the 300 item on the next call. After the unlock
        /// it flags a badge for SaveAllData, saves the per-item badge, may show a top notification,
        /// and removes the item from the queue.
        /// </summary>
        void CheckToUnlockAchievementItem(AchievementType _achievementType)
        {
            // The indexer needs the achievement's id to be a key, which
            // InitDictOfAchievementTypesToLockedItems adds for each type in achievementTypesList.
            List<ShopSingleItem> lockedItems = achievementToLockedShopItemsDictionary[_achievementType.uniqueSaveID];

            if (lockedItems != null)
            {
                if (lockedItems.Count > 0)
                {
                    ShopSingleItem firstInList = lockedItems[0];

                    if (firstInList != null)
                    {
                        if (_achievementType.savedData.collectedPoints >= firstInList.achievementPointsToUnlock)
                        {
                            UnlockItemNoSave(firstInList);
                            if (enableLog)
                            {
                                Debug.Log("unlocked " + firstInList.uniqueSaveID);
                            }
                            _delayedSaveShowButtonNotification = true;
                            OneMethodGUIButtonNotification.SaveShowNotificationStatic(ShopGUISingleItem.GetShopSingleItemNotificationButtonID(firstInList.uniqueSaveID));

                            if (autoShowAchievementTopNotification)
                            {
                                if (OneMethodGUITopNotification.instance == null)
                                {
                                    Debug.LogWarning("no shop top bar notification exists, ensure to add one in the first scene");
                                }
                                else
                                {
                                    OneMethodGUITopNotification.instance.ShowNotification(2f, firstInList.shopIcon, ShopItemsLocalization.GetUnlockedItemTopNotification(firstInList));
                                }
                            }
                            // Removing the unlocked item makes the next lowest threshold the new
                            // front of the queue.
                            lockedItems.RemoveAt(0);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set when an achievement unlocks an item, and cleared by SaveAllData once it saves the
        /// shop button badge.
        /// </summary>
        bool _delayedSaveShowButtonNotification = false;
        /// <summary>
        /// The same ascending comparison as the delegate used when sorting the locked queues.
        /// </summary>
        static int SortByAchievementPoints(ShopSingleItem p1, ShopSingleItem p2)
        {
            return p1.achievementPointsToUnlock.CompareTo(p2.achievementPointsToUnlock);
        }

        [EditorButtonAttributeScriptableObject]
        void TestAdd10AchievementPoints()
        {
            // The id must equal an achievement type's uniqueSaveID exactly.
            addPointsToAchievementTypeNoSave("Points_Achievement", 10);
        }

        /// <summary>
        /// Unity runs this after inspector edits, so duplicate ids and multiple start selections
        /// are reported while editing.
        /// </summary>
        void OnValidate()
        {
            ValidateItemsIDs();
        }
        [EditorButtonAttributeScriptableObject]
        void ValidateItemsIDs()
        {
            ShopSingleItem tempItem, itemToCheck;
            int alreadyStartSelectedCounter = 0;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                tempItem = shopItemsList[i];
                if (tempItem.startSelected)
                {
                    alreadyStartSelectedCounter++;
                    Debug.Log("selected item = " + tempItem.DisplayName);
                }
                for (int subI = i + 1; subI < shopItemsList.Count; subI++)
                {
                    itemToCheck = shopItemsList[subI];
                    if (tempItem.uniqueSaveID == itemToCheck.uniqueSaveID)
                    {
                        Debug.LogError(" two shop items have the same id - items = " + tempItem.DisplayName + " - " + itemToCheck.DisplayName);
                    }
                }
            }
            if (alreadyStartSelectedCounter > 1)
            {
                Debug.LogError("more than one items are set to start selected");
            }
        }
        [EditorButtonAttributeScriptableObject]
        void DeleteSavedData_ResetAchievements_LockItems()
        {
            Coins = 0;

            if (shopItemsList.Count > 0)
            {
                shopItemsList[0].savedData.isSelected = true;
                shopItemsList[0].savedData.isUnlocked = true;
                for (int i = 1; i < shopItemsList.Count; i++)
                {
                    shopItemsList[i].savedData.isSelected = false;
                    shopItemsList[i].savedData.isUnlocked = false;
                }
            }
            for (int i = 0; i < achievementTypesList.Count; i++)
            {
                achievementTypesList[i].savedData.collectedPoints = 0;
            }
            OneMethodGUIButtonNotification.SaveHideNotificationStatic(_shopButtonNotificaitonID);

            string localSAveID;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                localSAveID = ShopGUISingleItem.GetShopSingleItemNotificationButtonID(shopItemsList[i].uniqueSaveID);
                OneMethodGUIButtonNotification.SaveHideNotificationStatic(localSAveID);
            }
            // Calling OnEnable reloads only when data is not yet loaded, because it passes true;
            // the locked-item lists are rebuilt from the reset values, which are then saved.
            OnEnable();
            InitDictOfAchievementTypesToLockedItems();

            SaveAllData();
        }
        [EditorButtonAttributeScriptableObject]
        void LogAllItemNames()
        {
            // Builds one string with each display name on its own line, so all names appear in a
            // single log entry.
            string allItemNames = string.Empty;
            for (int i = 0; i < shopItemsList.Count; i++)
            {
                ShopSingleItem item = shopItemsList[i];
                allItemNames += item.DisplayName + " \n";
            }
            Debug.Log(allItemNames);
        }
    }
}
