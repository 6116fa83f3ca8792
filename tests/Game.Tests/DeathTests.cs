/*
 * Plays whole runs through GameStart and Engine and checks how snakes die, score, respawn and get
 * ranked. Each test boots afresh through Play or GameStart.Boot. It then drives the game with
 * GameStart.RunStep commands (click, steer), or by moving snakes directly and stepping Engine
 * frames, and ends by asserting that no exception was recorded. AIRunsIntoPlayersTail and
 * SteerIntoAI set up the two kinds of death: an AI killed on the player's body, and the player
 * killed on an AI's. killFrameLog carries the log position from the first into the test's later
 * asserts.
 */
using System.Globalization;
using System.Linq;
using Assets.com.cyborg3dParty.offscreenIndicator;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.ioGames.crown;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class DeathTests
    {
        static SnakeRefsCore Player { get { return ManagersRefs.instance.localPlayer; } }
        /// <summary>
        /// Recomputed from snakesList on every access, and UpdateScores sorts that list by points,
        /// so AIs[i] may name another snake after frames run; keep a snake in a local rather than
        /// indexing AIs again later.
        /// </summary>
        static SnakeRefsCore[] AIs { get { return ManagersRefs.instance.snakesList.Where(s => s.IsAI()).ToArray(); } }
        static Vector3 Head(SnakeRefsCore s) { return s.snakeModule.GetHead().position; }
        /// <summary>
        /// Find takes the child by name under the screen, so a missing canvas throws here;
        /// activeInHierarchy is false if that child or any parent is inactive.
        /// </summary>
        static bool Shown(MonoBehaviour screen, string canvas) { return screen.transform.Find(canvas).gameObject.activeInHierarchy; }
        /// <summary>
        /// Labels may hold a no-break space (U+00A0); mapping it to a plain space lets asserts
        /// compare ordinary strings such as "12.34 %".
        /// </summary>
        static string Text(UnityEngine.UI.Text t) { return t.text.Replace('\u00a0', ' '); }

        /// <summary>
        /// Extra options are appended to the test ones; the one second after Play puts the run
        /// under way before a test acts.
        /// </summary>
        static void Play(params string[] options)
        {
            GameStart.Boot(TestGame.Options(options));
            GameStart.RunStep(new[] { "click", "Play" });
            Engine.RunSeconds(1f);
        }

        /// <summary>How many log lines there were before the frame of AIRunsIntoPlayersTail's kill.</summary>
        static int killFrameLog;

        /// <summary>The player, grown long, runs on; the AI snake farthest from its head is put on its tail and dies there.</summary>
        static SnakeRefsCore AIRunsIntoPlayersTail()
        {
            Player.ioPlayerData.AddPoints(2000);
            Engine.RunSeconds(2f);
            // Squared distance gives the same order as distance without a square root; First of
            // the descending order is the farthest AI.
            SnakeRefsCore ai = AIs.OrderByDescending(s => (Head(s) - Head(Player)).sqrMagnitude).First();
            // The AI is moved onto the position of the player's last body part, the tail end.
            ai.snakeModule.MoveSnakeToImmediate(Player.snakeModule.bodyParts.Last().position);
            // Taken before the frame, so Skip(killFrameLog) sees only lines logged from the kill
            // frame on, not earlier ones.
            killFrameLog = Engine.LogLines.Count;
            // A single frame must be enough for the collision to kill the AI, since callers assert
            // isDestroyed right after.
            Engine.Frame();
            return ai;
        }

        /// <summary>Holds the joystick toward the middle of the nearest live AI snake's body (that snake paused) for at
        /// most the given frames, until the player dies; returns how near the head came to that body.</summary>
        static float SteerIntoAI(int frames = 600)
        {
            // Only live AIs qualify; pausing the target keeps its body still, so the part aimed at
            // stays put.
            SnakeRefsCore ai = AIs.Where(s => !s.SnakeDestroyerModule.isDestroyed).OrderBy(s => (Head(s) - Head(Player)).sqrMagnitude).First();
            ai.snakeController.PauseSnake();
            float nearest = float.MaxValue;
            // Stops as soon as the player is destroyed; with frames of 0 or an already dead player
            // the result stays float.MaxValue.
            for (int f = 0; f < frames && !Player.SnakeDestroyerModule.isDestroyed; f++)
            {
                // The middle part is re-read each frame, e.g. index 10 of a 21-part body (21 / 2 =
                // 10).
                Vector3 target = ai.snakeModule.bodyParts[ai.snakeModule.bodyParts.Count / 2].position;
                // Skip(1) leaves out the first body part; the distance is measured before each
                // step, so the position after the killing step is not included.
                nearest = Mathf.Min(nearest, ai.snakeModule.bodyParts.Skip(1).Min(p => Vector3.Distance(p.position, Head(Player))));
                Vector3 d = target - Head(Player);
                // Only x and z go to the steer command, the plane the playfield bounds are checked
                // in; invariant culture keeps a dot as the decimal mark, e.g. 1.5 rather than 1,5
                // under a comma locale.
                GameStart.RunStep(new[] { "steer", d.x.ToString(CultureInfo.InvariantCulture), d.z.ToString(CultureInfo.InvariantCulture) });
            }
            return nearest;
        }

        [Fact]
        public void AISnakesPlay()
        {
            GameStart.Boot(TestGame.Options());
            // Start positions are taken after Boot and before Play is clicked; keying by snake
            // keeps them right whatever order snakesList takes later.
            var starts = AIs.ToDictionary(s => s, Head);
            GameStart.RunStep(new[] { "click", "Play" });
            Engine.RunSeconds(10f);

            Assert.Equal(4, AIs.Length);
            Assert.Equal(4, AIs.Select(s => s.ioPlayerData.playerName).Distinct().Count());
            foreach (SnakeRefsCore ai in AIs)
            {
                Assert.Contains(ai.ioPlayerData.playerName, ManagersRefs.instance.nameFromListGeneratorCyborg.names);
                Assert.NotEqual(Player.snakeSkinModule.selectedSkin.color, ai.snakeSkinModule.selectedSkin.color);
                Assert.True((Head(ai) - starts[ai]).magnitude > 5f);
                Assert.True(ai.ioPlayerData.GetPoints() > 0);
                Assert.InRange(Head(ai).x, GameScene.PlayfieldMin.x, GameScene.PlayfieldMax.x);
                Assert.InRange(Head(ai).z, GameScene.PlayfieldMin.z, GameScene.PlayfieldMax.z);
            }
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AHeadOnAnotherSnakesBodyDiesAndTheKillerScores()
        {
            Play();
            SnakeRefsCore ai = AIRunsIntoPlayersTail();
            // The dead AI's head marks where its energy should drop; energyBefore counts what
            // already lies within 2.5 units, so only new drops are judged.
            Vector3 lay = Head(ai);
            int energyBefore = Object.FindObjectsOfType<EnergyModule>().Count(e => (e.transform.position - lay).magnitude < 2.5f);

            Assert.True(ai.SnakeDestroyerModule.isDestroyed);
            Assert.False(Player.SnakeDestroyerModule.isDestroyed);
            Assert.Equal(1, Player.ioPlayerData.KillCount);
            Assert.Equal("x1", OneMethodGUILevelProgressBar.instance.killCountLabel.text);
            Assert.Contains(ManagersRefs.instance.killScoreUpGUI.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "Kill +1");
            // Only lines from the kill frame on are searched, so a vibration logged earlier would
            // not satisfy this check.
            Assert.Contains("Handheld.Vibrate", Engine.LogLines.Skip(killFrameLog));
            // Half a second passes before the recount, which must find at least 10 new energy
            // pieces near the death spot.
            Engine.RunSeconds(0.5f);
            Assert.True(Object.FindObjectsOfType<EnergyModule>().Count(e => (e.transform.position - lay).magnitude < 2.5f) >= energyBefore + 10);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void OfTwoAISnakesMeetingHeadOnOneDiesOnceAndComesBackElsewhere()
        {
            Play();
            SnakeRefsCore a = AIs[0], b = AIs[1];
            Vector3 meeting = Head(a);
            // b's head is put on a's head, so the heads touch in the next frame; exactly one kill
            // and one death must follow, whichever snake wins.
            b.snakeModule.MoveSnakeToImmediate(meeting);
            Engine.Frame();
            Assert.Equal(1, a.ioPlayerData.KillCount + b.ioPlayerData.KillCount);
            SnakeRefsCore dead = a.SnakeDestroyerModule.isDestroyed ? a : b;
            Assert.NotEqual(a.SnakeDestroyerModule.isDestroyed, b.SnakeDestroyerModule.isDestroyed);

            // The loser is back one frame later, more than 2 units from the meeting point, and the
            // kill total still reads 1, so the return counts no kill.
            Engine.Frame();
            Assert.False(dead.SnakeDestroyerModule.isDestroyed);
            Assert.True((Head(dead) - meeting).magnitude > 2f);
            Assert.Equal(1, a.ioPlayerData.KillCount + b.ioPlayerData.KillCount);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AKilledAISnakeComesBackAfterItsRespawnTime()
        {
            Play();
            AIs[0].ioPlayerData.AddPoints(1000);
            SnakeRefsCore ai = AIRunsIntoPlayersTail();
            Assert.True(ai.SnakeDestroyerModule.isDestroyed);
            int frames = 0;
            // Counts frames until the AI is live again, capped at 600 so a snake that never
            // returns ends the loop instead of hanging the test.
            while (ai.SnakeDestroyerModule.isDestroyed && frames < 600)
            {
                Engine.Frame();
                frames++;
            }

            // Frames are turned into seconds at 60 per second, so the window is ±3 frames: were
            // respawnAIAfter 2, any count from 117 to 123 would pass.
            Assert.InRange(frames / 60f, ai.SnakeDestroyerModule.respawnAIAfter - 0.05f, ai.SnakeDestroyerModule.respawnAIAfter + 0.05f);
            Assert.False(ai.snakeController.isPaused);
            Assert.Equal(ai.snakeSizeModule.respawnSize, ai.snakeModule.bodyParts.Count);
            Assert.Equal(0, ai.ioPlayerData.GetPoints());
            Assert.True((Head(ai) - Head(Player)).magnitude >= ai.SnakeDestroyerModule.nearbyPlayerRadius);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ThePlayerWhoWatchesTheAdComesBackOnceARun()
        {
            Play();
            AIRunsIntoPlayersTail();
            SteerIntoAI();
            // The player was given 2000 points before dying on an AI, so the points kept from
            // before the death must be at least that.
            long points = Player.SnakeDestroyerModule.beforeDestroyedPoints;
            Assert.True(points >= 2000);
            Assert.True(Player.SnakeDestroyerModule.isDestroyed);
            Assert.True(Shown(OMGUI_SnakeIO_SecondChance.instance, "SecondChanceScreen"));
            // With the player dead the camera is over 1000 units from the head; ScreenPrint rounds
            // with "0.##", e.g. 1234.567 prints as 1234.57 and 1200 as 1200.
            float cameraToHead = Vector3.Distance(Camera.main.transform.position, Head(Player));
            Assert.True(cameraToHead > 1000f);
            Assert.Contains("Camera: " + cameraToHead.ToString("0.##", CultureInfo.InvariantCulture) + " from the head", ScreenPrint.Describe());

            GameStart.RunStep(new[] { "click", "WatchAd" });
            Assert.Contains(Engine.LogLines, l => l.StartsWith("Android currentActivity.showVideo"));
            Assert.False(Shown(OMGUI_SnakeIO_SecondChance.instance, "SecondChanceScreen"));
            // Waits up to 120 frames for the revived player to be unpaused before checking where
            // it stands.
            for (int f = 0; f < 120 && Player.snakeController.isPaused; f++) Engine.Frame();

            // The revived player starts at the playfield centre, invincible, keeping its points
            // (up to 100 more allowed) and its one kill.
            Assert.True((Head(Player) - ManagersRefs.instance.playfieldCenter.position).magnitude < 0.5f);
            Assert.True(Player.SnakeDestroyerModule.isInvincible);
            Assert.InRange(Player.ioPlayerData.GetPoints(), points, points + 100);
            Assert.Equal(1, Player.ioPlayerData.KillCount);
            Assert.Equal("You got a second chance !", OneMethodGUITopNotification.instance.label.text);
            // 2.1 seconds outlast the invincibility, so the next steer can kill the player again.
            Engine.RunSeconds(2.1f);
            Assert.False(Player.SnakeDestroyerModule.isInvincible);

            // The second death of the same run goes straight to the loss screen: the second chance
            // is offered once per run.
            SteerIntoAI();
            Assert.True(Player.SnakeDestroyerModule.isDestroyed);
            Assert.False(Shown(OMGUI_SnakeIO_SecondChance.instance, "SecondChanceScreen"));
            Assert.True(Shown(OMGUI_SnakeIO_LossScreenTapToRestart.instance, "LossScreen"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void WithoutTheAdTheRunEndsOnTheLossScreenAndGoesBackToTheMenu()
        {
            // With --ad skipped, pressing WatchAd ends on the loss screen with a cancelled notice
            // instead of a revival.
            Play("--ad", "skipped");
            AIRunsIntoPlayersTail();
            SteerIntoAI();
            // The progress ratio at the moment of death feeds the labels and the finish score
            // checked below.
            float ratio = Player.SnakeDestroyerModule.beforeDestroyedProgressRatio;
            GameStart.RunStep(new[] { "click", "WatchAd" });
            Engine.RunSeconds(1.1f);

            var loss = OMGUI_SnakeIO_LossScreenTapToRestart.instance;
            Assert.True(Shown(loss, "LossScreen"));
            Assert.Equal("Ad was cancelled", OneMethodGUITopNotification.instance.label.text);
            // The ratio shows as a percentage with two decimals, e.g. 0.1234 as "12.34 %", while
            // the finish log sends ratio × 10000, about 1234 for the same ratio.
            Assert.Equal((ratio * 100f).ToString("0.00", CultureInfo.InvariantCulture) + " %", Text(loss.progressLabel));
            Assert.Equal("x1", loss.killCountLabel.text);
            Assert.Equal("Tap to restart", loss.tapToRestartLabel.text);
            Assert.Contains("VoodooSauce.OnGameFinished levelComplete=False score=" + (ratio * 10000f).ToString(CultureInfo.InvariantCulture), Engine.LogLines);
            // Points and body length are already back at the respawn state while the loss screen
            // shows.
            Assert.Equal(0, Player.ioPlayerData.GetPoints());
            Assert.Equal(Player.snakeSizeModule.respawnSize, Player.snakeModule.bodyParts.Count);

            // Restarting logs an interstitial and trades every in-run screen for the main menu,
            // whose best progress now holds this run's ratio.
            GameStart.RunStep(new[] { "click", "TapToRestart" });
            Assert.Contains("VoodooSauce.ShowInterstitial interstitial", Engine.LogLines);
            Assert.False(Shown(loss, "LossScreen"));
            Assert.False(Shown(OneMethodGUILevelProgressBar.instance, "ProgressBar"));
            Assert.False(Shown(OMGUI_SnakeIO_InGameScoreBoard.instance, "ScoreBoard"));
            Assert.True(Shown(OMGuiSnakeIOMainMenu.instance, "MainMenu"));
            Assert.Equal((ratio * 100f).ToString("0.00", CultureInfo.InvariantCulture) + " %", Text(OMGuiSnakeIOMainMenu.instance.bestProgressValueLabel));

            // A new run offers the second chance again; skipping it, or letting its time run out, ends on the loss screen.
            foreach (string end in new[] { "Skip", "timeout" })
            {
                // Each new run gets one second before steering into an AI; the 5.1 seconds of the
                // timeout case outlast the second-chance screen's time.
                GameStart.RunStep(new[] { "click", "Play" });
                Engine.RunSeconds(1f);
                SteerIntoAI();
                Assert.True(Shown(OMGUI_SnakeIO_SecondChance.instance, "SecondChanceScreen"));
                if (end == "Skip") GameStart.RunStep(new[] { "click", "Skip" });
                else Engine.RunSeconds(5.1f);
                Assert.False(Shown(OMGUI_SnakeIO_SecondChance.instance, "SecondChanceScreen"));
                Assert.True(Shown(loss, "LossScreen"));
                GameStart.RunStep(new[] { "click", "TapToRestart" });
            }
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheScoreboardListsTheTopSnakesAndCrownsTheLeader()
        {
            Play();
            long[] points = { 900, 3000, 400, 2000 };
            // Points are set in list order with no frame between, so AIs[i] stays the same snake
            // across this loop.
            for (int i = 0; i < 4; i++) AIs[i].ioPlayerData.SetPoints(points[i]);
            Player.ioPlayerData.SetPoints(50);
            // One second lets the scoreboard refresh from the new points.
            Engine.RunSeconds(1f);

            var rows = OMGUI_SnakeIO_InGameScoreBoard.instance.list;
            // Expected order: AIs by points descending, then the player, whose 50 points are the
            // lowest.
            SnakeRefsCore[] order = AIs.OrderByDescending(s => s.ioPlayerData.GetPoints()).Concat(new[] { Player }).ToArray();
            for (int i = 0; i < 5; i++)
            {
                Assert.EndsWith("% " + order[i].ioPlayerData.playerName, Text(rows[i].label));
                Assert.Equal(order[i].ioPlayerData.playerColor, rows[i].image.color);
            }
            // Both asserted values fit a bar on which 20000 points read as 100 %: 3000 gives 15.00
            // % and 5000 gives 25.00 %; "15." leaves room for points eaten meanwhile.
            Assert.StartsWith("15.", rows[0].label.text);
            SnakeRefsCore leader = order[0];
            Assert.True(leader.snakeHeadModule.crownModuleCyborg.gameObject.activeSelf);
            Assert.Single(ManagersRefs.instance.snakesList, s => s.snakeHeadModule.crownModuleCyborg.gameObject.activeSelf);
            var indicator = OffScreenIndicatorCyborg.instance;
            // While an AI leads, the off-screen indicator points at that leader's head in gold.
            Assert.True(indicator.indicator.activeSelf);
            Assert.Same(leader.snakeHeadModule.transform, indicator.target);
            Assert.Equal(indicator.crownColorGold, indicator.crownColor);
            string screen = ScreenPrint.Describe();
            // The crown line ends in a newline, so a name that only starts the printed one cannot
            // match.
            Assert.Contains("Crown: " + leader.ioPlayerData.playerName + "\n", screen);
            Assert.Contains("Indicator: " + leader.ioPlayerData.playerName + " at (", screen);

            // Once the player leads, the crown moves to it, while the indicator stays on the
            // former leader, now best of the others, and turns silver.
            Player.ioPlayerData.SetPoints(5000);
            Engine.RunSeconds(1f);
            Assert.Equal("25.00 % " + Player.ioPlayerData.playerName, Text(rows[0].label));
            Assert.True(Player.snakeHeadModule.crownModuleCyborg.gameObject.activeSelf);
            Assert.False(leader.snakeHeadModule.crownModuleCyborg.gameObject.activeSelf);
            Assert.Same(leader.snakeHeadModule.transform, indicator.target);
            Assert.Equal(indicator.crownColorSilver, indicator.crownColor);
            Assert.Contains("Crown: " + Player.ioPlayerData.playerName + "\n", ScreenPrint.Describe());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TiedSnakesKeepTheOrderOfTheLastUpdate()
        {
            Play();
            // snakesList holds all five snakes, player included; UpdateScores sorts this list
            // itself, as the assert on its points shows.
            var snakes = ManagersRefs.instance.snakesList;
            var rows = OMGUI_SnakeIO_InGameScoreBoard.instance.list;
            long[] points = { 300, 500, 100, 400, 200 };
            for (int i = 0; i < 5; i++) snakes[i].ioPlayerData.SetPoints(points[i]);
            ManagersRefs.instance.scoreBoardManagerSnakeIO.UpdateScores();
            // A name is the label's last space-separated word; what comes before it is the
            // percentage.
            string[] names = rows.Select(r => r.label.text.Split(' ').Last()).ToArray();
            Assert.Equal(new[] { 500L, 400, 300, 200, 100 }, snakes.Select(s => s.ioPlayerData.GetPoints()));

            // With all tied at 1000 the rows keep the previous order, so the ranking sort is
            // stable.
            foreach (SnakeRefsCore s in snakes) s.ioPlayerData.SetPoints(1000);
            ManagersRefs.instance.scoreBoardManagerSnakeIO.UpdateScores();
            Assert.Equal(names, rows.Select(r => r.label.text.Split(' ').Last()));
            // The tie update left the list order unchanged, so snakes[2] is still the third row's
            // snake, names[2]; at 1200 it moves to the top and the rest keep their order.
            snakes[2].ioPlayerData.SetPoints(1200);
            ManagersRefs.instance.scoreBoardManagerSnakeIO.UpdateScores();
            Assert.Equal(new[] { names[2], names[0], names[1], names[3], names[4] }, rows.Select(r => r.label.text.Split(' ').Last()));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void NeitherItsOwnPartsNorADeadSnakesPartsKillASnakeNorAnythingAnInvincibleOne()
        {
            Play();
            Player.ioPlayerData.AddPoints(2000);
            float nearestOwn = float.MaxValue;
            // Four right-angle turns of 0.1 s each: 40 steps make ten small loops that bring the
            // head back near its own body.
            string[][] circle = { new[] { "steer", "1", "0" }, new[] { "steer", "0", "-1" }, new[] { "steer", "-1", "0" }, new[] { "steer", "0", "1" } };
            for (int i = 0; i < 40; i++)
            {
                GameStart.RunStep(circle[i % 4]);
                Engine.RunSeconds(0.1f);
                // Skip(5) leaves out the first five body parts, which lie next to the head anyway.
                nearestOwn = Mathf.Min(nearestOwn, Player.snakeModule.bodyParts.Skip(5).Min(p => Vector3.Distance(p.position, Head(Player))));
            }
            // The head came within 1 unit of its own body, yet the player lived.
            Assert.True(nearestOwn < 1f);
            Assert.False(Player.SnakeDestroyerModule.isDestroyed);

            SnakeRefsCore dead = AIRunsIntoPlayersTail();
            Assert.True(dead.SnakeDestroyerModule.isDestroyed);
            // The player's head is put where the dead AI's head lies; touching a dead snake must
            // not kill.
            Player.snakeModule.MoveSnakeToImmediate(Head(dead));
            Engine.Frame();
            Assert.False(Player.SnakeDestroyerModule.isDestroyed);

            Engine.RunSeconds(3f);
            // Ten seconds of invincibility cover the 240 steered frames (4 s at 60 per second);
            // coming within 0.5 units of a live AI's body must not kill the player.
            Player.SnakeDestroyerModule.MakeInvinsibleFor(10f);
            Assert.True(SteerIntoAI(240) < 0.5f);
            Assert.False(Player.SnakeDestroyerModule.isDestroyed);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
