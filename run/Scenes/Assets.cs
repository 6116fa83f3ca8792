// Scene 1's data assets, as the project's asset files held them: made with ScriptableObject.CreateInstance
// and plain values. Art (meshes, materials, sprites) is a blank placeholder.
using System.Collections.Generic;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.DalteNo.snakeIO.constants;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.enums;
using Assets.com.DalteNo.snakeIO.scriptableObjects;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;

namespace Game.Run
{
    /// <summary>Blank art: a placeholder for each kind the scene names.</summary>
    public static class Art
    {
        public static Material BlankMaterial(string name) { return new Material { name = name }; }
        public static Mesh BlankMesh(string name) { return new Mesh { name = name }; }
        public static Sprite BlankSprite(string name) { return new Sprite { name = name }; }
    }

    public sealed class GameAssets
    {
        public SnakeSizeListSO snakeSizes;
        public List<SnakeSkinSO> skins = new List<SnakeSkinSO>();
        public SnakeSkinsListSO snakeSkins;
        public SnakeSkinsListSO oldSnakeSkins;
        public ShopItems shopItems;
        public ShopItemsContainer shopContainer;
        public EnergySkinGroupSO defaultEnergyGroup;
        public EnergySkinGroupsList energyGroups;
        public TimeyTracker timeyTracker;
        public readonly List<string> snakeNames = new List<string> { "Ana", "Bo", "Cyra", "Dex", "Eli", "Fox", "Gus", "Ivy", "Jax", "Kai" };
        /// <summary>The tip terms of the terms file (src/Resources/I2Languages.csv).</summary>
        public readonly List<string> tipTerms = new List<string> { "Tips/Tip1", "Tips/Tip2", "Tips/Tip3", "Tips/Tip4", "Tips/Tip5" };

        static readonly (string name, Color color, ColorsEnum group)[] SkinLooks =
        {
            ("Green", new Color(0.35f, 0.85f, 0.3f), ColorsEnum.Green),
            ("Blue", new Color(0.25f, 0.5f, 1f), ColorsEnum.Blue),
            ("Red", new Color(0.95f, 0.25f, 0.25f), ColorsEnum.Red),
            ("Yellow", new Color(1f, 0.85f, 0.2f), ColorsEnum.Yellow),
            ("Purple", new Color(0.6f, 0.3f, 0.9f), ColorsEnum.Purple),
            ("Orange", new Color(1f, 0.55f, 0.15f), ColorsEnum.Orange),
        };

        /// <summary>Each skin's price in coins and the run's points (percent of the target score) that unlock it.</summary>
        static readonly (int price, int percent)[] ShopTerms = { (0, 0), (0, 0), (100, 1), (200, 10), (400, 25), (800, 50) };

