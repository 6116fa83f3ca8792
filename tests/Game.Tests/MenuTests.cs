/*
 * Plays the full game through GameStart with scripted input steps and checks what the main menu
 * and its screens show. A boot with TestGame.Again(first) is relied on to see the data saved by
 * the earlier boot, which is how tips, the typed name, best progress, shop achievements and the
 * start-longer timer are shown to persist. Steps name actions such as "click" with a button name,
 * "tap", "steer" with x and y, "type", and "pause". Most runs end through EndTheRun, which brings
 * the game back to the main menu. Each test ends by requiring that no exception was logged.
 */
using System.Linq;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// A screen's canvas is found as a named child and counts as shown only if it is active in
        /// the hierarchy, so an inactive parent also hides it.
        /// </summary>
        static bool Shown(MonoBehaviour screen, string canvas) { return screen.transform.Find(canvas).gameObject.activeInHierarchy; }
        static string Tip() { return OMGuiSnakeIOMainMenu.instance.tipsLabel.text; }
        static void Step(params string[] step) { GameStart.RunStep(step); }
        static SnakeRefsCore Player { get { return ManagersRefs.instance.localPlayer; } }
        /// <summary>
        /// The start-longer button lives under the main menu's "MainMenu" child of the current menu
        /// instance.
        /// </summary>
        static bool StartLongerShown() { return OMGuiSnakeIOMainMenu.instance.transform.Find("MainMenu/StartLonger").gameObject.activeInHierarchy; }

        /// <summary>Ends the run as the game does: an AI snake grows long, and the player's head lands on its tail and dies;
        /// the player skips the second chance and taps the loss screen, back to the main menu.</summary>
        static void EndTheRun()
        {
            // The first AI snake not yet destroyed is picked; it gets 2000 points and two seconds
            // to grow a body long enough to land on.
            SnakeRefsCore ai = ManagersRefs.instance.snakesList.First(s => s.IsAI() && !s.SnakeDestroyerModule.isDestroyed);
            ai.ioPlayerData.AddPoints(2000);
            Engine.RunSeconds(2f);
            // Pausing the AI keeps its tail still while the player's head is moved onto the last
            // body part, so the next frame registers the collision.
            ai.snakeController.PauseSnake();
            Player.snakeModule.MoveSnakeToImmediate(ai.snakeModule.bodyParts.Last().position);
            Engine.Frame();
            Assert.True(Player.SnakeDestroyerModule.isDestroyed);
            // Skipping the second chance leads to the loss screen, and tapping it plus one second
            // returns to the main menu.
            Step("click", "Skip");
            Step("click", "TapToRestart");
            Engine.RunSeconds(1f);
        }

        [Fact]
        public void EachMenuOpeningShowsTheNextTipAndTheNextStartGoesOn()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Assert.Equal("Make other snakes crash into your body.", Tip());
            Step("click", "Play");
            EndTheRun();
            // Each opening of the main menu advances the tip by one; the returning menu shows the
            // second tip and the next boot the third.
            Assert.Equal("Keep your head away from the other snakes' bodies.", Tip());

            GameStart.Boot(TestGame.Again(first));
            Assert.Equal("Circle a smaller snake to trap it.", Tip());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void OnlyTheFirstPlayCountsDownAndTheTutorialHidesAtTheThirdTap()
        {
            GameStart.Boot(TestGame.Options());
            GameObject tutorial = ManagersRefs.instance.tutorialCanvas;

            Step("click", "Play");
            // The first Play shows the countdown and the tutorial; the tutorial survives two taps
            // and hides at the third.
            Assert.True(Shown(OMGUI_SnakeIO_Countdown.instance, "CountdownScreen"));
            Assert.Equal("Ready?", OMGUI_SnakeIO_Countdown.instance.titleLabel.text);
            Assert.True(tutorial.activeSelf);
            Step("tap");
            Step("tap");
            Assert.True(tutorial.activeSelf);
            Step("tap");
            Assert.False(tutorial.activeSelf);

            EndTheRun();
            Step("click", "Play");
            // A second Play in the same session skips the countdown and starts the player
            // unpaused, with the tutorial shown again.
            Assert.False(Shown(OMGUI_SnakeIO_Countdown.instance, "CountdownScreen"));
            Assert.True(tutorial.activeSelf);
            Assert.False(Player.snakeController.isPaused);
            // These five steer steps leave the tutorial up; the sixth, steering right again, hides
            // it.
            foreach (string[] finger in new[] { new[] { "steer", "1", "0" }, new[] { "steer", "0", "1" }, new[] { "steer", "0", "0" }, new[] { "steer", "-1", "0" }, new[] { "steer", "0", "0" } })
                Step(finger);
            Assert.True(tutorial.activeSelf);
            Step("steer", "1", "0");
            Assert.False(tutorial.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheTypedNameIsSavedAtTheRunsEndAndShownAtTheNextStart()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Step("type", "NameField", "Ann");
            // Typing into the name field updates the local player's name at once.
            Assert.Equal("Ann", Player.ioPlayerData.playerName);
            Step("click", "Play");
            EndTheRun();

            GameStart.Boot(TestGame.Again(first));
            Assert.Equal("Ann", OMGuiSnakeIOMainMenu.instance.playerNameInputField.text);
            Assert.Equal("Ann", Player.ioPlayerData.playerName);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheBestProgressShowsAfterTheRunAndAtTheNextStart()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Step("click", "Play");
            Player.ioPlayerData.AddPoints(3000);
            EndTheRun();
            OMGuiSnakeIOMainMenu menu = OMGuiSnakeIOMainMenu.instance;
            // Non-breaking spaces in the label are turned into plain spaces so the text can be
            // compared across boots.
            string best = menu.bestProgressValueLabel.text.Replace('\u00a0', ' ');
            float slider = menu.progressSlider.value;
            // The run after 3000 added points reaches about 15 % of the goal, shown both in the
            // label and on the slider.
            Assert.StartsWith("15.", best);
            Assert.InRange(slider, 0.15f, 0.16f);

            GameStart.Boot(TestGame.Again(first));
            Assert.Equal(best, OMGuiSnakeIOMainMenu.instance.bestProgressValueLabel.text.Replace('\u00a0', ' '));
            Assert.Equal(slider, OMGuiSnakeIOMainMenu.instance.progressSlider.value);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Sets the clock time at which the menu first opened back by the given seconds, as if they had passed.</summary>
        static void MenuFirstOpenedAgo(float seconds)
        {
            // The backdated start is saved at once, so the next boot reads it.
            TimeyTracker.instance.SetStartTimeNoSave("StartLonger_PreTime", System.DateTime.Now.AddSeconds(-seconds));
            TimeyTracker.instance.SaveAllData();
        }

        [Fact]
        public void TheLongerStartShowsTwoMinutesAfterTheFirstStartAndStartsATenthOfTheWayIn()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            Assert.False(StartLongerShown());
            // 110 s after the first opening the button is still hidden; at 121 s it shows, placing
            // the threshold between them.
            MenuFirstOpenedAgo(110f);
            GameStart.Boot(TestGame.Again(first));
            Assert.False(StartLongerShown());

            MenuFirstOpenedAgo(121f);
            GameStart.Boot(TestGame.Again(first));
            Assert.True(StartLongerShown());
            Step("click", "StartLonger");
            Engine.RunSeconds(1f);
            Assert.Equal("Extra 10% Start ! ", OneMethodGUITopNotification.instance.label.text);
            // The boosted start gives a notification, brief invincibility that ends within the
            // next 2.1 s, and at least 2000 points.
            Assert.True(Player.SnakeDestroyerModule.isInvincible);
            Engine.RunSeconds(2.1f);
            Assert.False(Player.SnakeDestroyerModule.isInvincible);
            Assert.True(Player.ioPlayerData.GetPoints() >= 2000);

            // With a skipped ad the boost is refused: a cancel notice, no invincibility and under
            // 200 points.
            GameStart.Boot(TestGame.Again(first, "--ad", "skipped"));
            Step("click", "StartLonger");
            Engine.RunSeconds(1f);
            Assert.Equal("Ad was cancelled ", OneMethodGUITopNotification.instance.label.text);
            Assert.False(Player.SnakeDestroyerModule.isInvincible);
            Assert.True(Player.ioPlayerData.GetPoints() < 200);

            GameStart.Boot(TestGame.Again(first, "--ad", "none"));
            // With no ad available the button is not shown at all.
            Assert.False(StartLongerShown());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>The cohort tests show another menu: its own controller fills it, and its start-longer button and the
        /// arrow shop's achievement events reach it.</summary>
        [Fact]
        public void UnderTheMenuCohortsTheShownMenuIsTheOneItsButtonsReach()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            MenuFirstOpenedAgo(121f);
            foreach (string cohort in new[] { "OldGUI", "V3ArrowsGUI" })
            {
                GameStart.Boot(TestGame.Again(first, "--cohort", cohort));
                OMGuiSnakeIOMainMenu shown = OMGuiSnakeIOMainMenu.instance;
                // Each cohort uses its own menu object, and only that one has its MainMenu canvas
                // shown.
                Assert.Equal(cohort == "OldGUI" ? "MainMenuOld" : "MainMenuV3", shown.name);
                Assert.Single(Object.FindObjectsOfType<OMGuiSnakeIOMainMenu>(), m => Shown(m, "MainMenu"));
                Assert.True(Shown(shown, "MainMenu"));
                Assert.Equal(Player.ioPlayerData.playerName, shown.playerNameInputField.text);
                Assert.Equal("0.00 %", shown.bestProgressValueLabel.text.Replace('\u00a0', ' '));
                if (cohort == "V3ArrowsGUI")
                {
                    // In the arrows layout, two right-arrow clicks are expected to hide the tips
                    // label.
                    Step("click", "RightArrow");
                    Step("click", "RightArrow");
                    Assert.False(shown.tipsLabel.gameObject.activeSelf);
                }
                Assert.True(StartLongerShown());
                Step("click", "StartLonger");
                // Starting longer hides the main menu at once; the boost notice appears a second
                // later.
                Assert.False(Shown(shown, "MainMenu"));
                Engine.RunSeconds(1f);
                Assert.Equal("Extra 10% Start ! ", OneMethodGUITopNotification.instance.label.text);
            }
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
            // Pausing mid-run logs the shop save.
            Assert.Contains("Saving shop on pause", Engine.LogLines);

            GameStart.Boot(TestGame.Again(first));
            AchievementType points = ManagersRefs.instance.shopItems.GetAchievementTypeByID("Points_Achievement");
            // The next boot reads the achievement highscore saved on pause.
            Assert.Equal(5, points.savedData.achievementHighscore);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TipsWrapPastTheLastAndASavedIndexPastTheEndStartsOver()
        {
            Options first = TestGame.Options();
            GameStart.Boot(first);
            TipsManagerSnakeIO tips = ManagersRefs.instance.tipsManagerSnakeIO;
            // Advancing one less than the list's length from the first tip lands on the last tip.
            for (int i = 0; i < tips.savedListString.list.Count - 1; i++) tips.ShowNextLabel();
            Assert.Equal("Eat the glowing energy to grow longer.", Tip());

            // An index saved past the end of the list makes the next boot start over at the first
            // tip.
            BayatGames.SaveGameFree.SaveGame.Save("TipsSavedListString", 9);
            GameStart.Boot(TestGame.Again(first));
            Assert.Equal("Make other snakes crash into your body.", Tip());
            Assert.Empty(Engine.Exceptions);
        }
    }
}

