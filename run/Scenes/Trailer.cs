// Scene 1's trailer set-up (the start's --trailer), as the developer's scene held it for filming: TrailerManager
// with the snake prefab, its own camera, the seven skins and the FPS label; TrailerRefs and what its tag lookups
// find; EnvironmentRefs with the water; TimelinePlayer with its timeline assets, TimelineManagerTrailerSnakeIO
// (holding the first timeline) and two timeline snakes. Every snake carries its timeline module. The ground skins
// that the ground buttons name are scene 1's own (Shop.cs).
using Assets.com.cyborgAssets.camera;
using Assets.com.cyborgAssets.shop;
using Assets.com.DalteNo.snakeIO.constants;
using Assets.com.DalteNo.snakeIO.enums;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.managers.editorManagers;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using Assets.com.DalteNo.snakeIO.trailer;
using Assets.com.DalteNo.snakeIO.trailer.choreographySystem;
using Assets.com.DalteNo.snakeIO.trailer.profiling;
using Assets.com.DalteNo.snakeIO.trailer.voodooCreative;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Run
{
    /// <summary>
    /// BuildTimelineSnakes runs inside SnakeRig.BuildSnakes and makes the seven skins and two
    /// timeline snakes. Build then wires the managers, camera, canvases and timelines that read
    /// those skins. The two calls share the skins through static fields.
    /// </summary>
    public static class Trailer
    {
        /// <summary>Set by the start's --trailer.</summary>
        public static bool Enabled;

        /// <summary>Where the timeline snakes stand until a timeline starts (position, yaw).</summary>
        static readonly (Vector3 position, float yaw)[] TimelineSpawns =
        {
            (new Vector3(-12f, 0f, 36f), 90f),
            (new Vector3(12f, 0f, 36f), 270f),
        };

        /// <summary>
        /// BuildTimelineSnakes fills these, and Build, the shop item and the timeline steps read
        /// them. If Build ran first, it would hand out nulls.
        /// </summary>
        static SnakeSkinSO dragon, green, blue, truck, trainGreen, trainBlue, pink;

        /// <summary>The two timeline snakes: AI snakes driven by their timeline, still until one starts. Built before
        /// the local player, which must stay the last snake to wake.</summary>
        public static void BuildTimelineSnakes(GameSceneParts p)
        {
            // Each skin gets its own head and body prefab through Skin. The ColorsEnum value goes
            // to colorToPreventGroundVisibility; trainGreen shares Green with green, and trainBlue
            // shares Blue with blue.
            dragon = Skin("Dragon", new Color(0.8f, 0.1f, 0.1f), ColorsEnum.Red);
            green = Skin("Green", new Color(0.2f, 0.9f, 0.2f), ColorsEnum.Green);
            blue = Skin("Blue", new Color(0.1f, 0.3f, 0.95f), ColorsEnum.Blue);
            truck = Skin("Truck", new Color(0.95f, 0.75f, 0.1f), ColorsEnum.Yellow);
            trainGreen = Skin("TrainGreen", new Color(0.1f, 0.6f, 0.3f), ColorsEnum.Green);
            trainBlue = Skin("TrainBlue", new Color(0.2f, 0.5f, 0.8f), ColorsEnum.Blue);
            pink = Skin("Pink", new Color(1f, 0.5f, 0.75f), ColorsEnum.Purple);
            for (int i = 0; i < TimelineSpawns.Length; i++)
            {
                // Built through BuildSnake as AI, so each keeps the Player tag, the AI child and
                // the kill module. It is then switched to Timeline movement and paused.
                SnakeRefsCore refs = SnakeRig.BuildSnake(p, "TimelineSnake" + (i + 1), PlayerType.AI, TimelineSpawns[i].position, TimelineSpawns[i].yaw);
                refs.snakeController.movementType = SnakeController.MovementTypeEnum.Timeline;
                refs.snakeController.isPaused = true;
                SnakeTimelineModule module = AddTimelineModule(refs);
                // The snakes get aiOrder 0 and 1. The first wears truck and the second pink, and
                // both get trainGreen for the green ground.
                module.aiOrder = i;
                module.trailerSkin = i == 0 ? truck : pink;
                module.trailerSkinGreenGround = trainGreen;
            }
        }

        public static void Build(GameSceneParts p)
        {
            ManagersRefs r = p.refs;
            // Each Player-tagged snake found here gets a timeline module unless it already has
            // one. The two timeline snakes already do, so the null check keeps them at one. The
            // untagged menu snake is never found.
            foreach (GameObject snake in GameObject.FindGameObjectsWithTag(TagsSnakeIO.Player))
            {
                var refs = snake.GetComponent<SnakeRefsCore>();
                if (refs.timelineModule == null) AddTimelineModule(refs);
            }
            // The developer's dragon shop item, which the player's skin buttons select.
            p.assets.shopItems.shopItemsList.Add(new ShopSingleItem
            {
                displayName = "Dragon",
                uniqueSaveID = "Dragon_Snaky",
                shopIcon = Art.BlankSprite("IconDragon"),
                snakeIOSkinSO = dragon,
                price = 1000,
                startUnlocked = true,
                savedData = new ShopSingleItemSavedData(),
            });

            GameObject root = GameScene.Go("TrailerRefs", null);
            var trailerRefs = root.AddComponent<TrailerRefs>();
            GameScene.Go("EditorManager", root.transform).AddComponent<EditorManagerSnakeIO>().gameObject.tag = TagsSnakeIO.EditorManager_Editorrrrrrrrrrrr;
            GameScene.Go("Environment", root.transform).AddComponent<EnvironmentRefs>().waterGOs = new[] { p.water };

            // The trailer camera: its own follower, which doesn't take the singleton, off until toggled.
            GameObject cam = GameScene.Go("TrailerCamera", root.transform, p.camera.transform.position);
            cam.tag = TagsSnakeIO.MainCamera;
            cam.transform.rotation = p.camera.transform.rotation;
            cam.AddComponent<Camera>().enabled = false;
            var follow = cam.AddComponent<CameraFollowCyborg>();
            follow.isSimpleSingleton = false;
            follow.enabled = false;

            // The label starts as "60 FPS". The same canvas object becomes both r.fpsGUI and
            // trailer.fpsGUI.
            Canvas fps = Screens.NewCanvas("FPSCounter", root.transform);
            Screens.Label(fps.transform, "FPS", "60 FPS");
            Canvas dashboard = Screens.NewCanvas("VoodooCreativeDashboard", root.transform);
            trailerRefs.voodooCreativeDashboard = dashboard.gameObject.AddComponent<VoodooCreativeDashboard>();
            trailerRefs.voodooCreativeDashboard.srDebuggerButton = Screens.Img(dashboard.transform, "SRDebuggerButton", Color.white);
            trailerRefs.voodooCameraDashboard = GameScene.Add<VoodooCameraDashboard>(root.transform, "VoodooCameraDashboard");
            trailerRefs.movementProfiler_SnakerIO = GameScene.Add<MovementProfiler_SnakerIO>(root.transform, "MovementProfiler");
            trailerRefs.aBTest_SyncTransforms = r.abTest_SyncTransforms;
            // Replaces guiInGame with a new array of the progress bar, score board and off-screen
            // indicator objects.
            r.guiInGame = new[] { p.screens.progressBar.gameObject, p.screens.scoreBoard.gameObject, p.screens.offScreenIndicator.gameObject };
            r.fpsGUI = fps.gameObject;

            TrailerManager trailer = trailerRefs.trailerManager = GameScene.Add<TrailerManager>(root.transform, "Trailer");
            // SnakePrefab makes one more Player-tagged snake with its own timeline module. It is
            // built after the loop above, so that loop never sees it.
            trailer.snakePrefab = SnakePrefab(p);
            trailer.trailerCamera = follow;
            trailer.skinDragon = dragon;
            trailer.skinGreen = green;
            trailer.skinBlue = blue;
            trailer.skinTruck = truck;
            trailer.skinTrainGreen = trainGreen;
            trailer.skinTrainBlue = trainBlue;
            trailer.skinPink = pink;
            trailer.fpsGUI = fps.gameObject;

            trailerRefs.timelineManagerTrailerSnakeIO = GameScene.Add<TimelineManagerTrailerSnakeIO>(root.transform, "TimelineManager");
            TimelinePlayer player = trailerRefs.timelinePlayer = GameScene.Add<TimelinePlayer>(root.transform, "Timeline");
            player.trailerRefs = trailerRefs;
            // Three timelines of two steps each. Step takes position, yaw, skin, length and speed.
            // For example, the third timeline's Hunter is a dragon of length 30 and speed 12 that
            // starts at (0,0,-30) facing +z.
            player.t_1_firstTimeline = Timeline("FirstTimeline",
                Step("Truck enters", new Vector3(-6f, 0f, 20f), 0f, truck, 12, 8f),
                Step("Pink enters", new Vector3(6f, 0f, 20f), 180f, pink, 20, 14f));
            player.t_3_kill5SnakesTimeline = Timeline("Kill5SnakesTimeline3",
                Step("Hunter", new Vector3(0f, 0f, -30f), 0f, dragon, 30, 12f),
                Step("Prey", new Vector3(0f, 0f, -20f), 0f, blue, 8, 10f));
            player.t_5_kill5SnakesTimeline = Timeline("Kill5SnakesTimeline5",
                Step("Hunter", new Vector3(-30f, 0f, 0f), 90f, dragon, 40, 14f),
                Step("Prey", new Vector3(-20f, 0f, 0f), 90f, trainBlue, 10, 10f));
            // Only the first timeline is also given to the timeline manager. The other two are
            // held by the player alone.
            trailerRefs.timelineManagerTrailerSnakeIO.timeline = player.t_1_firstTimeline;
        }

        static SnakeTimelineModule AddTimelineModule(SnakeRefsCore refs)
        {
            // The point takes the head point's position and the look point's rotation, so the
            // animator starts from the snake's spawn pose.
            Transform point = GameScene.Go("TimelinePoint", refs.transform, refs.snakeModule.headPoint.position).transform;
            point.rotation = refs.snakeModule.pointToLookAtGradually.rotation;
            refs.timelinePoint = point;
            // Setting refs.timelineModule here is what Build's null check reads, so a snake never
            // gets a second module.
            refs.timelineModule = refs.gameObject.AddComponent<SnakeTimelineModule>();
            refs.timelineModule.snakeRefsCore = refs;
            // The Animator goes on the point, not on the snake's root.
            refs.timelineModule.animatorMine = point.gameObject.AddComponent<Animator>();
            return refs.timelineModule;
        }

        /// <summary>The snake that EnemyAdd1 copies: the player's rig, as the developer's snake prefab was.</summary>
        static GameObject SnakePrefab(GameSceneParts p)
        {
            // Built as LocalPlayer, so it carries joystick movement and the arrow, then gets a
            // timeline module before MarkAsPrefab.
            SnakeRefsCore refs = SnakeRig.BuildSnake(p, "SnakePrefab", PlayerType.LocalPlayer, Vector3.zero, 0f);
            AddTimelineModule(refs);
            return Engine.MarkAsPrefab(refs.gameObject);
        }

        /// <summary>
        /// For example, "Truck" yields the asset SkinTruck with the prefabs SkinHeadTruck and
        /// SnakeBodyTruck.
        /// </summary>
        static SnakeSkinSO Skin(string name, Color color, ColorsEnum group)
        {
            var skin = ScriptableObject.CreateInstance<SnakeSkinSO>();
            skin.name = "Skin" + name;
            skin.color = color;
            skin.colorToPreventGroundVisibility = group;
            skin.headPrefab = SnakeRig.SkinHeadPrefab("SkinHead" + name);
            skin.bodyPrefab = SnakeRig.BodyPrefab("SnakeBody" + name);
            return skin;
        }

        /// <summary>
        /// The steps are appended in argument order.
        /// </summary>
        static TimelineSO_SnakeIO Timeline(string name, params TimelineSnakeSO_SnakerIO[] snakes)
        {
            var timeline = ScriptableObject.CreateInstance<TimelineSO_SnakeIO>();
            timeline.name = name;
            timeline.list.AddRange(snakes);
            return timeline;
        }

        /// <summary>
        /// The note serves as both the asset name and testString. Yaw turns only around y, and
        /// length and speed are stored as given.
        /// </summary>
        static TimelineSnakeSO_SnakerIO Step(string note, Vector3 position, float yaw, SnakeSkinSO skin, int length, float speed)
        {
            var step = ScriptableObject.CreateInstance<TimelineSnakeSO_SnakerIO>();
            step.name = note;
            step.testString = note;
            step.position = position;
            step.eulerAngles = new Vector3(0f, yaw, 0f);
            step.trailerSkin = skin;
            step.snakeLength = length;
            step.snakeSpeed = speed;
            return step;
        }
    }
}
