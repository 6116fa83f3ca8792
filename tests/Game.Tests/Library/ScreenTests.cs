/*
 * Exercises the reusable GUI screens and the shop package through the test engine. Each test
 * creates its components inside Engine.BuildDeferred and keeps references in locals declared
 * beforehand. It then advances with Engine.Frame or Engine.RunSeconds, or feeds input through
 * GameStart.RunStep, and checks labels, canvas visibility, callback counters and SaveGame keys.
 * The first test covers the dialogs, timed overlays, loss, tap and credits screens and the
 * notification badge. The second covers item selection, coin saving and opening and closing the
 * shop scene over the loading canvas. Both end by requiring that no exception was logged.
 */
using System.Linq;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using Assets.com.cyborgAssets.gui.oneMethod.generalScreens;
using Assets.com.cyborgAssets.gui.oneMethod.winLoss;
using Assets.com.cyborgAssets.gui.oneMethod.windows;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.shop.utils;
using BayatGames.SaveGameFree;
using Game.Run;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Library
{
    public class ScreenTests
    {
        /// <summary>
        /// Screens driven through ShowGUIFor count as shown when the canvas that ShowGUIFor holds
        /// is active on its own; parent objects are not considered.
        /// </summary>
        static bool Shown(Component screen) { return screen.GetComponent<ShowGUIFor>().canvas.gameObject.activeSelf; }

        [Fact]
        public void DialogsAndScreensShowTheirTextsRunTheirActionsAndHide()
        {
            TestGame.Fresh();
            // The badge's show flag is saved before the badge exists, so its image is enabled once
            // the first frame has run.
            OneMethodGUIButtonNotification.SaveShowNotificationStatic("ShopBadge");
            // These locals are assigned inside the BuildDeferred callback and read after it.
            OneMethodGUIYesNoModal modal = null;
            OneMethodGUICountDownCanvas countDown = null;
            OneMethodGUILoadingAdCanvas adLoading = null;
            OMGuiLoadingMinTime loading = null;
            OMGuiLossScreenTapToRestart loss = null;
            OMGuiScreenTopBottomTextPointerDownAction tapScreen = null;
            OMGuiCredits credits = null;
            OneMethodGUIButtonNotification badge = null;
            Engine.BuildDeferred(() =>
            {
                modal = Lib.Add<OneMethodGUIYesNoModal>("YesNo");
                Lib.Set(modal, "showGUIFor", Lib.Gui(modal));
                modal.titleLabel = Lib.Add<Text>("Title", modal);
                modal.descriptionLabel = Lib.Add<Text>("Description", modal);
                modal.yesButton = Lib.Add<Button>("Yes", modal);
                modal.noButton = Lib.Add<Button>("No", modal);
                countDown = Lib.Add<OneMethodGUICountDownCanvas>("CountDown");
                // The countdown and ad-loading canvases toggle their own GameObject, so the
                // asserts read gameObject.activeSelf for them instead of going through Shown.
                countDown.canvasGameObject = countDown.gameObject;
                countDown.countDownNumberLabel = Lib.Add<Text>("Number", countDown);
                countDown.countDownLabel = Lib.Add<Text>("Text", countDown);
                countDown.scaleUpDown = Lib.Pulse(countDown);
                adLoading = Lib.Add<OneMethodGUILoadingAdCanvas>("LoadingAd");
                adLoading.canvasGameObject = adLoading.gameObject;
                adLoading.scaleUpDown = Lib.Pulse(adLoading);
                loading = Lib.Add<OMGuiLoadingMinTime>("Loading");
                loading.showGUIFor = Lib.Gui(loading);
                loss = Lib.Add<OMGuiLossScreenTapToRestart>("Loss");
                Lib.Set(loss, "showGUIFor", Lib.Gui(loss));
                loss.progressLabel = Lib.Add<Text>("Progress", loss);
                loss.tapToRestartLabel = Lib.Add<Text>("TapText", loss);
                loss.tapToRestartButton = Lib.Add<Button>("TapToRestart", loss);
                tapScreen = Lib.Add<OMGuiScreenTopBottomTextPointerDownAction>("TapScreen");
                Lib.Set(tapScreen, "showGUIFor", Lib.Gui(tapScreen));
                tapScreen.topLabel = Lib.Add<Text>("Top", tapScreen);
                tapScreen.bottomLabel = Lib.Add<Text>("Bottom", tapScreen);
                credits = Lib.Add<OMGuiCredits>("Credits");
                Lib.Set(credits, "showGUIFor", Lib.Gui(credits));
                badge = Lib.Add<OneMethodGUIButtonNotification>("ShopButton");
                badge.uniqueSaveID = "ShopBadge";
                badge.notificationImage = Lib.Add<Image>("Badge", badge);
            });
            Engine.Frame();
            // After the first frame both timed canvases are hidden, and the badge shows because of
            // the flag saved above.
            Assert.True(!countDown.gameObject.activeSelf && !adLoading.gameObject.activeSelf && badge.notificationImage.enabled);

            int yes = 0, no = 0, restarts = 0, taps = 0;
            // Four overlays are opened together; their durations of 3, 1.8 and 2 seconds, and the
            // modal's 5, are what the timeline below traces.
            modal.ShowGUI(5f, 0f, false, "Quit?", "Really?", () => yes++, () => no++);
            countDown.ShowGUI(3f, true, "Starting In...");
            adLoading.ShowGUI(1.8f);
            loading.ShowGUI(2f);
            Assert.True(Shown(modal) && countDown.gameObject.activeSelf && adLoading.gameObject.activeSelf);
            Assert.Equal("Quit?", modal.titleLabel.text);
            Assert.Equal("3", countDown.countDownNumberLabel.text);
            modal.yesButton.onClick.Invoke();
            modal.noButton.onClick.Invoke();
            // This overload passes only a yes action, so the following no click must not rerun the
            // earlier no action: yes is 1 + 10 = 11 and no stays 1.
            modal.ShowGUI(5f, "Again?", "", () => yes += 10);
            modal.yesButton.onClick.Invoke();
            modal.noButton.onClick.Invoke();
            Assert.Equal((11, 1), (yes, no));

            Engine.RunSeconds(0.5f);
            // Hiding is requested 0.5 s after the 2 s minimum-time loader opened.
            loading.showGUIFor.HideGUI();
            Engine.RunSeconds(1f);
            // At 1.5 s the 3 s countdown shows "2", and the loader stays up despite the hide
            // request because its 2 s minimum has not passed.
            Assert.Equal("2", countDown.countDownNumberLabel.text);
            Assert.True(Shown(loading));
            Engine.RunSeconds(0.6f);
            // At 2.1 s the loader's minimum time and the 1.8 s ad canvas have both run out, while
            // the 3 s countdown still shows.
            Assert.False(Shown(loading) || adLoading.gameObject.activeSelf);
            Assert.True(countDown.gameObject.activeSelf);
            Engine.RunSeconds(1f);
            Assert.False(countDown.gameObject.activeSelf);
            Engine.RunSeconds(2f);
            // By 5.1 s the modal's 5 s has passed and it is hidden.
            Assert.False(Shown(modal));

            loss.ShowGUI("40%", "Tap to restart", () => restarts++);
            Assert.Equal("40%", loss.progressLabel.text);
            loss.tapToRestartButton.onClick.Invoke();
            // HideGUI is called explicitly; the restart callback alone is not what the test relies
            // on to hide the screen.
            loss.HideGUI();
            Assert.Equal(1, restarts);
            Assert.False(Shown(loss));
            tapScreen.ShowGUI("Top", "Tap anywhere", () => taps++);
            // A "tap" step reaches the pointer-down action only while the screen is shown; after
            // HideGUI the same step leaves the count at 1.
            GameStart.RunStep(new[] { "tap" });
            Assert.Equal(1, taps);
            tapScreen.HideGUI();
            GameStart.RunStep(new[] { "tap" });
            Assert.Equal(1, taps);

            // The button helper is created after the first frame and still finds and shows the
            // credits screen built earlier.
            Lib.Add<OMGuiButtonFuncs>("Funcs").ShowOMGuiCredits();
            Assert.True(Shown(credits));

            badge.SaveHideNotification();
            // Toggling the object re-runs its enable logic, which reads the saved hide flag and
            // turns the badge image off.
            badge.gameObject.SetActive(false);
            badge.gameObject.SetActive(true);
            Assert.False(badge.notificationImage.enabled);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ThePlayerWearsTheSelectedItem_TheShopSceneOpensOverTheLoadingCanvasAndCloses()
        {
            TestGame.Fresh();
            ShopItems shop = null;
            ShopSingleItem red = null, blue = null, shown = null;
            Transform player = null;
            OneMethodGUILoadingCanvas loadingCanvas = null;
            SaveShopItemsDataOnEnable saver = null;
            EventSystem events = null;
            Engine.BuildDeferred(() =>
            {
                shop = ScriptableObject.CreateInstance<ShopItems>();
                // Red starts unlocked and selected, so the first frame selects it; both art
                // prefabs are marked as prefabs so the handler instantiates clones of them.
                red = new ShopSingleItem { displayName = "Red", uniqueSaveID = "Red", artPrefab = Engine.MarkAsPrefab(new GameObject("RedArt")), startUnlocked = true, startSelected = true };
                blue = new ShopSingleItem { displayName = "Blue", uniqueSaveID = "Blue", artPrefab = Engine.MarkAsPrefab(new GameObject("BlueArt")) };
                shop.shopItemsList.Add(red);
                shop.shopItemsList.Add(blue);
                var handler = Lib.Add<PlayerShopHandler>("Player");
                // The player's own transform is the art parent, so the default art and every
                // instantiated clone are its children.
                player = handler.artParent = handler.transform;
                (handler.playerArt = new GameObject("DefaultArt")).transform.SetParent(player, false);
                handler.shopItemsScriptableObject = shop;
                var blank = Lib.Add<BlankShopHandler>("Blank");
                blank.shopItemsScriptableObject = shop;
                // The listener records the item most recently reported as updated, letting the
                // test see which item the blank handler was told about.
                blank.OnShopSingleItemUpdated.AddPersistentListener(item => shown = item);
                loadingCanvas = Lib.Add<OneMethodGUILoadingCanvas>("Loading");
                loadingCanvas.canvasGameObject = loadingCanvas.gameObject;
                loadingCanvas.scaleUpDown = Lib.Pulse(loadingCanvas);
                saver = Lib.Add<SaveShopItemsDataOnEnable>("Saver");
                saver.shopItems = shop;
                events = Lib.Add<EventSystem>("EventSystem");
                Lib.Add<DisableEventSystemIfOneExists>("ShopEvents").eventSystemToDisable = events;
            });
            ShopCloseButton close = null;
            // The shop scene is registered at index 1 under the name the shop uses; its builder
            // runs when the scene loads and assigns close.
            SceneRegistry.Register(1, shop.shopSceneName, () =>
            {
                var gui = Lib.Add<ShopGUIManager>("ShopGUI");
                gui.noEnoughCoinsLabel = Lib.Add<Text>("NoCoins", gui);
                gui.headerLabel = Lib.Add<Text>("Header", gui);
                gui.headerButtonsEnabled = false;
                gui.shopItemsContainer = ScriptableObject.CreateInstance<ShopItemsContainer>();
                gui.shopItemsContainer.shopItems = shop;
                close = Lib.Add<ShopCloseButton>("Close", gui);
            });
            // Lists the names of the player's active children; once the frame has run, only the
            // selected item's clone should be active, with the default art no longer listed.
            System.Func<string> worn = () => string.Join(",", player.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
            Engine.Frame();
            Assert.False(loadingCanvas.gameObject.activeSelf);
            Assert.True(events.enabled);
            Assert.Same(red, shown);
            Assert.Equal("RedArt(Clone)", worn());

            // Selecting blue notifies the listener, swaps the worn clone and saves the selected
            // flag under the item's save ID.
            shop.SelectItem(blue);
            Assert.Same(blue, shown);
            Assert.Equal("BlueArt(Clone)", worn());
            Assert.True(SaveGame.Load<ShopSingleItemSavedData>("Blue").isSelected);

            shop.Coins = 40;
            // Disabling and re-enabling the saver triggers its on-enable save, which writes the
            // coin count under "shopCoinsCount".
            saver.gameObject.SetActive(false);
            saver.gameObject.SetActive(true);
            Assert.Equal(40, SaveGame.Load<int>("shopCoinsCount"));

            shop.ShowShopButtonNotification("Blue");
            // Opening the shop shows the loading canvas at once and stores false under the
            // shop-button notification ID; the scene itself loads on the next frame.
            shop.ShowShopScene();
            Assert.True(loadingCanvas.gameObject.activeSelf);
            Assert.False(SaveGame.Load<bool>(shop.shopButtonNotificationID));
            Engine.Frame();
            Assert.True(SceneManager.GetSceneByName(shop.shopSceneName).IsValid());
            Assert.False(loadingCanvas.gameObject.activeSelf);
            // The shop GUI's header names the currently selected item, here Blue.
            Assert.Equal("Blue", ShopGUIManager.instance.headerLabel.text);

            close.UnloadShopScene();
            Engine.Frame();
            Assert.False(SceneManager.GetSceneByName(shop.shopSceneName).IsValid());
            // Unity's overloaded == reports the destroyed close button as null after the scene
            // unloads.
            Assert.True(close == null);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