        public static GameAssets Create()
        {
            var a = new GameAssets();
            a.snakeSizes = ScriptableObject.CreateInstance<SnakeSizeListSO>();
            a.snakeSizes.name = "SnakeSizeList";
            long[] thresholds = { 500, 1500, 4000, 10000 };
            for (int i = 0; i < thresholds.Length; i++)
            {
                var size = ScriptableObject.CreateInstance<SnakeSizeSO>();
                size.name = "SnakeSize" + i;
                size.pointsThreshold = thresholds[i];
                size.scale = Vector3.one * (1f + 0.25f * i);
                size.minDistanceToHead = 0.25f + 0.05f * i;
                size.distanceBetweenPieces = 1f + 0.1f * i;
                size.minRecordDistance = 0.1f;
                size.cameraLocalZTranslation = -2f;
                a.snakeSizes.list.Add(size);
            }

            foreach (var look in SkinLooks)
            {
                var skin = ScriptableObject.CreateInstance<SnakeSkinSO>();
                skin.name = "Skin" + look.name;
                skin.color = look.color;
                skin.colorToPreventGroundVisibility = look.group;
                skin.headPrefab = SnakeRig.SkinHeadPrefab("SkinHead" + look.name);
                skin.bodyPrefab = SnakeRig.BodyPrefab("SnakeBody" + look.name);
                a.skins.Add(skin);
            }
            a.snakeSkins = ScriptableObject.CreateInstance<SnakeSkinsListSO>();
            a.snakeSkins.name = "SnakeSkinsList";
            a.snakeSkins.list.AddRange(a.skins);
            a.oldSnakeSkins = ScriptableObject.CreateInstance<SnakeSkinsListSO>();
            a.oldSnakeSkins.name = "SnakeSkinsListOld";
            a.oldSnakeSkins.list.AddRange(a.skins.GetRange(0, 3));

            // The shop: two skins free from the start, the others bought with coins or earned when a run's
            // points reach a share (in percent) of the target score; the player starts with some coins.
            a.shopItems = ScriptableObject.CreateInstance<ShopItems>();
            a.shopItems.name = "ShopItems";
            a.shopItems.Coins = 250;
            a.shopItems.showUnlockedItemRedNotification = true;
            for (int i = 0; i < a.skins.Count; i++)
            {
                SnakeSkinSO skin = a.skins[i];
                a.shopItems.shopItemsList.Add(new ShopSingleItem
                {
                    displayName = SkinLooks[i].name,
                    uniqueSaveID = "SnakeSkin" + SkinLooks[i].name,
                    shopIcon = Art.BlankSprite("Icon" + SkinLooks[i].name),
                    snakeIOSkinSO = skin,
                    startUnlocked = i < 2,
                    startSelected = i == 0,
                    price = ShopTerms[i].price,
                    isAchievementType = ShopTerms[i].percent > 0,
                    achievemntTypeUniqueSaveID = ShopTerms[i].percent > 0 ? ConstantsSnakeIO.ShopAchievementProgressID : "",
                    achievementPointsToUnlock = ShopTerms[i].percent,
                    savedData = new ShopSingleItemSavedData(),
                });
            }
            a.shopItems.achievementTypesList.Add(new AchievementType
            {
                uniqueSaveID = ConstantsSnakeIO.ShopAchievementProgressID,
                descriptionBeforeValue = "Reach",
                descriptionAfterValue = "%",
                savedData = new AchievementTypeSavedData(),
            });
            a.shopContainer = ScriptableObject.CreateInstance<ShopItemsContainer>();
            a.shopContainer.name = "ShopItemsContainer";
            a.shopContainer.shopItems = a.shopItems;

            a.defaultEnergyGroup = EnergyGroup("Default");
            a.energyGroups = ScriptableObject.CreateInstance<EnergySkinGroupsList>();
            a.energyGroups.name = "EnergySkinGroupsList";
            a.energyGroups.list.Add(a.defaultEnergyGroup);

            a.timeyTracker = ScriptableObject.CreateInstance<TimeyTracker>();
            a.timeyTracker.name = "TimeyTracker";
            return a;
        }

        public static EnergySkinGroupSO EnergyGroup(string name)
        {
            var group = ScriptableObject.CreateInstance<EnergySkinGroupSO>();
            group.name = "EnergyGroup" + name;
            group.smallEnergy = EnergySkin(name + "Small", 0.6f);
            group.mediumEnergy = EnergySkin(name + "Medium", 0.8f);
            group.largeEnergy = EnergySkin(name + "Large", 1f);
            return group;
        }

        static EnergySkinSO EnergySkin(string name, float scale)
        {
            var skin = ScriptableObject.CreateInstance<EnergySkinSO>();
            skin.name = "Energy" + name;
            skin.mesh = Art.BlankMesh(name);
            skin.material = Art.BlankMaterial(name);
            skin.meshLocalScale = Vector3.one * scale;
            skin.glowPlaneScale = Vector3.one * scale * 2f;
            return skin;
        }
    }
}
