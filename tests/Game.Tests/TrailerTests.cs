/*
 * Checks the trailer mode, booted with --trailer, whose tools are driven by the "press" step. That
 * step takes a GameObject name, a method name and an optional argument. Snakes are found by the
 * Player tag and grouped by their controller's movement type, AI or Timeline. The tests cover
 * adding, removing and respawning enemies, the length and energy buttons, pausing, and starting a
 * timeline. They read the engine's log lines to confirm what each button reported.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.com.cyborgAssets.camera;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.trailer;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TrailerTests
    {
        /// <summary>
        /// Prefixes "press", so Press("Trailer", "EnemyAdd1") runs "press Trailer EnemyAdd1". A
        /// third value is passed as the method's argument.
        /// </summary>
        static void Press(params string[] step) { GameStart.RunStep(new[] { "press" }.Concat(step).ToArray()); }

        static List<SnakeRefsCore> Snakes()
        {
            // Enemies carry the Player tag too, so this returns every snake, 7 after Play in
            // trailer mode.
            return GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<SnakeRefsCore>()).ToList();
        }

        static List<SnakeRefsCore> Moving(SnakeController.MovementTypeEnum type)
        {
            return Snakes().Where(s => s.snakeController.movementType == type).ToList();
        }

        [Fact]
        public void EnemyButtonsAddRemoveAndRespawnTheAISnakes()
        {
            // EnemyAdd1 adds an eighth snake named "Added Enemy…", registered in snakesList as an
            // AI. It does not take over the local player or the camera target.
            GameStart.Boot(TestGame.Options("--trailer"));
            GameStart.RunStep(new[] { "click", "Play" });
            SnakeRefsCore player = ManagersRefs.instance.localPlayer;
            Assert.Equal(7, Snakes().Count);

            Press("Trailer", "EnemyAdd1");
            SnakeRefsCore added = Snakes().Single(s => s.name.StartsWith("Added Enemy"));
            Assert.Equal(8, Snakes().Count);
            Assert.Contains(added, ManagersRefs.instance.snakesList);
            Assert.True(added.IsAI());
            Assert.Equal(SnakeController.MovementTypeEnum.AI, added.snakeController.movementType);
            Assert.Same(player, ManagersRefs.instance.localPlayer);
            Assert.Same(player.snakeHeadModule.transform, CameraFollowCyborg.instance.target);
            Vector3 start = added.snakeModule.GetHead().position;
            // The added enemy appears more than 5 units from the origin and moves more than 5
            // units within a second.
            Assert.True(start.magnitude > 5f);
            Engine.RunSeconds(1f);
            Assert.True(Vector3.Distance(start, added.snakeModule.GetHead().position) > 5f);

            // EnemyAddM1 removes one snake, bringing both the tagged count and snakesList back to
            // 7.
            Press("Trailer", "EnemyAddM1");
            Assert.Equal(7, Snakes().Count);
            Assert.Equal(7, ManagersRefs.instance.snakesList.Count);

            List<SnakeRefsCore> ai = Moving(SnakeController.MovementTypeEnum.AI);
            Vector3[] before = ai.Select(s => s.snakeModule.GetHead().position).ToArray();
            // Respawning moves each AI head more than 1 unit from where it was.
            Press("Trailer", "EnemyRespawnAll");
            for (int i = 0; i < ai.Count; i++) Assert.True(Vector3.Distance(before[i], ai[i].snakeModule.GetHead().position) > 1f);

            foreach (string line in new[] { "Added enemy", "removed enemy", "Respawned all snakes" }) Assert.Contains(line, Engine.LogLines);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void LengthButtonsChangeTheLengthsNeverBelowTheHeadAndEnergyButtonsTheTotal()
        {
            GameStart.Boot(TestGame.Options("--trailer"));
            // The game is paused first, and each length is read right after its press.
            Press("Trailer", "PauseGameToggle");
            SnakeRefsCore player = ManagersRefs.instance.localPlayer;
            List<SnakeRefsCore> enemies = Snakes().Where(s => !s.IsLocalPlayer()).ToList();
            int[] lengths = enemies.Select(s => s.snakeSizeModule.GetSnakeLength()).ToArray();
            int playerLength = player.snakeSizeModule.GetSnakeLength();

            // Adding 3 to the enemies and taking 3 away returns them to their old lengths, while
            // the player's separate +3 stays.
            Press("Trailer", "LengthPlayerAdd3");
            Assert.Equal(playerLength + 3, player.snakeSizeModule.GetSnakeLength());
            Press("Trailer", "LengthEnemiesAdd3");
            Assert.Equal(lengths.Select(l => l + 3), enemies.Select(s => s.snakeSizeModule.GetSnakeLength()));
            Press("Trailer", "LengthEnemiesAddM3");
            Assert.Equal(lengths, enemies.Select(s => s.snakeSizeModule.GetSnakeLength()));
            Assert.Equal(playerLength + 3, player.snakeSizeModule.GetSnakeLength());

            // LengthDefaultAdd1 sets every snake's respawn size to 8, and every length is then at
            // least 8.
            Press("Trailer", "LengthDefaultAdd1");
            Assert.All(Snakes(), s => Assert.Equal(8, s.snakeSizeModule.respawnSize));
            Assert.All(Snakes(), s => Assert.True(s.snakeSizeModule.GetSnakeLength() >= 8));
            // Ten presses of -1 stop the respawn size at 1. Five presses of -3 on the player stop
            // at length 1, and the head still exists.
            for (int i = 0; i < 10; i++) Press("Trailer", "LengthDefaultAddM1");
            Assert.All(Snakes(), s => Assert.Equal(1, s.snakeSizeModule.respawnSize));
            for (int i = 0; i < 5; i++) Press("Trailer", "LengthPlayerAddM3");
            Assert.Equal(1, player.snakeSizeModule.GetSnakeLength());
            Assert.NotNull(player.snakeModule.GetHead());

            int total = ManagersRefs.instance.EnergySpawnManager.minimumEnergyCount;
            // EnergyTotalAdd5 raises the minimum energy count by 5. EnergyRecycleAll removes every
            // eatable object and sets that minimum to 0.
            Press("Trailer", "EnergyTotalAdd5");
            Assert.Equal(total + 5, ManagersRefs.instance.EnergySpawnManager.minimumEnergyCount);
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("IOEatableObject"));
            Press("Trailer", "EnergyRecycleAll");
            Assert.Empty(GameObject.FindGameObjectsWithTag("IOEatableObject"));
            Assert.Equal(0, ManagersRefs.instance.EnergySpawnManager.minimumEnergyCount);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PauseToggleStopsEverySnakeAndLetsThemGoOn()
        {
            GameStart.Boot(TestGame.Options("--trailer"));
            GameStart.RunStep(new[] { "click", "Play" });
            List<SnakeRefsCore> snakes = Snakes();

            // While paused, every controller is disabled and every head stays exactly where it was
            // after a full second.
            Press("Trailer", "PauseGameToggle");
            Vector3[] paused = snakes.Select(s => s.snakeModule.GetHead().position).ToArray();
            Engine.RunSeconds(1f);
            Assert.All(snakes, s => Assert.False(s.snakeController.enabled));
            Assert.Equal(paused, snakes.Select(s => s.snakeModule.GetHead().position));

            // After unpausing, each snake not on a timeline moves more than 5 units in a second.
            // Timeline snakes are left out of the movement check.
            Press("Trailer", "PauseGameToggle");
            Engine.RunSeconds(1f);
            Assert.All(snakes, s => Assert.True(s.snakeController.enabled));
            for (int i = 0; i < snakes.Count; i++)
            {
                if (snakes[i].snakeController.movementType != SnakeController.MovementTypeEnum.Timeline)
                    Assert.True(Vector3.Distance(paused[i], snakes[i].snakeModule.GetHead().position) > 5f);
            }
            Assert.Contains("set paused to False", Engine.LogLines);
            Assert.Contains("set paused to True", Engine.LogLines);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TimelineStartPutsTheTimelineSnakesOnTheirPointsAfterTheDelay()
        {
            GameStart.Boot(TestGame.Options("--trailer"));
            TimelineSO_SnakeIO timeline = TrailerRefs.instance.timelinePlayer.t_1_firstTimeline;
            List<SnakeRefsCore> snakes = Moving(SnakeController.MovementTypeEnum.Timeline).OrderBy(s => s.timelineModule.aiOrder).ToList();
            Assert.Equal(2, snakes.Count);
            // StartTimelineWithDelay is not a button method on Timeline, so press only logs that.
            Press("Timeline", "StartTimelineWithDelay", "1");
            Assert.Contains("press: no [EditorButton] method StartTimelineWithDelay on an active object named Timeline", Engine.LogLines);
            int frame = Time.frameCount;
            // An argument that does not parse as a Single is refused with a log line, yet the
            // frame count still rises by exactly one.
            Press("Timeline", "Start_1_FirstTimeline", "abc");
            Assert.Contains("press: abc is not a Single for _delay of Start_1_FirstTimeline", Engine.LogLines);
            Assert.Equal(frame + 1, Time.frameCount);

            // With a 1-second delay, the timeline snakes are still paused at 0.5 seconds and have
            // been placed by 1.1 seconds.
            Press("Timeline", "Start_1_FirstTimeline", "1");
            Engine.RunSeconds(0.5f);
            Assert.All(snakes, s => Assert.True(s.snakeController.isPaused));
            Engine.RunSeconds(0.6f);
            Assert.Contains("Timeline started with 2 snakes, record mode = False", Engine.LogLines);
            // Snakes sorted by aiOrder match the timeline entries by index: position within 0.01,
            // rotation within 1 degree, and the same skin, length and speed.
            for (int i = 0; i < snakes.Count; i++)
            {
                SnakeRefsCore s = snakes[i];
                TimelineSnakeSO_SnakerIO step = timeline.list[i];
                Transform head = s.snakeModule.GetHead();
                Assert.True(Vector3.Distance(step.position, head.position) < 0.01f);
                Assert.True(Quaternion.Angle(Quaternion.Euler(step.eulerAngles), head.rotation) < 1f);
                Assert.Same(step.trailerSkin, s.snakeSkinModule.selectedSkin);
                Assert.Equal(step.snakeLength, s.snakeSizeModule.GetSnakeLength());
                Assert.Equal(step.snakeSpeed, s.snakeModule.Speed);
                Assert.False(s.snakeController.isPaused);
            }

            // A 3-unit move of the timeline point leaves the head on the recorded position, while
            // 10 units in total pulls it onto the point. The head therefore follows only past a
            // distance somewhere between 3 and 10.
            Transform point = snakes[0].timelinePoint;
            Transform first = snakes[0].snakeModule.GetHead();
            point.position += new Vector3(3f, 0f, 0f);
            Engine.Frame();
            Assert.True(Vector3.Distance(timeline.list[0].position, first.position) < 0.01f);
            point.position += new Vector3(7f, 0f, 0f);
            Engine.Frame();
            Assert.True(Vector3.Distance(point.position, first.position) < 0.01f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ATimelineSnakesButtonsStartTheTimelineThatTheManagerHolds()
        {
            GameStart.Boot(TestGame.Options("--trailer"));
            // The timeline snake's own buttons start the manager's timeline: first in record mode,
            // then through a save-and-start that runs without record mode once 1.1 seconds have
            // passed.
            Press("TimelineSnake1", "RecordAndStartTimeline");
            Assert.Contains("Timeline started with 2 snakes, record mode = True", Engine.LogLines);
            Press("TimelineSnake1", "TrySave_StartTimeline");
            Engine.RunSeconds(1.1f);
            Assert.Contains("Timeline started with 2 snakes, record mode = False", Engine.LogLines);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
