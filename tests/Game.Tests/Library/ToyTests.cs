using System.Linq;
using Assets.com.cyborg3dParty.safeAreaHelper;
using Assets.com.DalteNo.snakeIO.fun;
using Assets.com.DalteNo.snakeIO.fun.energyTesting;
using Assets.com.DalteNo.snakeIO.fun.iphoneXTesting;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms;
using Assets.com.DalteNo.snakeIO.managers.controlCenter;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.testing;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class ToyTests
    {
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
                    snake.snakeModule = snake.gameObject.AddComponent<Assets.DalteNo.snakeIO.snake.SnakeModule>();
                    snake.snakeModule.enabled = false;
                }
                dashboard = Lib.Add<SnakesDashboardSnakeIO>("Dashboard");
                dashboard.managersRefs = refs;
                syncTest = Lib.Add<ABTest_SyncTransforms>("SyncTest");
                syncTest.syncTransformsHelper = syncTest.gameObject.AddComponent<SyncTransformsHelper>();
                syncTest.syncTransformsHelper.enabled = false;
            });
            Engine.Frame();
            Assert.Same(point, TestPoint2.instance);
            Assert.True(TestPoint1.instance != null && TestPoint3.instance != null);

            tint.SetMaterialColor();
            Assert.Equal(Color.red, tint.material.color);

            spawner.Instantiate();
            Assert.Equal(new[] { 0f, 2f, 4f }, spawner.list.Select(g => g.transform.position.x));
            Assert.All(spawner.list, g => Assert.Same(spawner.transform, g.transform.parent));
            var copies = spawner.list.ToArray();
            spawner.DestroyListItems();
            spawner.UnloadUnusedResources();
            Engine.Frame();
            Assert.Empty(spawner.list);
            Assert.All(copies, g => Assert.True(g == null));

            guiToggle.ToggleHiddenGUI();
            Assert.All(guiToggle.list, g => Assert.False(g.canvas.gameObject.activeSelf));
            guiToggle.ToggleHiddenGUI();
            Assert.All(guiToggle.list, g => Assert.True(g.canvas.gameObject.activeSelf));
            var safeArea = (RectTransform)guiToggle.listSafeAreaCyborg[0].transform;
            safeArea.anchorMax = Vector2.zero;
            guiToggle.RefreshAll();
            Assert.Equal(Vector2.one, safeArea.anchorMax);

            Assert.Equal(2, ManagersRefs.instance.snakesList.Count);
            dashboard.SetAIMaxSpeed(20f);
            dashboard.SetAIDefaultTurnSpeed(350f);
            dashboard.SetAIEscapeTurnSpeed(250f);
            Assert.All(dashboard.managersRefs.snakesList, s => Assert.Equal((20f, 350f, 250f), (s.snakeModule.AIMaximumSpeed, s.snakeModule.AI_DEFAULT_TOUCH_ROTATION_SPEED, s.snakeModule.AI_ESCAPE_ROTATION_SPEED)));

            AnalyticsManagerSnakeIO.LogGameStartVoodoo();
            AnalyticsManagerSnakeIO.LogGameEndVoodoo(40);
            AnalyticsManagerSnakeIO.LogGameEndOurs(47.9f);
            AnalyticsManagerSnakeIO.LogGameEndOurs(45f);
            Assert.Single(Engine.LogLines, l => l.Contains("GA_LEVEL_9"));

            syncTest.EnableManualSyncTransforms();
            Engine.Frame();
            Assert.True(syncTest.syncTransformsHelper.isActiveAndEnabled);
            Assert.False(Physics.autoSyncTransforms);
            syncTest.DisableManualSync();
            Assert.False(syncTest.syncTransformsHelper.enabled);
            Assert.True(Physics.autoSyncTransforms);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
