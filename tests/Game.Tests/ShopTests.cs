/*
 * Drives the booted game through scripted steps and engine time to check the shop and what follows
 * from it. It covers buying, selecting and unlocking skins, the arrow-shop menu, ground changes
 * between plays, cohort switches, a remote setting and random skin draws. Each test boots through
 * GameStart.Boot with options from TestGame, which gives each Options object its own data folder.
 * Booting again with the same Options object starts on that folder again, which is how the tests
 * check what was saved. The static helpers read live singletons, so they only work after a Boot.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.sfx.sfxCollections;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.shop.shopArrowsGUI;
using Assets.com.DalteNo.snakeIO.constants;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.enums;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using Game.Run;
using outlineAssetNamespaceMine;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every test uses the same engine singletons, so this class depends on the assembly-wide
    /// setting in TestGame that turns off parallel test runs.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// This is a property rather than a stored field, so each use reads whichever ManagersRefs
        /// instance the latest Boot set.
        /// </summary>
        static ManagersRefs Refs { get { return ManagersRefs.instance; } }
        static ShopItems Shop { get { return Refs.shopItems; } }
        /// <summary>
        /// Single throws when no shop item, or more than one, has that display name, so a renamed
        /// or duplicated entry fails at the lookup.
        /// </summary>
        static ShopSingleItem Item(string name) { return Shop.shopItemsList.Single(i => i.displayName == name); }
        /// <summary>
        /// GUI cells are found by object name, which is the display name prefixed with "Item", so
        /// "Red" looks for "ItemRed". Single fails on zero or several matches.
        /// </summary>
        static ShopGUISingleItem Cell(string name) { return Object.FindObjectsOfType<ShopGUISingleItem>().Single(c => c.name == "Item" + name); }
        /// <summary>
        /// Forwards a command word and its arguments, such as "click" and "Shop", to
        /// GameStart.RunStep.
        /// </summary>
        static void Step(params string[] step) { GameStart.RunStep(step); }
        /// <summary>
        /// activeInHierarchy makes a canvas count as hidden when it or any parent is inactive.
        /// Transform.Find returns null for a missing child, and reading gameObject from it then
        /// throws.
        /// </summary>
        static bool Shown(MonoBehaviour screen, string canvas) { return screen.transform.Find(canvas).gameObject.activeInHierarchy; }
        static bool ShopShown() { return OMGUI_ShopItems.instance.showGUIFor.canvas.gameObject.activeInHierarchy; }
        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so only visible buttons are
        /// listed, in hierarchy order. The tests compare that order exactly.
        /// </summary>
        static string[] ActiveButtons(Transform under) { return under.GetComponentsInChildren<Button>().Select(b => b.name).ToArray(); }
        static SnakeRefsCore MenuSnake { get { return Refs.menuSnakeManager.snakeRefsCore; } }
        /// <summary>
        /// A locked skin shown as a preview is recognised by the head sharing the black module's
        /// material. The comparison is by reference, so an instanced copy of that material would
        /// not match.
        /// </summary>
        static bool MenuSnakeIsBlack()
        {
            return MenuSnake.snakeSkin_3DModelHeadRefs.headMeshRenderer.sharedMaterial == Refs.menuSnakeManager.menuSnakeBlackBodyModule.blackMaterial;
        }

        [Fact]
        public void TheShopSelectsASkinThatTheMenuSnakeAndThenThePlayerWear()
        {
            GameStart.Boot(TestGame.Options());
            MenuSnakeManager menu = Refs.menuSnakeManager;

            // The camera reaches the shop point only after engine time passes, so its position is
            // compared 1.1 seconds after the click rather than right after it.
            Step("click", "Shop");
            Engine.RunSeconds(1.1f);
            Assert.False(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.True(ShopShown());
            Assert.Equal(menu.shopCameraPoint.position, menu.menuCamera.transform.position);
            Assert.Contains("Camera: MenuCamera at ShopCameraPoint", ScreenPrint.Describe());
            // In a fresh save, Green is selected, Blue offers only Select, and every other colour
            // offers both Buy and Earn.
            Assert.Equal(new[] { "SelectedGreen", "SelectBlue", "BuyRed", "EarnRed", "BuyYellow", "EarnYellow", "BuyPurple", "EarnPurple", "BuyOrange", "EarnOrange" },
                ActiveButtons(OMGUI_ShopItems.instance.shopGUIManager.itemsParent));
            Assert.Equal("100", Cell("Red").priceLabel.text);
            Assert.Equal("Green", OMGUI_ShopItems.instance.shopGUIManager.headerLabel.text);

            // The Earn button opens the OK modal with the achievement text, and OK deactivates it
            // again.
            Step("click", "EarnRed");
            Assert.Equal("完成1%", OneMethodGUIModalOK.instance.descriptionLabel.text);
            Step("click", "OK");
            Assert.False(OneMethodGUIModalOK.instance.gameObject.activeSelf);

            // Selecting a skin stores it as the shop's selection, leaves the shop at once and puts
            // the skin on the menu snake. The camera then returns to the menu point.
            Step("click", "SelectBlue");
            SnakeSkinSO blue = Item("Blue").snakeIOSkinSO;
            Assert.Same(Item("Blue"), Shop.GetSelectedItem());
            Assert.False(ShopShown());
            Assert.True(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.Same(blue, MenuSnake.snakeSkinModule.selectedSkin);
            Engine.RunSeconds(1.1f);
            Assert.Equal(menu.menuCameraPoint.position, menu.menuCamera.transform.position);
            Assert.Contains("Camera: MenuCamera at MenuCameraPoint", ScreenPrint.Describe());

            // Starting a run hands the selection to the local player. Head and body materials come
            // from the skin's prefabs, and its colour goes to the player data, the progress-bar
            // fill and the head outline.
            Step("click", "Play");
            SnakeRefsCore player = Refs.localPlayer;
            MeshRenderer head = player.snakeSkin_3DModelHeadRefs.headMeshRenderer;
            Assert.Same(blue, player.snakeSkinModule.selectedSkin);
            Assert.Same(blue.headPrefab.GetComponent<SnakeSkin_3DModelHeadRefs>().headMeshRenderer.sharedMaterial, head.sharedMaterial);
            Material bodyMaterial = blue.bodyPrefab.GetComponent<SnakeBodyPart>().bodyMeshRenderer.sharedMaterial;
            // Skip(1) leaves the first entry of snakeBodyParts out of the body-material check.
            Assert.All(player.snakeModule.snakeBodyParts.Skip(1), part => Assert.Same(bodyMaterial, part.bodyMeshRenderer.sharedMaterial));
            Assert.Equal(blue.color, player.ioPlayerData.playerColor);
            Assert.Equal(blue.color, OneMethodGUILevelProgressBar.instance.progresBarImage.color);
            // The bar background must keep a colour different from the fill, so the two stay
            // distinguishable.
            Assert.NotEqual(blue.color, OneMethodGUILevelProgressBar.instance.progressBarImageBackground.color);
            Assert.Equal(blue.headOutlineColor, head.GetComponent<Outline>().OutlineColor);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// A fresh save starts with 250 coins: buying Red for 100 leaves 150, and Yellow, at 200,
        /// is then refused.
        /// </summary>
        [Fact]
        public void BuyingTakesTheCoinsOrShowsTheirLackAndIsSavedForTheNextStart()
        {
            Options options = TestGame.Options();
            GameStart.Boot(options);
            Step("click", "Shop");

            Step("click", "BuyRed");
            Assert.True(Item("Red").savedData.isUnlocked);
            Assert.Equal(150, Shop.Coins);
            Assert.Contains("SelectRed", ActiveButtons(Cell("Red").transform));

            // A refused purchase keeps the coins and shows the not-enough-coins label, which is
            // hidden again after 2.1 seconds.
            Step("click", "BuyYellow");
            Text notEnough = OMGUI_ShopItems.instance.shopGUIManager.noEnoughCoinsLabel;
            Assert.False(Item("Yellow").savedData.isUnlocked);
            Assert.Equal(150, Shop.Coins);
            Assert.True(notEnough.gameObject.activeInHierarchy);
            Engine.RunSeconds(2.1f);
            Assert.False(notEnough.gameObject.activeInHierarchy);
            // Refusing again and then closing and reopening the shop must not leave the label
            // showing.
            Step("click", "BuyYellow");
            Step("click", "CloseShop");
            Step("click", "Shop");
            Assert.False(notEnough.gameObject.activeInHierarchy);

            // Booting with the same Options object reuses its data folder, so this checks what was
            // saved: Red stays bought, Yellow stays locked and the coins hold at 150.
            GameStart.Boot(options);
            Assert.True(Item("Red").savedData.isUnlocked);
            Assert.False(Item("Yellow").savedData.isUnlocked);
            Assert.Equal(150, Shop.Coins);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TryBuyItemBuysAtAndAboveThePriceOnly()
        {
            GameStart.Boot(TestGame.Options());
            ShopSingleItem yellow = Item("Yellow");
            // Yellow costs 200. With 200 coins it is bought, leaving 0, and with 201 it leaves 1.
            // With 199 it is refused and the coins are untouched, so the rule is coins at or above
            // the price.
            foreach (var (coins, bought, left) in new[] { (200, true, 0), (201, true, 1), (199, false, 199) })
            {
                // The unlock flag is reset on each round so every case starts from a locked item.
                yellow.savedData.isUnlocked = false;
                Shop.Coins = coins;
                Assert.Equal(bought, Shop.TryBuyItem(yellow));
                Assert.Equal(bought, yellow.savedData.isUnlocked);
                Assert.Equal(left, Shop.Coins);
            }
        }

        [Fact]
        public void PointsOfARunUnlockAnItemWithItsNotificationAndTheShopBadge()
        {
            Options options = TestGame.Options();
            GameStart.Boot(options);
            Step("click", "Play");
            // Points go through AddPoints on the local player's data. 150 points do not unlock
            // Red, and a further 50 do, while Yellow stays locked.
            IOPlayerDataPoints(150);
            Assert.False(Item("Red").savedData.isUnlocked);
            IOPlayerDataPoints(50);
            Assert.True(Item("Red").savedData.isUnlocked);
            Assert.False(Item("Yellow").savedData.isUnlocked);
            // An unlock during a run shows the top notification naming the item and plays the
            // new-character sound.
            OneMethodGUITopNotification top = OneMethodGUITopNotification.instance;
            Assert.True(top.canvasGameObject.activeSelf);
            Assert.Equal("Unlocked Red!", top.label.text);
            Assert.True(SFXCollection2D.instance.newCharacter_moveItRight.isPlaying);
            Step("pause");

            // After the next boot the unlock is still saved, and the main menu's shop badge marks
            // it.
            GameStart.Boot(options);
            Image badge = OMGuiSnakeIOMainMenu.instance.transform.Find("MainMenu/Shop/ShopBadge").GetComponent<Image>();
            Assert.True(Item("Red").savedData.isUnlocked);
            Assert.True(badge.enabled);
            Step("click", "Shop");
            // The cell of the new item carries its own notification image.
            Assert.True(Cell("Red").buttonNotification.notificationImage.enabled);
            // Closing the shop turns the menu badge off.
            Step("click", "CloseShop");
            Assert.True(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.False(badge.enabled);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Points as the eater adds them to the local player (IOEater).</summary>
        static void IOPlayerDataPoints(long points) { Refs.localPlayer.ioPlayerData.AddPoints(points); }

        [Fact]
        public void AchievementItemsUnlockAtTheirThresholdOneAtATimeCheapestFirst()
        {
            GameStart.Boot(TestGame.Options());
            string id = ConstantsSnakeIO.ShopAchievementProgressID;
            // Each call unlocks at most one newly qualifying item. At 1 point Red unlocks and at 9
            // nothing more does. At 50 it takes three calls to unlock Yellow, Purple and Orange,
            // and a fourth call unlocks nothing.
            var steps = new (int points, string unlocked)[] { (0, null), (1, "Red"), (9, null), (50, "Yellow"), (50, "Purple"), (50, "Orange"), (50, null) };
            foreach (var (points, unlocked) in steps)
            {
                var before = Shop.shopItemsList.Where(i => i.savedData.isUnlocked).ToList();
                Shop.SetPointsOfAchievementTypeNoSave(id, points);
                // Except against the snapshot from before the call keeps only what this call newly
                // unlocked.
                var now = Shop.shopItemsList.Where(i => i.savedData.isUnlocked).Except(before).Select(i => i.displayName);
                Assert.Equal(unlocked == null ? new string[0] : new[] { unlocked }, now);
            }
        }

        [Fact]
        public void TheArrowShopStepsThroughTheItemsAndPreviewsLockedOnesInBlack()
        {
            // The V3ArrowsGUI cohort swaps in the arrow menu with a no-ads button, and its left
            // arrow starts hidden.
            GameStart.Boot(TestGame.Options("--cohort", "V3ArrowsGUI"));
            OMGuiSnakeIOMainMenu menu = OMGuiSnakeIOMainMenu.instance;
            Assert.Equal("MainMenuV3", menu.name);
            Assert.True(Shown(menu, "MainMenu"));
            Assert.True(menu.noAdsButton.gameObject.activeInHierarchy);
            ShopArrowsGUIManager arrows = Object.FindObjectOfType<ShopArrowsGUIManager>();
            ShopArrowsAchievementModule achievement = arrows.shopArrowsGUIRefs.shopArrowsAchievementModule;
            Assert.False(arrows.leftArrow.activeSelf);
            // One achievement point unlocks Red, so the arrow walk below passes an owned item and
            // then a locked one.
            Shop.SetPointsOfAchievementTypeNoSave(ConstantsSnakeIO.ShopAchievementProgressID, 1);

            // Two steps right from Green reach Red, which is owned. The shop selects it, and the
            // menu snake wears it in its own colours with the tips showing.
            Step("click", "RightArrow");
            Step("click", "RightArrow");
            Assert.Same(Item("Red"), Shop.GetSelectedItem());
            Assert.Equal("SkinRed", MenuSnake.snakeSkinModule.selectedSkin.name);
            Assert.False(MenuSnakeIsBlack());
            Assert.False(achievement.achievementDescriptionGO.activeSelf);
            Assert.True(menu.tipsLabel.gameObject.activeSelf);

            // Stepping onto locked Yellow only previews it. The shop selection stays on Red, the
            // menu snake turns black, and the achievement panel replaces the tips with its label
            // and slider.
            Step("click", "RightArrow");
            Assert.Same(Item("Red"), Shop.GetSelectedItem());
            Assert.Equal("SkinYellow", MenuSnake.snakeSkinModule.selectedSkin.name);
            Assert.True(MenuSnakeIsBlack());
            Assert.True(achievement.achievementDescriptionGO.activeSelf);
            Assert.Equal("Reach 10 % ", achievement.achievementLabel.text);
            Assert.Equal(0.1f, achievement.achievementSlider.value);
            Assert.False(menu.tipsLabel.gameObject.activeSelf);

            // Two more steps reach Orange, the last item, where the right arrow hides and the left
            // one shows.
            Step("click", "RightArrow");
            Step("click", "RightArrow");
            Assert.False(arrows.rightArrow.activeSelf);
            Assert.True(arrows.leftArrow.activeSelf);
            Assert.Equal("SkinOrange", MenuSnake.snakeSkinModule.selectedSkin.name);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AReturningPlayersPlayChangesTheGroundAndWhatFollowsIt()
        {
            Options options = TestGame.Options();
            GameStart.Boot(options);
            GroundSkinsModule module = Refs.groundSkinsModule;
            GroundSkin first = Refs.groundSkinsManager.defaultSkin;
            // On the first boot the default ground stays in place even after Play.
            Assert.Same(first, module.lastSelectedSkin);
            Step("click", "Play");
            Assert.Same(first, module.lastSelectedSkin);

            // The second boot on the same save counts as a returning player, and its first Play
            // switches the ground.
            GameStart.Boot(options);
            Step("click", "Play");
            GroundSkin ground = Refs.groundSkinsModule.lastSelectedSkin;
            Assert.NotEqual(first.name, ground.name);
            Assert.Equal(ground.cameraColor3, Camera.main.backgroundColor);
            // Each ground type applies differently. A GameObject ground activates itself, and
            // other types activate groundReference. A colour-shader ground sets _TopColor, and an
            // unlit-texture ground sets the main texture.
            if (ground.groundType == GroundTypesEnum.GameObject) Assert.True(ground.gameObject.activeSelf);
            else Assert.True(ground.groundReference.activeSelf);
            if (ground.groundType == GroundTypesEnum.ColrShader) Assert.Equal(ground.color, ground.materialReference.GetColor("_TopColor"));
            if (ground.groundType == GroundTypesEnum.textureUnlit) Assert.Same(ground.texture, ground.materialReference.mainTexture);
            EnergySkinGroupSO group = ground.energySkinGroupSO;
            var pellets = Refs.instantiationManager.energyParent.GetComponentsInChildren<EnergySkinModule>();
            Assert.NotEmpty(pellets);
            // Every energy pellet must wear one of the three skins of the new ground's energy
            // group.
            Assert.All(pellets, e => Assert.Contains(e.selectedSkin, new[] { group.smallEnergy, group.mediumEnergy, group.largeEnergy }));
            SnakeSkinSO playerSkin = Refs.localPlayer.snakeSkinModule.selectedSkin;
            foreach (SnakeRefsCore ai in Refs.snakesList.Where(s => s.IsAI()))
            {
                SnakeSkinSO skin = ai.snakeSkinModule.selectedSkin;
                Assert.NotEqual(playerSkin.color, skin.color);
                // AI skins avoid the player's colour. An AI skin that names a ground colour to
                // avoid must not match this ground's colour.
                Assert.True(skin.colorToPreventGroundVisibility == ColorsEnum.None || skin.colorToPreventGroundVisibility != ground.colorToPreventVisibility);
            }
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheGroundChangesOnEveryThirdPlayAndOnAReturningPlayersFirst()
        {
            Options options = TestGame.Options();
            // The first boot on the save changes the ground on presses 4 and 7, every third press
            // after the first. The second boot, as a returning player, also changes it on press 1.
            foreach (int expected in new[] { 2, 3 })
            {
                GameStart.Boot(options);
                var changedAt = new List<int>();
                for (int press = 1; press <= 7; press++)
                {
                    GroundSkin before = Refs.groundSkinsModule.lastSelectedSkin;
                    // LocalPlayerPlayButtonActions is called directly rather than clicking Play,
                    // and a change is detected by comparing the skin references.
                    Refs.groundSkinsManager.LocalPlayerPlayButtonActions();
                    if (Refs.groundSkinsModule.lastSelectedSkin != before) changedAt.Add(press);
                }
                Assert.Equal(expected == 2 ? new[] { 4, 7 } : new[] { 1, 4, 7 }, changedAt);
            }
        }

        [Fact]
        public void EachCohortChangesWhatItsTestSaysAndNoCohortNothing()
        {
            // The empty cohort is the baseline, and each named cohort should change only its own
            // setting. For example, EasierV1 lowers the AI top speed from 16 to 15.5 and the
            // escape rotation from 300 to 200. It also raises touch rotation from 400 to 500, as
            // FastTurn does.
            foreach (string cohort in new[] { "", "OldGUI", "V3ArrowsGUI", "EasierV1", "OnlyHeadMoves", "RemoveNewAISkins", "FastTurn", "RemoveNewGrounds", "RemoveNewEnergy" })
            {
                GameStart.Boot(TestGame.Options("--cohort", cohort));
                List<SnakeRefsCore> snakes = Refs.snakesList;
                string menu = cohort == "OldGUI" ? "MainMenuOld" : cohort == "V3ArrowsGUI" ? "MainMenuV3" : "MainMenuNew";
                Assert.Equal(menu, OMGuiSnakeIOMainMenu.instance.name);
                // Exactly one main-menu variant may show its MainMenu canvas.
                Assert.Equal(new[] { menu }, Object.FindObjectsOfType<OMGuiSnakeIOMainMenu>().Where(m => Shown(m, "MainMenu")).Select(m => m.name));
                // A null no-ads button counts as not shown, so menus without one pass for the
                // cohorts other than V3ArrowsGUI.
                Assert.Equal(cohort == "V3ArrowsGUI", OMGuiSnakeIOMainMenu.instance.noAdsButton != null && OMGuiSnakeIOMainMenu.instance.noAdsButton.gameObject.activeInHierarchy);
                Assert.All(snakes, s => Assert.Equal(cohort == "EasierV1" ? 15.5f : 16f, s.snakeModule.AIMaximumSpeed));
                Assert.All(snakes, s => Assert.Equal(cohort == "EasierV1" ? 200f : 300f, s.snakeModule.AI_ESCAPE_ROTATION_SPEED));
                Assert.Equal(cohort == "EasierV1" || cohort == "FastTurn" ? 500f : 400f, Refs.localPlayer.snakeModule.GetTouchRotationSpeed());
                Assert.All(snakes, s => Assert.Equal(cohort == "OnlyHeadMoves" ? SnakeMovementEnum.onlyHeadMoves : SnakeMovementEnum.lerpBodyParts, s.snakeModule.snakeMovementType));
                Assert.Equal(cohort == "RemoveNewAISkins" ? "SnakeSkinsListOld" : "SnakeSkinsList", Refs.snakeSkinsListSO.name);
                Assert.All(snakes.Where(s => s.IsAI()), s => Assert.Contains(s.snakeSkinModule.selectedSkin, Refs.snakeSkinsListSO.list));
                // RemoveNewGrounds cuts the grounds from 8 to 4, leaving 2 energy groups.
                // RemoveNewEnergy keeps 8 grounds but maps them all to 1 group.
                Assert.Equal(cohort == "RemoveNewGrounds" ? 4 : 8, Refs.groundSkinsModule.list.Count);
                int groups = cohort == "RemoveNewEnergy" ? 1 : cohort == "RemoveNewGrounds" ? 2 : 4;
                Assert.Equal(groups, Refs.groundSkinsModule.list.Select(g => g.energySkinGroupSO).Distinct().Count());
                // One second of running checks that the cohort's setup throws nothing once frames
                // run.
                Engine.RunSeconds(1f);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TheRemoteSettingAddRigidbodyFalseLeavesBodyPartsWithoutRigidbody()
        {
            foreach (bool add in new[] { false, true })
            {
                // The remote setting is passed as a command-line option. Skip(1) leaves the first
                // body-part entry out of the Rigidbody check in both cases.
                GameStart.Boot(add ? TestGame.Options() : TestGame.Options("--remote", "AddRigidbody=false"));
                var parts = Refs.snakesList.SelectMany(s => s.snakeModule.snakeBodyParts.Skip(1)).ToList();
                Assert.NotEmpty(parts);
                Assert.All(parts, part => Assert.Equal(add, part.GetComponent<Rigidbody>() != null));
            }
        }

        [Fact]
        public void SkinDrawsDontRepeatUntilTheListIsUsedUpAndAvoidThePlayerAndTheGround()
        {
            GameStart.Boot(TestGame.Options());
            // Draws come from a new list instance holding the same skins, not from the game's own
            // list asset.
            var skins = ScriptableObject.CreateInstance<SnakeSkinsListSO>();
            skins.list.AddRange(Refs.snakeSkinsListSO.list);
            // As many draws as there are skins yield each skin once, which shows when both lists
            // are sorted by name. One draw more still returns a list member.
            var drawn = Enumerable.Range(0, skins.list.Count).Select(i => skins.GetRandomUniqueSkin()).ToList();
            Assert.Equal(skins.list.OrderBy(s => s.name), drawn.OrderBy(s => s.name));
            Assert.Contains(skins.GetRandomUniqueSkin(), skins.list);

            SnakeSkinSO blue = Item("Blue").snakeIOSkinSO;
            GroundSkin green = Refs.groundSkinsModule.greenFlat, grey = Refs.groundSkinsModule.inkScapeGrey;
            // Across 60 draws for a blue player on green ground, no skin shares blue's colour or
            // names green as a ground colour to avoid. On grey ground, skins that avoid green are
            // allowed.
            var onGreen = Enumerable.Range(0, 60).Select(i => skins.GetRandomUniqueSkin_FromPlayer_FromGround(blue, green)).ToList();
            Assert.DoesNotContain(onGreen, s => s.color == blue.color || s.colorToPreventGroundVisibility == ColorsEnum.Green);
            var onGrey = Enumerable.Range(0, 60).Select(i => skins.GetRandomUniqueSkin_FromPlayer_FromGround(blue, grey)).ToList();
            Assert.DoesNotContain(blue, onGrey);
            Assert.Contains(onGrey, s => s.colorToPreventGroundVisibility == ColorsEnum.Green);
        }
    }
}
