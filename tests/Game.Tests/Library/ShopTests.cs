using System.Linq;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.shop.utils;
using Assets.com.cyborgAssets.tweens;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Library
{
    public class ShopTests
    {
        [Fact]
        public void ThePlayerWearsTheSelectedItem_TheShopSceneOpensOverTheLoadingCanvasAndCloses()
        {
            TestGame.Fresh();
            ShopItems shop = null;
            ShopSingleItem red = null, blue = null, shown = null;
            Transform player = null;
            GameObject defaultArt = null;
            OneMethodGUILoadingCanvas loadingCanvas = null;
            SaveShopItemsDataOnEnable saver = null;
            EventSystem events = null;
            Engine.BuildDeferred(() =>
            {
                shop = ScriptableObject.CreateInstance<ShopItems>();
                red = new ShopSingleItem { displayName = "Red", uniqueSaveID = "Red", artPrefab = Engine.MarkAsPrefab(new GameObject("RedArt")), startUnlocked = true, startSelected = true };
                blue = new ShopSingleItem { displayName = "Blue", uniqueSaveID = "Blue", artPrefab = Engine.MarkAsPrefab(new GameObject("BlueArt")) };
                shop.shopItemsList.Add(red);
                shop.shopItemsList.Add(blue);
                var handler = Lib.Add<PlayerShopHandler>("Player");
                player = handler.artParent = handler.transform;
                handler.playerArt = defaultArt = new GameObject("DefaultArt");
                defaultArt.transform.SetParent(player, false);
                handler.shopItemsScriptableObject = shop;
                var blank = Lib.Add<BlankShopHandler>("Blank");
                blank.shopItemsScriptableObject = shop;
                blank.OnShopSingleItemUpdated.AddPersistentListener(item => shown = item);
                loadingCanvas = Lib.Add<OneMethodGUILoadingCanvas>("Loading");
                loadingCanvas.canvasGameObject = loadingCanvas.gameObject;
                loadingCanvas.scaleUpDown = loadingCanvas.gameObject.AddComponent<ScaleUpDown>();
                saver = Lib.Add<SaveShopItemsDataOnEnable>("Saver");
                saver.shopItems = shop;
                events = Lib.Add<EventSystem>("EventSystem");
                Lib.Add<DisableEventSystemIfOneExists>("ShopEvents").eventSystemToDisable = events;
            });
            ShopCloseButton close = null;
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
            Engine.Frame();
            Assert.False(loadingCanvas.gameObject.activeSelf);
            Assert.True(events.enabled);
            Assert.Same(red, shown);
            Assert.False(defaultArt.activeSelf);
            Assert.Equal(new[] { "RedArt(Clone)" }, player.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

            shop.SelectItem(blue);
            Assert.Same(blue, shown);
            Assert.Equal(new[] { "BlueArt(Clone)" }, player.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
            Assert.True(SaveGame.Load<ShopSingleItemSavedData>("Blue").isSelected);

            shop.Coins = 40;
            saver.gameObject.SetActive(false);
            saver.gameObject.SetActive(true);
            Assert.Equal(40, SaveGame.Load<int>("shopCoinsCount"));

            shop.ShowShopButtonNotification("Blue");
            shop.ShowShopScene();
            Assert.True(loadingCanvas.gameObject.activeSelf);
            Assert.False(SaveGame.Load<bool>(shop.shopButtonNotificationID));
            Engine.Frame();
            Assert.True(SceneManager.GetSceneByName(shop.shopSceneName).IsValid());
            Assert.False(loadingCanvas.gameObject.activeSelf);
            Assert.Equal("Blue", ShopGUIManager.instance.headerLabel.text);

            close.UnloadShopScene();
            Engine.Frame();
            Assert.False(SceneManager.GetSceneByName(shop.shopSceneName).IsValid());
            Assert.True(close == null);
            Assert.True(player != null);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
