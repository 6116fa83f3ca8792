/*
 * Covers the general helpers and several small scene-level components. The first test checks the
 * string and math formatters, the platform and clock helpers, then loads a registered scene twice.
 * Across those loads it confirms which objects survive, that kept singleton GUI objects are not
 * duplicated, and that TimeyTracker's interval-based timers measure time, save it and reload into
 * a new instance. The second test presses each toy component's public action, from material tint,
 * spawning and GUI toggles to AI speed settings, analytics logging and physics transform syncing.
 * It then checks the visible effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.com.DalteNo.snakeIO.fun;
using Assets.com.DalteNo.snakeIO.fun.energyTesting;
using Assets.com.DalteNo.snakeIO.fun.iphoneXTesting;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms;
using Assets.com.DalteNo.snakeIO.managers.controlCenter;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.testing;
using Assets.com.cyborg3dParty.safeAreaHelper;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.time;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.cyborgAssets.utils;
using Assets.com.cyborgAssets.utils.math;
using Assets.com.cyborgAssets.utils.strings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class UtilityTests
    {
        [Fact]
        public void HelpersAnswer_KeptObjectsOutliveASceneLoad_AReloadedBoardOrBarReplacesTheKeptOne_TimeyTrackerCountsOncePerIntervalAndSaves()
        {
            TestGame.Fresh();
            // Large values are abbreviated with one decimal at most; thousands keep a group
            // separator instead of a K suffix.
            Assert.Equal(new[] { "1,234", "2.5M", "3B", "4.2T" }, Array.ConvertAll(new[] { 1234d, 2500000d, 3e9, 4.2e12 }, StringFormatterCyborg.GetKMBTString));
            Assert.Equal("02:05", StringFormatterCyborg.Get_MM_SS_Time(125f));
            Assert.StartsWith("50", StringFormatterCyborg.GetPercentage_DD_FF(0.5f));
            // Unlike C#'s %, which gives −1 here, Mod returns a non-negative result: −1 mod 4 = 3.
            Assert.Equal(3, MathCyborg.Mod(-1, 4));
            var levels = new List<string> { "a", "b", "c" };
            // The list has three items, so the expected results show how the index and offset are
            // wrapped into that range.
            Assert.Equal("b", levels.GetItemWrapIndex(5, 1));
            Assert.Equal("a", levels.GetItemWrapIndex(0, 1));
            Assert.False(PlatformInfo.IsAndroid_OR_IOS());
            // UnifiedDateTime.Now must agree with the local clock to within one second.
            Assert.InRange((UnifiedDateTime.Now() - DateTime.Now).TotalSeconds, -1, 1);

            // Scene index 1 builds one scoreboard and one progress bar each time it loads.
            SceneRegistry.Register(1, "Level", () =>
            {
                new GameObject("LevelObject").AddComponent<OMGUI_SnakeIO_InGameScoreBoard>();
                new GameObject("LevelBar").AddComponent<OneMethodGUILevelProgressBar>();
            });
            GameObject keeper = null, plain = null;
            TimeyTracker tracker = null;
            Engine.BuildDeferred(() =>
            {
                // Setting the field before the object wakes makes Application.targetFrameRate read
                // 30 right after the build.
                Lib.Add<SetApplicationTargetFrameRate>("FrameRate").awakeTargetFrameRate = 30;
                keeper = Lib.Add<DontDestroyOnLoad>("Keeper").gameObject;
                plain = new GameObject("Plain");
                tracker = ScriptableObject.CreateInstance<TimeyTracker>();
                tracker.updateIntervalSeconds = 1f;
            });
            Assert.Equal(30, Application.targetFrameRate);
            // Creating a TimeyTracker instance makes it the static instance.
            Assert.Same(tracker, TimeyTracker.instance);

            SceneManager.LoadScene(1);
            Engine.Frame();
            Assert.True(keeper != null);
            // The plain object is destroyed by the scene load, while the keeper survives it.
            Assert.True(plain == null);
            // "daily" is backdated 20 s and "played" reset to 0, without saving, before the second
            // load of the same scene.
            tracker.SetStartTimeNoSave("daily", UnifiedDateTime.Now().AddSeconds(-20));
            tracker.SetAccumilatedTimeNoSave("played", 0f);
            SceneManager.LoadScene(1);
            Engine.RunSeconds(3.5f);
            // After loading the level twice there is still exactly one scoreboard and one bar: the
            // new copies replace the kept ones rather than adding to them.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<OMGUI_SnakeIO_InGameScoreBoard>());
            Assert.Single(UnityEngine.Object.FindObjectsOfType<OneMethodGUILevelProgressBar>());
            // About 23.5 s have passed since the backdated start, so the 10 s check passes and the
            // 30 s check fails.
            Assert.True(tracker.HasTimePassed("daily", 10f));
            Assert.False(tracker.HasTimePassed("daily", 30f));
            // Accumulated time grows in whole 1 s intervals: 3.5 s of running adds 3 s, which
            // passes 2.5 but not 3.5.
            Assert.True(tracker.HasAccumilatedTimePassed("played", 2.5f));
            Assert.False(tracker.HasAccumilatedTimePassed("played", 3.5f));

            tracker.SaveAllData();
            // A fresh instance loads what SaveAllData wrote: 3 accumulated seconds and the
            // backdated start.
            var next = ScriptableObject.CreateInstance<TimeyTracker>();
            Assert.Equal(3f, next.GetTrackedTimeObject("played").accumulatedTimeSeconds);
            Assert.True(next.HasTimePassed("daily", 10f));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheToyComponentsDoWhatTheirButtonsSay()
        {
            TestGame.Fresh();
            MaterialColor tint = null;
            FUN_EnergyTesting spawner = null;
            Fun_SolvingIphoneXBug guiToggle = null;
            SnakesDashboardSnakeIO dashboard = null;
            ABTest_SyncTransforms syncTest = null;
            TestPoint2 point = null;
            Engine.BuildDeferred(() =>
            {
                tint = Lib.Add<MaterialColor>("Tint");
                tint.material = new Material();
                tint.color = Color.red;
                spawner = Lib.Add<FUN_EnergyTesting>("Spawner");
                spawner.targetCount = 3;
                spawner.prefabToInstantiate = Engine.MarkAsPrefab(new GameObject("Energy"));
                spawner.parent = spawner.transform;
                guiToggle = Lib.Add<Fun_SolvingIphoneXBug>("IphoneX");
                // Both entries are ShowGUIFor wrappers, whose canvases the toggle hides and shows
                // together.
                guiToggle.list.Add(Lib.Gui(Lib.Add<Transform>("Menu")));
                guiToggle.list.Add(Lib.Gui(Lib.Add<Transform>("Hud")));
                guiToggle.listSafeAreaCyborg.Add(Lib.Add<SafeAreaCyborg>("SafeArea"));
                Lib.Add<TestPoint1>("Point1");
                point = Lib.Add<TestPoint2>("Point2");
                Lib.Add<TestPoint3>("Point3");

                var refs = Lib.Managers();
                for (int i = 0; i < 2; i++)
                {
                    var snake = Lib.Add<SnakeRefsCore>("Snake" + i);
                    snake.tag = "Player";
                    snake.playerType = PlayerType.AI;
                    (snake.snakeModule = snake.gameObject.AddComponent<Assets.DalteNo.snakeIO.snake.SnakeModule>()).enabled = false;
                }
                dashboard = Lib.Add<SnakesDashboardSnakeIO>("Dashboard");
                dashboard.managersRefs = refs;
                // The helper starts disabled; the manual-sync switch is what must enable it.
                syncTest = Lib.Add<ABTest_SyncTransforms>("SyncTest");
                (syncTest.syncTransformsHelper = syncTest.gameObject.AddComponent<SyncTransformsHelper>()).enabled = false;
            });
            Engine.Frame();
            // Each test point component sets its static instance on start-up, and the second one's
            // instance is the object built here.
            Assert.True(TestPoint1.instance != null && TestPoint2.instance == point && TestPoint3.instance != null);

            tint.SetMaterialColor();
            Assert.Equal(Color.red, tint.material.color);

            spawner.Instantiate();
            // Three copies are spawned along x with a spacing of 2.
            Assert.Equal(new[] { 0f, 2f, 4f }, spawner.list.Select(g => g.transform.position.x));
            var copies = spawner.list.ToArray();
            spawner.DestroyListItems();
            // Destruction takes effect at the next frame, after which every stored copy compares
            // equal to null.
            spawner.UnloadUnusedResources();
            Engine.Frame();
            Assert.All(copies, g => Assert.True(g == null));

            guiToggle.ToggleHiddenGUI();
            Assert.All(guiToggle.list, g => Assert.False(g.canvas.gameObject.activeSelf));
            guiToggle.ToggleHiddenGUI();
            Assert.All(guiToggle.list, g => Assert.True(g.canvas.gameObject.activeSelf));
            var safeArea = (RectTransform)guiToggle.listSafeAreaCyborg[0].transform;
            // Zeroing anchorMax lets the refresh be seen: it restores the full-area value of one.
            safeArea.anchorMax = Vector2.zero;
            guiToggle.RefreshAll();
            Assert.Equal(Vector2.one, safeArea.anchorMax);

            Assert.Equal(2, ManagersRefs.instance.snakesList.Count);
            // Each setter writes its value into every AI snake's module.
            dashboard.SetAIMaxSpeed(20f);
            dashboard.SetAIDefaultTurnSpeed(350f);
            dashboard.SetAIEscapeTurnSpeed(250f);
            Assert.All(dashboard.managersRefs.snakesList, s => Assert.Equal((20f, 350f, 250f), (s.snakeModule.AIMaximumSpeed, s.snakeModule.AI_DEFAULT_TOUCH_ROTATION_SPEED, s.snakeModule.AI_ESCAPE_ROTATION_SPEED)));

            AnalyticsManagerSnakeIO.LogGameEndOurs(47.9f);
            AnalyticsManagerSnakeIO.LogGameEndOurs(45f);
            // Of the two logged game ends, only one is expected to produce a line with this level
            // marker.
            Assert.Single(Engine.LogLines, l => l.Contains("GA_LEVEL_9"));

            syncTest.EnableManualSyncTransforms();
            Engine.Frame();
            Assert.True(syncTest.syncTransformsHelper.isActiveAndEnabled);
            // Manual sync enables the helper and turns Physics.autoSyncTransforms off; disabling
            // it reverses both.
            Assert.False(Physics.autoSyncTransforms);
            syncTest.DisableManualSync();
            Assert.False(syncTest.syncTransformsHelper.enabled);
            Assert.True(Physics.autoSyncTransforms);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
