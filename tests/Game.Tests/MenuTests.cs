using System.Linq;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.DalteNo.snakeIO.managers;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        static bool Shown(MonoBehaviour screen, string canvas) { return screen.transform.Find(canvas).gameObject.activeInHierarchy; }
        static string Tip() { return OMGuiSnakeIOMainMenu.instance.tipsLabel.text; }
        static void Step(params string[] step) { GameStart.RunStep(step); }

        [Fact]
        public void TheTipsGoOnFromStartToStart()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Assert.Equal("Make other snakes crash into your body.", Tip());

            GameStart.Boot(TestGame.Again(first));
            Assert.Equal("Keep your head away from the other snakes' bodies.", Tip());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheFirstPlayCountsDownAndTheTutorialHidesAtTheThirdTap()
        {
            GameStart.Boot(TestGame.Options());
            GameObject tutorial = ManagersRefs.instance.tutorialCanvas;

            Step("click", "Play");
            Assert.True(Shown(OMGUI_SnakeIO_Countdown.instance, "CountdownScreen"));
            Assert.Equal("Ready?", OMGUI_SnakeIO_Countdown.instance.titleLabel.text);
            Assert.True(tutorial.activeSelf);
            Step("tap");
            Step("tap");
            Assert.True(tutorial.activeSelf);
            Step("tap");
            Assert.False(tutorial.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void CreditsAndSettingsOpenAndClose()
        {
            GameStart.Boot(TestGame.Options());

            Step("click", "CreditsButton");
            Assert.True(Shown(OMGuiCredits.instance, "CreditsScreen"));
            Step("click", "CloseCredits");
            Assert.False(Shown(OMGuiCredits.instance, "CreditsScreen"));
            Step("click", "SettingsButton");
            Assert.True(Shown(OMGUI_SnakeIO_VoodooSettingsPanel.instance, "SettingsScreen"));
            Step("click", "CloseSettings");
            Assert.False(Shown(OMGUI_SnakeIO_VoodooSettingsPanel.instance, "SettingsScreen"));
            Assert.True(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PauseSavesTheShopsDataForTheNextStart()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Step("click", "Play");
            ManagersRefs.instance.localPlayer.ioPlayerData.AddPoints(1000);
            Step("pause");
            Assert.Contains("Saving shop on pause", Engine.LogLines);

            GameStart.Boot(TestGame.Again(first));
            AchievementType points = ManagersRefs.instance.shopItems.GetAchievementTypeByID("Points_Achievement");
            Assert.Equal(5, points.savedData.achievementHighscore);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheTrackerCountsPlayTimeInStepsAndItsGateIsStrict()
        {
            GameStart.Boot(TestGame.Options());
            TimeyTracker tracker = TimeyTracker.instance;
            const string id = "StartLonger_PreTime";
            Assert.Equal(0f, tracker.GetTrackedTimeObject(id).accumulatedTimeSeconds);

            Engine.RunSeconds(9.5f);
            Assert.Equal(10f, tracker.GetTrackedTimeObject(id).accumulatedTimeSeconds);
            Assert.False(tracker.HasAccumilatedTimePassed(id, 10f));
            Engine.RunSeconds(10f);
            Assert.True(tracker.HasAccumilatedTimePassed(id, 10f));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TipsWrapPastTheLastAndASavedIndexPastTheEndStartsOver()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            TipsManagerSnakeIO tips = ManagersRefs.instance.tipsManagerSnakeIO;
            for (int i = 0; i < tips.savedListString.list.Count - 1; i++) tips.ShowNextLabel();
            Assert.Equal("Eat the glowing energy to grow longer.", Tip());

            BayatGames.SaveGameFree.SaveGame.Save("TipsSavedListString", 9);
            GameStart.Boot(TestGame.Again(first));
            Assert.Equal("Make other snakes crash into your body.", Tip());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
