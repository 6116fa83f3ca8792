/*
 * Drives the booted game to check that energy pellets keep the playfield filled, that eating one
 * scores, grows and animates the snake, that the progress bar and best score follow the points,
 * and how the size level climbs. Each fact boots with GameStart.Boot, acts through RunStep
 * commands ("wait", "click", "steer") or single Engine.Frame calls, then reads scene objects
 * through ManagersRefs.instance. Pellets lists what is on the field, and SteerOntoNearestPellet is
 * shared by several facts to make the local player eat. Each fact ends by requiring an empty
 * Engine.Exceptions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.com.cyborgAssets.camera;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using BayatGames.SaveGameFree;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class EnergyTests
    {
        /// <summary>
        /// Only active children of energyParent count, so pellets parked inactive under the same
        /// parent are left out and the list holds just the pellets now on the field.
        /// </summary>
        static List<EnergyModule> Pellets()
        {
            Transform parent = ManagersRefs.instance.instantiationManager.energyParent;
            var list = new List<EnergyModule>();
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).gameObject.activeInHierarchy) list.Add(parent.GetChild(i).GetComponent<EnergyModule>());
            return list;
        }

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator, so the steer numbers read the same
        /// whatever culture the machine runs under.
        /// </summary>
        static string N(float v) { return v.ToString(CultureInfo.InvariantCulture); }

        /// <summary>Steers the player at the nearest pellet until a frame in which it is eaten; returns the pellet
        /// and the player's points just before that frame.</summary>
        static (EnergyModule pellet, long pointsBefore) SteerOntoNearestPellet(SnakeRefsCore player)
        {
            // The head transform is taken once and reread every frame, since it moves with the
            // snake.
            Transform head = player.snakeModule.GetHead();
            // The target is fixed at the start as the pellet closest to the head, and First throws
            // if the field holds none.
            EnergyModule target = Pellets().OrderBy(e => Vector3.Distance(e.transform.position, head.position)).First();
            // 600 frames bound the chase; running out ends in the exception below instead of a
            // hang.
            for (int frame = 0; frame < 600; frame++)
            {
                // Points are read before the frame is advanced, so on the frame that eats the
                // pellet this value still leaves out its points.
                long before = player.ioPlayerData.GetPoints();
                // Every tenth frame re-aims with a steer command along the x and z of the
                // head-to-pellet vector; the other nine just advance one frame.
                if (frame % 10 == 0)
                {
                    Vector3 d = target.transform.position - head.position;
                    GameStart.RunStep(new[] { "steer", N(d.x), N(d.z) });
                }
                else Engine.Frame();
                // The loop returns on the first frame the pellet reports being eaten, which lets
                // callers inspect the state of that very frame.
                if (target.iOEatableObject.isEaten) return (target, before);
            }
            throw new Xunit.Sdk.XunitException("the player never reached the pellet");
        }

        [Fact]
        public void EnergyKeepsThePlayfieldFilled()
        {
            GameStart.Boot(TestGame.Options());
            // One second passes before Play is clicked, and the counts below are taken on the
            // menu.
            GameStart.RunStep(new[] { "wait", "1" });
            ManagersRefs r = ManagersRefs.instance;
            EnergySpawnManager spawner = r.EnergySpawnManager;
            EnergySkinGroupSO group = r.groundSkinsModule.lastSelectedSkin.energySkinGroupSO;
            // The radius is half the x distance between the two corner markers; pellets are later
            // required to lie within it of playfieldCenter, measured on the x-z plane only.
            float radius = (r.playfieldTopRight.position.x - r.playfieldBottomLeft.position.x) * 0.5f;

            List<EnergyModule> pellets = Pellets();
            // The field starts at exactly minimumEnergyCount, both by the pellets found and by the
            // spawner's own counter.
            Assert.Equal(spawner.minimumEnergyCount, pellets.Count);
            Assert.Equal(spawner.minimumEnergyCount, spawner.EnergyCount);
            foreach (EnergyModule e in pellets)
            {
                Vector3 offset = e.transform.position - r.playfieldCenter.position;
                Assert.True(new Vector2(offset.x, offset.z).magnitude <= radius);
                // Each pellet's shown skin must be the one the current ground skin's energy group
                // gives for its level.
                Assert.Same(r.energySkinManager.GetEnergySkinFromGroup(group, e.energyLevel), e.energySkinModule.selectedSkin);
                // Points are five per energy level, e.g. a level 3 pellet is worth 15.
                Assert.Equal(e.energyLevel * 5, e.iOEatableObject.points);
            }

            var eaten = new List<EnergyModule>();
            // Each lambda captures its own loop variable, so every listener adds the pellet it was
            // attached to.
            foreach (EnergyModule e in pellets) e.iOEatableObject.OnEat.AddListener(() => eaten.Add(e));
            GameStart.RunStep(new[] { "click", "Play" });
            // Each call aims at whichever pellet is nearest at that moment, so three different
            // pellets get eaten.
            for (int i = 0; i < 3; i++) SteerOntoNearestPellet(r.localPlayer);
            GameStart.RunStep(new[] { "wait", "1" });

            Assert.True(eaten.Count >= 3);
            // At least one eaten pellet is back in use: active again, no longer flagged eaten, and
            // still under energyParent.
            Assert.Contains(eaten, e => e.gameObject.activeInHierarchy && !e.iOEatableObject.isEaten && e.transform.parent == r.instantiationManager.energyParent);
            // After the eating, the spawner has topped the field back up to its minimum.
            Assert.True(Pellets().Count >= spawner.minimumEnergyCount);
            Assert.Equal(spawner.minimumEnergyCount, spawner.EnergyCount);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SteeringOntoAPelletScoresItsPointsAndGrowsTheSnake()
        {
            GameStart.Boot(TestGame.Options());
            GameStart.RunStep(new[] { "click", "Play" });
            SnakeRefsCore player = ManagersRefs.instance.localPlayer;
            // The points of earlier pellets: the next pellet passes a part's and a scale step's threshold.
            player.ioPlayerData.AddPoints(player.snakeSizeModule.pointsPerPiece - 4);
            int parts = player.snakeModule.bodyParts.Count;
            // Baselines for the camera distance and the vibration log count, so the later asserts
            // measure what this one pellet added.
            float cameraDistance = CameraFollowCyborg.instance.offset.magnitude;
            int vibrations = Engine.LogLines.Count(l => l == "Handheld.Vibrate");

            var (pellet, before) = SteerOntoNearestPellet(player);
            Transform jaw = player.snakeHeadVFX.snakeHeadRotationParent;
            // On the eating frame the head's jaw is turned more than 30 degrees from its rest
            // pose.
            Assert.True(Quaternion.Angle(jaw.localRotation, Quaternion.identity) > 30f);

            long points = pellet.iOEatableObject.points;
            Assert.Equal(before + points, player.ioPlayerData.GetPoints());
            Assert.Equal(parts + 1, player.snakeModule.bodyParts.Count);
            Assert.True(player.snakeSizeModule.GetSnakeScale() > 1f);
            Assert.True(CameraFollowCyborg.instance.offset.magnitude > cameraDistance);
            Assert.Equal(vibrations + 1, Engine.LogLines.Count(l => l == "Handheld.Vibrate"));
            // A score-up label must show the pellet's points with a leading plus, e.g. "+15".
            Assert.Contains(OneMethodGUIScoreUpCanvas.instance.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "+" + points);

            // It flies to the head and goes back to the pool (from where a later spawn may take it again).
            bool gone = false;
            // The pellet gets at most 12 frames to fly to the head and turn inactive.
            for (int frame = 0; frame < 12 && !gone; frame++)
            {
                Engine.Frame();
                gone = !pellet.gameObject.activeInHierarchy;
            }
            Assert.True(gone);

            // The jaw opened as the pellet came near, closes as it reaches the head, and opens for the next.
            Engine.RunSeconds(0.1f);
            // A tenth of a second later the jaw is back at rest, and the next pellet opens it
            // again.
            Assert.Equal(0f, Quaternion.Angle(jaw.localRotation, Quaternion.identity));
            SteerOntoNearestPellet(player);
            Assert.True(Quaternion.Angle(jaw.localRotation, Quaternion.identity) > 30f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheProgressBarShowsTheShareOfTheTargetAndTheBestIsSavedAndBeatenOnce()
        {
            Game.Run.Options options = TestGame.Options();
            GameStart.Boot(options);
            GameStart.RunStep(new[] { "click", "Play" });
            ManagersRefs r = ManagersRefs.instance;
            // targetScore is the score at which the bar is full; a twentieth of it is 5 %.
            long target = r.progressAndScoreManager.targetScore;
            r.localPlayer.ioPlayerData.AddPoints(target / 20);

            OneMethodGUILevelProgressBar bar = OneMethodGUILevelProgressBar.instance;
            // Example: a target of 1000 gives 50 points, a slider value of 0.05 and the label
            // "5.00 %".
            Assert.Equal(0.05f, bar.slider.value, 4);
            // The label may use a non-breaking space before the percent sign, so it is turned into
            // a plain space before comparing.
            Assert.Equal("5.00 %", bar.percentageLabel.text.Replace('\u00a0', ' '));
            // The best score follows the points while the run is still on.
            Assert.Equal(target / 20, OLScoreManager.instance.Highscore);

            // The run ends: an AI snake's body kills the player.
            SnakeRefsCore ai = r.snakesList.First(s => s.IsAI());
            // Dying to the AI snake ends the run and writes the best under the "OLHighScore" key.
            r.localPlayer.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions(true, ai);
            Assert.Equal(target / 20, SaveGame.Load<long>("OLHighScore", 0));

            // The next start of the program shows the best and celebrates beating it once.
            GameStart.Boot(options);
            Assert.Equal("5.00 %", OMGuiSnakeIOMainMenu.instance.bestProgressValueLabel.text.Replace('\u00a0', ' '));
            GameStart.RunStep(new[] { "click", "Play" });
            OneMethodGUITopNotification notification = OneMethodGUITopNotification.instance;
            r = ManagersRefs.instance;
            // This pushes the new run one point past the saved best of target / 20, which raises
            // the "New Highscore !" notification.
            r.localPlayer.ioPlayerData.AddPoints(target / 20 + 1);
            Assert.True(notification.canvasGameObject.activeSelf);
            Assert.Equal("New Highscore !", notification.label.text);
            // With the notification hidden by hand, 100 more points must not raise it again within
            // the same run.
            notification.canvasGameObject.SetActive(false);
            r.localPlayer.ioPlayerData.AddPoints(100);
            Assert.False(notification.canvasGameObject.activeSelf);
            // The best now equals this run's total: (target / 20 + 1) + 100.
            Assert.Equal(target / 20 + 101, OLScoreManager.instance.Highscore);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SnakeSizeModuleAddsPartsScaleAndSpeedPastTheirSteps()
        {
            GameStart.Boot(TestGame.Options());
            GameStart.RunStep(new[] { "click", "Play" });
            SnakeRefsCore player = ManagersRefs.instance.localPlayer;
            SnakeSizeModule size = player.snakeSizeModule;
            int parts = player.snakeModule.bodyParts.Count;
            float speed = player.snakeModule.Speed;
            Vector3 offset = CameraFollowCyborg.instance.offset;

            // 100 points: a part (one per pointsPerPiece); the scale step needs more than 100.
            size.IncreaseSizAndLengthUsingPoints(100);
            // The scale is still exactly 1, since the scale step has not been passed.
            Assert.Equal(parts + 1, player.snakeModule.bodyParts.Count);
            Assert.Equal(1f, size.GetSnakeScale());

            // 150 more: length 2.5 parts; scale takes the whole 250 at once (+0.25), the camera backs off by
            // 2.5 * -0.25 along its view; speed waits for more than 300.
            size.IncreaseSizAndLengthUsingPoints(150);
            Assert.Equal(parts + 2, player.snakeModule.bodyParts.Count);
            Assert.Equal(1.25f, size.GetSnakeScale(), 4);
            // Every body part, the newly added ones too, carries the 1.25 scale.
            Assert.All(player.snakeModule.bodyParts, p => Assert.Equal(1.25f, p.localScale.x, 4));
            // The camera offset moved by 2.5 × 0.25 = 0.625.
            Assert.Equal(0.625f, Vector3.Distance(offset, CameraFollowCyborg.instance.offset), 3);
            Assert.Equal(speed, player.snakeModule.Speed);

            // 60 more: speed's 310 points pass 300 (+310/300); scale's new count of 60 doesn't pass.
            size.IncreaseSizAndLengthUsingPoints(60);
            Assert.Equal(parts + 3, player.snakeModule.bodyParts.Count);
            // 310 / 300 ≈ 1.033 is added to the speed in one go.
            Assert.Equal(speed + 310f / 300f, player.snakeModule.Speed, 4);
            Assert.Equal(1.25f, size.GetSnakeScale(), 4);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SizeLevelRisesOnePerCallPastEachThresholdAndPastTheLastLevelByTheLast()
        {
            GameStart.Boot(TestGame.Options());
            var data = ManagersRefs.instance.localPlayer.ioPlayerData;
            var sizes = ManagersRefs.instance.localPlayer.snakeSizeListSO;

            // Adding exactly the first threshold leaves the level at 0, so the threshold has to be
            // exceeded.
            data.AddPoints(sizes.list[0].pointsThreshold);
            Assert.Equal(0, data.SizeLevel);
            // Even 100000 points lift the level by one only, since each AddPoints call raises it
            // at most one step.
            data.AddPoints(100000);
            Assert.Equal(1, data.SizeLevel);
            // Calls that add no points keep raising the level, one per call, up to two levels past
            // the list's count.
            for (int level = 2; level <= sizes.list.Count + 2; level++)
            {
                data.AddPoints(0);
                Assert.Equal(level, data.SizeLevel);
            }
            // A level beyond the list still maps to the list's last size entry.
            Assert.Same(sizes.list[sizes.list.Count - 1], sizes.GetSnakeSizeSO(data.SizeLevel));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
