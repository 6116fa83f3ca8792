// Scene 1's shop and looks: the grid shop screen with a cell per item, the arrow shop on the V3 menu, the
// shop buttons' red badges, the modal OK dialog, the unlock sound, the ground skins with their energy
// groups and the water, each with the fields and the listeners that the inspector set.
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.sfx.sfxCollections;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.shop.shopArrowsGUI;
using Assets.com.DalteNo.snakeIO;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.enums;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Run
{
    public static class Shop
    {
        public static void Build(GameSceneParts p)
        {
            BuildShopScreen(p);
            foreach (OMGuiSnakeIOMainMenu menu in new[] { p.screens.oldMenu, p.screens.v3Menu, p.screens.newMenu })
                ShopBadge(p, menu.transform.Find("MainMenu/Shop"));
            BuildArrowShop(p);
            BuildModalOK();
            BuildSounds();
            BuildGrounds(p);
        }

        /// <summary>The grid shop: OMGUI_ShopItems shows its canvas, which holds ShopGUIManager with the header,
        /// the "not enough coins" label and a cell per item.</summary>
        static void BuildShopScreen(GameSceneParts p)
        {
            var screen = new GameObject("ShopItems").AddComponent<OMGUI_ShopItems>();
            Canvas canvas = Screens.ScreenCanvas(screen, "ShopScreen", false);
            Transform c = canvas.transform;
            ShopGUIManager manager = screen.shopGUIManager = canvas.gameObject.AddComponent<ShopGUIManager>();
            manager.shopItemsContainer = p.assets.shopContainer;
            // The header buttons of V1.35 are turned off: a cell's select button selects at once.
            manager.headerButtonsEnabled = false;
            manager.headerLabel = Screens.Label(c, "Header", "");
            manager.selectButton_InHeader = Screens.Btn(c, "HeaderSelect").gameObject;
            manager.selectButton_InHeader.GetComponent<Button>().onClick.AddPersistentListener(manager.HeaderSelectButtonClickActions);
            manager.selectButton_InHeader.SetActive(false);
            manager.selectedLabel_InHeader = Screens.Label(c, "HeaderSelected", "Selected").gameObject;
            manager.selectedLabel_InHeader.SetActive(false);
            manager.noEnoughCoinsLabel = Screens.Label(c, "NotEnoughCoins", "Not enough coins");
            manager.itemsParent = Screens.Ui("Items", c, Vector2.zero).transform;
            ShopItems items = p.assets.shopItems;
            for (int i = 0; i < items.shopItemsList.Count; i++) ShopCell(items, manager, i);
            screen.closeButton = Screens.Btn(c, "CloseShop");
            screen.closeButton.onClick.AddPersistentListener(screen.HideGUI);
        }

        /// <summary>One cell: the icon on its circle, the name, the browsed mark, the item's badge, and the buttons
        /// of the three states (locked: buy for the price, or see the points it needs; unlocked: select;
        /// selected).</summary>
        static void ShopCell(ShopItems items, ShopGUIManager manager, int index)
        {
            string name = items.shopItemsList[index].displayName;
            GameObject go = Screens.Ui("Item" + name, manager.itemsParent, Vector2.zero);
            var cell = go.AddComponent<ShopGUISingleItem>();
            cell.shopItems = items;
            cell.index = index;
            cell.shopGUIManager = manager;
            Transform t = go.transform;
            cell.circleBackground = Screens.Img(t, "Circle", Color.cyan);
            cell.itemImage = Screens.Img(t, "Icon", Color.white);
            cell.nameLabel = Screens.Label(t, "Name", name);
            cell.temporarySelectedGameObject = Screens.Img(t, "Browsed", Color.yellow).gameObject;
            cell.buttonNotification = Badge(t, "Badge", "");

            cell.buyButton = Screens.Ui("Locked" + name, t, Vector2.zero);
            Button buy = Screens.Btn(cell.buyButton.transform, "Buy" + name);
            buy.onClick.AddPersistentListener(cell.TryBuyItem);
            cell.priceLabel = Screens.Label(buy.transform, "Price", "");
            Screens.Btn(cell.buyButton.transform, "Earn" + name).onClick.AddPersistentListener(cell.LockedItemClickActions);
            Button select = Screens.Btn(t, "Select" + name);
            select.onClick.AddPersistentListener(cell.UnlockedItemClickActions);
            Screens.Label(select.transform, "Label", "Select");
            cell.selectButton = select.gameObject;
            Button selected = Screens.Btn(t, "Selected" + name);
            selected.onClick.AddPersistentListener(cell.SelectedItemClickActions);
            Screens.Label(selected.transform, "Label", "Selected");
            cell.selectedButton = selected.gameObject;
        }

        /// <summary>The red badge on a menu's shop button, shown while the shop has an unseen unlock.</summary>
        static OneMethodGUIButtonNotification ShopBadge(GameSceneParts p, Transform shopButton)
        {
            return Badge(shopButton, "ShopBadge", p.assets.shopItems.shopButtonNotificationID);
        }

        /// <summary>A badge: the notification on a red image (drawn as a filled image, so the printed screen shows
        /// it while it is on).</summary>
        static OneMethodGUIButtonNotification Badge(Transform parent, string name, string saveID)
        {
            Image image = Screens.Img(parent, name, Color.red);
            image.type = Image.Type.Filled;
            var badge = image.gameObject.AddComponent<OneMethodGUIButtonNotification>();
            badge.notificationImage = image;
            if (saveID != "") badge.uniqueSaveID = saveID;
            return badge;
        }

        /// <summary>The arrow shop on the V3 menu: the arrows step through the items, the achievement panel shows
        /// what a locked one needs; its events tell the menu to hide or show the tips.</summary>
        static void BuildArrowShop(GameSceneParts p)
        {
            Transform menuCanvas = p.screens.v3Menu.transform.Find("MainMenu");
            GameObject go = Screens.Ui("ShopArrows", menuCanvas, Vector2.zero);
            var refs = go.AddComponent<ShopArrowsGUIRefs>();
            refs.shopItemsContainer = p.assets.shopContainer;
            refs.shopButtonNotification = menuCanvas.Find("Shop/ShopBadge").GetComponent<OneMethodGUIButtonNotification>();
            var arrows = go.AddComponent<ShopArrowsGUIManager>();
            arrows.shopArrowsGUIRefs = refs;
            Button left = Screens.Btn(go.transform, "LeftArrow");
            left.onClick.AddPersistentListener(arrows.LeftArrowClickActions);
            arrows.leftArrow = left.gameObject;
            Button right = Screens.Btn(go.transform, "RightArrow");
            right.onClick.AddPersistentListener(arrows.RightArrowClickActions);
            arrows.rightArrow = right.gameObject;

            var achievement = refs.shopArrowsAchievementModule = go.AddComponent<ShopArrowsAchievementModule>();
            achievement.shopArrowsGUIRefs = refs;
            achievement.achievementDescriptionGO = Screens.Ui("Achievement", go.transform, Vector2.zero);
            achievement.achievementLabel = Screens.Label(achievement.achievementDescriptionGO.transform, "AchievementLabel", "");
            achievement.achievementSlider = Screens.Sld(achievement.achievementDescriptionGO.transform, "AchievementSlider");
            achievement.achievementDescriptionGO.SetActive(false);
            var v3MenuGUI = menuCanvas.GetComponent<MainMenuGUISnakeIO>();
            achievement.OnShowedAchievementGUI.AddPersistentListener(v3MenuGUI.OnShowedAchievementGUI);
            achievement.OnHidedAchievementGUI.AddPersistentListener(v3MenuGUI.OnHidedAchievementGUI);
        }

        /// <summary>The modal OK dialog (an achievement item's description); its OK button closes it.</summary>
        static void BuildModalOK()
        {
            Canvas canvas = Screens.NewCanvas("ModalOK", null);
            var modal = canvas.gameObject.AddComponent<OneMethodGUIModalOK>();
            modal.canvasGameObject = canvas.gameObject;
            GameObject panel = Screens.Ui("Panel", canvas.transform, new Vector2(540f, 960f));
            modal.panel = panel.transform;
            modal.scaleUpDown = Screens.Pulse(panel);
            modal.titleLabel = Screens.Label(panel.transform, "Title", "");
            modal.image = Screens.Img(panel.transform, "Icon", Color.white);
            modal.descriptionLabel = Screens.Label(panel.transform, "Description", "");
            modal.countDownNumberLabel = Screens.Label(panel.transform, "Countdown", "");
            modal.defaultIconSprite = Art.BlankSprite("ModalIcon");
            modal.okButton = Screens.Btn(panel.transform, "OK");
            modal.okButton.onClick.AddPersistentListener(modal.HideGUI);
        }

        /// <summary>The sound players: ClaireSFX with its pool, SFXCollection2D with the new-character sound, and
        /// ShopItemsSFXSingleton, which plays it when an item unlocks.</summary>
        static void BuildSounds()
        {
            GameObject sfx = new GameObject("SFX");
            var claire = sfx.AddComponent<ClaireSFX>();
            claire.audioSourcesPool = new AudioSource[4];
            for (int i = 0; i < claire.audioSourcesPool.Length; i++) claire.audioSourcesPool[i] = GameScene.Add<AudioSource>(sfx.transform, "Source" + i);
            var collection = sfx.AddComponent<SFXCollection2D>();
            collection.newCharacter_moveItRight = GameScene.Add<AudioSource>(sfx.transform, "NewCharacter");
            collection.newCharacter_moveItRight.clip = AudioClip.Create("NewCharacter", 44100, 1, 44100, false);
            new GameObject("ShopItemsSFX").AddComponent<ShopItemsSFXSingleton>();
        }

        /// <summary>The ground skins: the default one and three more of their own objects, and four that colour or
        /// texture the shared ground; the new ones bring new energy groups, and are the ones that the
        /// RemoveNewGrounds cohort takes out. The water under the playfield.</summary>
        static void BuildGrounds(GameSceneParts p)
        {
            ManagersRefs r = p.refs;
            GroundSkinsModule module = r.groundSkinsModule;
            EnergySkinGroupSO crystal = NewEnergyGroup(p, "Crystal"), candy = NewEnergyGroup(p, "Candy"), leaf = NewEnergyGroup(p, "Leaf");
            Transform field = p.water.transform.parent;
            foreach (string water in new[] { "WaterPlane", "WaterFoam" })
                GameScene.Go(water, p.water.transform).AddComponent<MeshRenderer>().sharedMaterial = Art.BlankMaterial(water);

            GameObject shared = GameScene.Go("GroundShared", field);
            shared.AddComponent<MeshFilter>();
            Material sharedMaterial = shared.AddComponent<MeshRenderer>().sharedMaterial = Art.BlankMaterial("GroundShared");
            shared.SetActive(false);
            Transform skins = GameScene.Go("GroundSkins", field).transform;

            module.oldBlack = p.defaultGround;
            p.defaultGround.colorToPreventVisibility = ColorsEnum.Black;
            p.defaultGround.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Art.BlankMaterial("GroundDefault");
            module.inkScapeGrey = OwnGround(field, "GroundInkscapeGrey", new Color(0.3f, 0.3f, 0.33f), ColorsEnum.None, p.assets.defaultEnergyGroup);
            module.inkScapeGreyLighert1 = OwnGround(field, "GroundInkscapeGreyLighter", new Color(0.45f, 0.45f, 0.48f), ColorsEnum.White, p.assets.defaultEnergyGroup);
            module.greenFlat = SharedGround(skins, shared, sharedMaterial, "GroundGreenFlat", GroundTypesEnum.ColrShader, new Color(0.2f, 0.45f, 0.2f), ColorsEnum.Green, candy);
            module.greenFlat.color = new Color(0.3f, 0.7f, 0.3f);
            module.greenAngled = SharedGround(skins, shared, sharedMaterial, "GroundGreenAngled", GroundTypesEnum.ColrShaderWithTexture, new Color(0.15f, 0.4f, 0.2f), ColorsEnum.Green, leaf);
            module.greenAngled.color = new Color(0.25f, 0.6f, 0.3f);
            module.stripedGrey = SharedGround(skins, shared, sharedMaterial, "GroundStripedGrey", GroundTypesEnum.textureUnlit, new Color(0.4f, 0.4f, 0.4f), ColorsEnum.None, crystal);
            module.polyGrey = SharedGround(skins, shared, sharedMaterial, "GroundPolyGrey", GroundTypesEnum.textureUnlit, new Color(0.35f, 0.36f, 0.4f), ColorsEnum.None, crystal);
            module.white = SharedGround(skins, shared, sharedMaterial, "GroundWhite", GroundTypesEnum.ColrShader, new Color(0.9f, 0.9f, 0.92f), ColorsEnum.White, candy);
            module.white.color = Color.white;
            module.white.waterEnabled = false;

            module.list.Clear();
            module.list.AddRange(new[] { module.oldBlack, module.inkScapeGrey, module.inkScapeGreyLighert1, module.greenFlat, module.greenAngled, module.stripedGrey, module.polyGrey, module.white });
            r.newGroundsABTestManager.groundsToRemove.AddRange(new[] { module.greenAngled, module.stripedGrey, module.polyGrey, module.white });
        }

        static EnergySkinGroupSO NewEnergyGroup(GameSceneParts p, string name)
        {
            EnergySkinGroupSO group = GameAssets.EnergyGroup(name);
            p.assets.energyGroups.list.Add(group);
            return group;
        }

        /// <summary>A ground of the GameObject type: its own object, switched on when chosen.</summary>
        static GroundSkin OwnGround(Transform field, string name, Color cameraColor, ColorsEnum colorGroup, EnergySkinGroupSO energy)
        {
            GameObject go = GameScene.Go(name, field);
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>().sharedMaterial = Art.BlankMaterial(name);
            var skin = go.AddComponent<GroundSkin>();
            skin.groundType = GroundTypesEnum.GameObject;
            skin.cameraColor3 = cameraColor;
            skin.colorToPreventVisibility = colorGroup;
            skin.energySkinGroupSO = energy;
            go.SetActive(false);
            return skin;
        }

        /// <summary>A ground that shows the shared ground with its colour and or texture in the shared material.</summary>
        static GroundSkin SharedGround(Transform parent, GameObject shared, Material material, string name, GroundTypesEnum type, Color cameraColor, ColorsEnum colorGroup, EnergySkinGroupSO energy)
        {
            var skin = GameScene.Add<GroundSkin>(parent, name);
            skin.groundType = type;
            skin.groundReference = shared;
            skin.materialReference = material;
            skin.cameraColor3 = cameraColor;
            skin.colorToPreventVisibility = colorGroup;
            skin.energySkinGroupSO = energy;
            skin.texture = new Texture { name = name + "Texture" };
            skin.textureTiling = new Vector2(8f, 8f);
            return skin;
        }
    }
}
