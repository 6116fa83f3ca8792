/*
 * Boots the whole game and checks the main menu, the start of a run, steering and the playfield
 * walls by reading scene objects, canvases and Engine.LogLines. Input comes through
 * GameStart.RunStep commands and time through Engine.RunSeconds. Shown looks up a screen's canvas
 * child by name, and every fact ends by requiring that no exception was recorded.
 */
using System.Linq;
using Assets.com.cyborgAssets.camera;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.DalteNo.snakeIO.managers;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class GameSceneTests
    {
        /// <summary>
        /// Transform.Find returns null when no child has that name, so a misnamed canvas ends in a
        /// NullReferenceException, not in a false result.
        /// </summary>
        static bool Shown(MonoBehaviour screen, string canvas) { return screen.transform.Find(canvas).gameObject.activeInHierarchy; }

        [Fact]
        public void TheGameStartsIntoTheMainMenu()
        {
            GameStart.Boot(TestGame.Options());

            OMGuiSnakeIOMainMenu menu = OMGuiSnakeIOMainMenu.instance;
            Assert.True(Shown(menu, "MainMenu"));
            // With nothing saved, the best progress reads "0.00 %" once non-breaking spaces are
            // made plain.
            Assert.Equal("0.00 %", menu.bestProgressValueLabel.text.Replace('\u00a0', ' '));
            Assert.Equal(ManagersRefs.instance.localPlayer.ioPlayerData.playerName, menu.playerNameInputField.text);
            Assert.NotEqual("", menu.tipsLabel.text);
            Assert.True(menu.playButton.gameObject.activeInHierarchy);
            var menuSnake = ManagersRefs.instance.menuSnakeManager.menuSnakeAnimator.bodyPartsParents;
            // Neighbouring parts of the menu's decorative snake stay less than 2 units apart.
            for (int i = 1; i < menuSnake.Count; i++) Assert.True(Vector3.Distance(menuSnake[i].position, menuSnake[i - 1].position) < 2f);
            Assert.Contains(Engine.LogLines, l => l.StartsWith("Used to: first run, player turn speed"));
            // Each of these startup lines has to appear at the start of some log line.
            foreach (string cohortLine in new[] { "will use default new gui", "will NOT modify difficulty", "won't change snake movement", "ai skins intacted", "won't change turn speed" })
                Assert.Contains(Engine.LogLines, l => l.StartsWith(cohortLine));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PlayStartsTheRun()
        {
            GameStart.Boot(TestGame.Options());
            Transform head = ManagersRefs.instance.localPlayer.snakeModule.GetHead();
            // Five seconds on the menu leave the player's head at the origin, so nothing moves
            // before Play.
            Engine.RunSeconds(5f);
            Assert.Equal(Vector3.zero, head.position);
            float zBefore = head.position.z;

            GameStart.RunStep(new[] { "click", "Play" });

            Assert.False(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.True(Shown(OMGUI_SnakeIO_Countdown.instance, "CountdownScreen"));
            Assert.Equal("Ready?", OMGUI_SnakeIO_Countdown.instance.titleLabel.text);
            Assert.True(Shown(OneMethodGUILevelProgressBar.instance, "ProgressBar"));
            Assert.True(Shown(OMGUI_SnakeIO_InGameScoreBoard.instance, "ScoreBoard"));

            Engine.RunSeconds(2f);
            // Over 2 seconds the head covers more than 10 units along +z, so the run moves at more
            // than 5 units a second.
            Assert.True(head.position.z > zBefore + 10f);
            Assert.Same(CameraFollowCyborg.instance.cameraMine, Camera.main);
            // Equality is exact: the camera sits at the head's position plus the follow offset on
            // the same frame.
            Assert.Equal(head.position + CameraFollowCyborg.instance.offset, Camera.main.transform.position);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SteeringRightTurnsTheHeadAndTheBodyFollows()
        {
            GameStart.Boot(TestGame.Options());
            GameStart.RunStep(new[] { "click", "Play" });
            var parts = ManagersRefs.instance.localPlayer.snakeModule.bodyParts;
            Transform head = parts[0];
            float xBefore = head.position.x;

            // Steer (1, 0) points along +x; after 2 seconds the head faces +x and has moved more
            // than 10 units that way.
            GameStart.RunStep(new[] { "steer", "1", "0" });
            Engine.RunSeconds(2f);

            Assert.True(head.forward.x > 0.99f);
            Assert.True(head.position.x > xBefore + 10f);
            for (int i = 1; i < parts.Count; i++)
            {
                // Each part stays behind the one ahead of it in x and within 1.5 units of it.
                Assert.True(parts[i].position.x < parts[i - 1].position.x);
                Assert.True(Vector3.Distance(parts[i].position, parts[i - 1].position) < 1.5f);
            }

            // A zero steer keeps the last heading instead of turning back.
            GameStart.RunStep(new[] { "steer", "0", "0" });
            Engine.RunSeconds(1f);
            Assert.True(head.forward.x > 0.99f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheWallsStopTheSnake()
        {
            // Seed 2 starts the head at x = 0, which the x check below relies on.
            GameStart.Boot(TestGame.Options("--seed", "2"));
            GameStart.RunStep(new[] { "click", "Play" });
            Transform head = ManagersRefs.instance.localPlayer.snakeModule.GetHead();

            GameStart.RunStep(new[] { "steer", "0", "1" });
            Engine.RunSeconds(10f);

            // Steering along +z for 10 seconds leaves the head held 0.5 to 0.6 units short of the
            // playfield's far edge.
            Assert.InRange(head.position.z, GameScene.PlayfieldMax.z - 0.6f, GameScene.PlayfieldMax.z - 0.5f);
            Assert.InRange(head.position.x, -0.01f, 0.01f);
            Assert.Contains("head at (0, 49.5)", ScreenPrint.Describe());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
