/*
 * Checks the OLScore library on hand-built objects: score and best labels, saving the best, the
 * once-per-scene celebration, and coin and streak-coin pickups with the level reset. Each fact
 * clears the static loaded flag and builds its components inside Engine.BuildDeferred, runs a
 * frame, and then drives them through the manager and the static event launchers.
 */
using Assets.com.cyborgAssets.cyborgSettings;
using Assets.com.cyborgAssets.events;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.particles.Utils;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.cyborgAssets.score.olScore.coins;
using Assets.com.cyborgAssets.score.olScore.gui;
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.vfx;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Library
{
    public class ScoreTests
    {
        [Fact]
        public void ScoreAndBestReachTheirLabels_ANewBestIsCelebratedOnceAScene()
        {
            TestGame.Fresh();
            // A saved best of 50 with the loaded flag cleared lets the new manager read it, as the
            // best label then shows.
            SaveGame.Save<long>("OLHighScore", 50);
            OLScoreManager.isDataLoaded = false;
            CyborgSettings.isVibrationOn = true;
            OLScoreManager manager = null;
            Text score = null, best = null;
            Image streakFill = null;
            Engine.BuildDeferred(() =>
            {
                manager = Lib.Add<OLScoreManager>("Score");
                manager.vibrateOnHighscore = true;
                var scoreGui = Lib.Add<OLScoreGUI>("ScoreLabel");
                score = scoreGui.valueLabel = scoreGui.gameObject.AddComponent<Text>();
                scoreGui.tweenFloatCyborg = scoreGui.gameObject.AddComponent<TweenFloatCyborg>();
                scoreGui.tweenDuration = 1f;
                var bestGui = Lib.Add<OLHighScoreGUI>("BestLabel");
                best = bestGui.valueLabel = bestGui.gameObject.AddComponent<Text>();
                streakFill = Lib.Add<OLStreakGUI>("Streak").image = Lib.Add<Image>("Fill");
            });
            Engine.Frame();
            Assert.Equal("50", best.text);

            manager.AddPoints(30);
            manager.AddPoints(30);
            // 30 + 30 + 15 make 75, beating 50 already on the second call.
            manager.AddPoints(15);
            Engine.RunSeconds(0.5f);
            // Half a second into the one-second tween, the score label is still between the old
            // and new values.
            Assert.InRange(float.Parse(score.text), 61f, 74f);
            Engine.RunSeconds(1f);
            Assert.Equal(("75", "75"), (score.text, best.text));
            // The best was beaten more than once, yet the device vibrated once.
            Assert.Single(Engine.LogLines, l => l == "Handheld.Vibrate");

            manager.SetScore(12345);
            manager.SaveHighScoreOnly();
            Engine.RunSeconds(1.5f);
            // 12345 is shown shortened as "12.345K" once the tween has settled.
            Assert.Equal("12.345K", score.text);
            Assert.Equal(12345L, SaveGame.Load<long>("OLHighScore", 0));
            // A manager created later reads the saved best back.
            Assert.Equal(12345L, Lib.Add<OLScoreManager>("NextScenesScore").Highscore);

            OLScoreEvents.LaunchOnStreakTimerUpdate(1f, 4f);
            // With 1 of 4 seconds gone, the fill shows the 0.75 that is left.
            Assert.Equal(0.75f, streakFill.fillAmount);
            GameEventsCyborg.LaunchResetLevelState();
            Assert.Equal("0", score.text);
            Assert.Equal(0f, streakFill.fillAmount);
        }

        [Fact]
        public void ThePlayerCollectsCoinsTimesTheStreak_TheLevelResetBringsThemBack()
        {
            TestGame.Fresh();
            OLScoreManager.isDataLoaded = false;
            OLScoreManager manager = null;
            OLScoreStreakManager streaks = null;
            ParticleSystem particles = null;
            AudioSource pooled = null;
            Text popUp = null;
            OLScoreCoin coin = null;
            OLScoreStreakCoin streakA = null, streakB = null;
            Transform player = null;
            Engine.BuildDeferred(() =>
            {
                Lib.MainCamera();
                manager = Lib.Add<OLScoreManager>("Score");
                // A multiplier of 2 doubles each pickup; a plain coin is worth 2 here.
                manager.pointsLevelMultiplier = 2;
                streaks = Lib.Add<OLScoreStreakManager>("Streak");
                streaks.streakDuration = 1f;
                var emitter = Lib.Add<EmitParticlesCyborg>("Stars");
                particles = emitter.particleSystemMine = emitter.gameObject.AddComponent<ParticleSystem>();
                Lib.Add<VFXParticlesManager>("VFX").starCollectionParticles = emitter;
                var claire = Lib.Add<ClaireSFX>("Claire");
                claire.audioSourcesPool = new[] { pooled = claire.gameObject.AddComponent<AudioSource>() };
                var canvas = Lib.Add<OneMethodGUIScoreUpCanvas>("ScoreUp");
                var module = Lib.Add<OneMethodGuiScoreUpModule>("Module", canvas);
                module.rectTransformMine = module.gameObject.AddComponent<RectTransform>();
                module.scoreLabel = Lib.Add<Text>("Label", module);
                popUp = module.scoreValueLabel = Lib.Add<Text>("Value", module);
                Lib.Set(canvas, "scoreUpModulesArray", new[] { module });

                coin = Lib.Add<OLScoreCoin>("Coin");
                coin.sfxAudioSource = Lib.Sound(coin);
                streakA = Lib.Add<OLScoreStreakCoin>("StreakA");
                streakA.transform.position = Vector3.up * 5f;
                streakB = Lib.Add<OLScoreStreakCoin>("StreakB");
                streakB.transform.position = Vector3.up * 10f;
                foreach (Component c in new Component[] { coin, streakA, streakB }) c.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
                player = Lib.Add<CircleCollider2D>("Player").transform;
                player.tag = "Player";
                player.gameObject.AddComponent<Rigidbody2D>();
                // The player starts 20 units away, so nothing is collected on the first frame.
                player.position = new Vector3(20f, 0f, 0f);
            });
            int cancelled = 0;
            System.Action<int> onCancelled = s => cancelled = s;
            OLScoreEvents.OnStreakCancelled += onCancelled;
            Engine.Frame();
            player.position = Vector3.zero;
            Engine.Frame();
            Assert.Equal(2L, manager.Score);
            Assert.False(coin.gameObject.activeSelf);
            // The coin pickup emits 10 star particles and plays the coin sound through the only
            // pooled source.
            Assert.Equal(10, particles.particleCount);
            Assert.True(pooled.isPlaying);

            player.position = streakA.transform.position;
            Engine.Frame();
            player.position = streakB.transform.position;
            Engine.Frame();
            // StreakA pays 3 × 2 × 2 = 12 at streak 2 and StreakB pays 3 × 2 × 3 = 18 at streak 3,
            // which the pop-up shows as "X18".
            Assert.Equal(2L + 3 * 2 * 2 + 3 * 2 * 3, manager.Score);
            Assert.Equal("X18", popUp.text);
            Engine.RunSeconds(1.2f);
            OLScoreEvents.OnStreakCancelled -= onCancelled;
            // After 1.2 seconds, longer than the one-second streak, the streak of 3 is reported as
            // cancelled and drops back to 1.
            Assert.Equal(3, cancelled);
            Assert.Equal(1, streaks.streak);

            GameEventsCyborg.LaunchResetLevelState();
            Assert.True(coin.gameObject.activeSelf && streakA.gameObject.activeSelf);
            Engine.Frame();
            // The reset brings the coins back; the player still sits on StreakB, which pays 3 × 2
            // × 2 = 12 again at streak 2.
            Assert.Equal(2L + 12 + 18 + 3 * 2 * 2, manager.Score);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
