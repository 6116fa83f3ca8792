/*
 * Checks effect, sound and score helpers from the asset libraries on hand-built objects, without
 * booting the game. Each fact builds its components inside Engine.BuildDeferred, assigns them to
 * captured locals, and runs one Engine.Frame before using them. The first fact covers the VFX
 * tweens, OneMethodVFX's move-and-return and show/hide, and PerfectScoreModule's static scoring;
 * the second covers ClaireSFX's pooled playback, its priority of important sounds, and the
 * SFXCollection2D helpers.
 */
using System;
using System.Collections.Generic;
using Assets.com.DalteNo.boxHit.vfx;
using Assets.com.DalteNo.moveItRight.player;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.sfx.Editor;
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.sfx.sfxCollections;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class EffectsTests
    {
        [Fact]
        public void EffectsPunchShakeAndRotateAndReturn_OneMethodVfxGoesToTheCentreAndBack_PerfectHitsAddUp()
        {
            TestGame.Fresh();
            Camera cam = null;
            VFXManager vfx = null;
            OneMethodVFX oneMethod = null;
            // The locals are filled inside the callback, and the Engine.Frame below has to run
            // before any of them is used.
            Engine.BuildDeferred(() =>
            {
                cam = Lib.MainCamera();
                vfx = Lib.Add<VFXManager>("VFX");
                oneMethod = Lib.Add<OneMethodVFX>("OneMethodVFX");
            });
            Transform label = new GameObject("Label").transform, head = new GameObject("Head").transform;
            Transform car = new GameObject("Car").transform, ball = new GameObject("Ball").transform;
            Transform coin = new GameObject("Coin").transform, window = new GameObject("Window").transform;
            coin.position = new Vector3(3f, 0f, 0f);
            // The window starts inactive, so showing it has to activate it.
            window.gameObject.SetActive(false);
            Engine.Frame();

            vfx.PunchScoreMoveItRight(label);
            vfx.ShakeCameraMoveItRightLoss();
            vfx.Rotate_SnakeIO(head, 30f);
            vfx.RotateInfinitely(car, 0.16f);
            vfx.PunchScaleKeepVolume_Lock_SnakerIO(ball);
            Engine.RunSeconds(0.05f);
            // A second punch lands 0.05 seconds into the first, while it is still running.
            vfx.PunchScaleKeepVolume_Lock_SnakerIO(ball);
            Engine.RunSeconds(0.05f);
            Assert.True(label.localScale.x > 1.1f);
            Assert.NotEqual(Vector3.zero, cam.transform.position);
            // The punch keeps volume: x grows past 1.05 while y shrinks under 0.95.
            Assert.True(ball.localScale.x > 1.05f && ball.localScale.y < 0.95f);
            Engine.RunSeconds(0.3f);
            // Another 0.3 seconds later the label, the ball and the camera are all exactly back at
            // rest.
            Assert.True(label.localScale == Vector3.one && ball.localScale == Vector3.one && cam.transform.position == Vector3.zero);
            Assert.Equal(30f, head.localEulerAngles.x, 1);
            // DeltaAngle copes with wrap-around, so an angle of 270 or -90 both pass.
            Assert.Equal(0f, Mathf.DeltaAngle(car.eulerAngles.z, 270f), 1);

            int middle = 0, end = 0;
            float peak = 0f;
            // The first callback counts the midpoint and records the coin's scale there; the
            // second counts the end.
            oneMethod.MovePunchScaleAndMoveBackCenter(coin, () => { middle++; peak = coin.localScale.x; }, () => end++);
            OneMethodVFX.ShowObjectByScale(window, true);
            Engine.RunSeconds(0.6f);
            // At 0.6 seconds the coin is at (0, 0, 10); by the end it is back at (3, 0, 0) with
            // scale one.
            Assert.Equal(new Vector3(0f, 0f, 10f), coin.position);
            Assert.True(window.gameObject.activeSelf);
            Engine.RunSeconds(1f);
            Assert.Equal((1, 1), (middle, end));
            // The punch peaks at 1.4 times the coin's scale.
            Assert.Equal(1.4f, peak, 3);
            Assert.Equal(new Vector3(3f, 0f, 0f), coin.position);
            Assert.Equal(Vector3.one, coin.localScale);
            OneMethodVFX.HideObjectByScale(window, true);
            Engine.RunSeconds(0.3f);
            Assert.False(window.gameObject.activeSelf);
            // Hiding leaves the window inactive, with its scale back at one.
            Assert.Equal(Vector3.one, window.localScale);

            var scored = new List<int>();
            Action<int> onScored = scored.Add;
            PerfectScoreModule.OnPlayerScoredPoints += onScored;
            PerfectScoreModule.ResetPointsToAdd();
            PerfectScoreModule.maxPerfectScore = 3;
            // Three top-right hits 0.1 from the target at a tolerance of 0.2 give 2, 3 and 3 with
            // the cap at 3; the top-left hit 2 units off gives 1.
            for (int i = 0; i < 3; i++) PerfectScoreModule.GetPointsToAddTopRight(new Vector3(4.9f, 1f, 0f), Vector3.right * 5f, 0.2f);
            PerfectScoreModule.GetPointsToAddTopLeft(new Vector3(2f, 1f, 0f), Vector3.zero, 0.2f);
            // The handler and cap are static and outlive this fact, so the handler is removed and
            // the cap set to 10.
            PerfectScoreModule.OnPlayerScoredPoints -= onScored;
            PerfectScoreModule.maxPerfectScore = 10;
            Assert.Equal(new[] { 2, 3, 3, 1 }, scored);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ClairePlaysThroughItsPool_AnImportantSoundOfHigherPriorityInterrupts()
        {
            TestGame.Fresh();
            ClaireSFX claire = null;
            SFXCollection2D collection = null;
            AudioSource coin = null, flag = null, highscore = null, newCharacter = null, preview = null;
            EditorPlayAudioSource editor = null;
            Engine.BuildDeferred(() =>
            {
                claire = Lib.Add<ClaireSFX>("Claire");
                // A pool of two sources, so a third play comes back to the first.
                claire.audioSourcesPool = new[] { claire.gameObject.AddComponent<AudioSource>(), claire.gameObject.AddComponent<AudioSource>() };
                coin = Lib.Sound(Lib.Add<Transform>("Coin"));
                coin.volume = 0.3f;
                collection = Lib.Add<SFXCollection2D>("Sounds");
                flag = collection.flag_moveItRight = Lib.Sound(Lib.Add<Transform>("Flag"));
                highscore = collection.highScore_moveItRight = Lib.Sound(Lib.Add<Transform>("Highscore"));
                newCharacter = collection.newCharacter_moveItRight = Lib.Sound(Lib.Add<Transform>("NewCharacter"));
                collection.staircaseShots_moveItRight = new[] { Lib.Sound(Lib.Add<Transform>("Shot0")), Lib.Sound(Lib.Add<Transform>("Shot1")) };
                editor = Lib.Add<EditorPlayAudioSource>("Preview");
                preview = Lib.Sound(editor);
            });
            Engine.Frame();
            AudioSource[] pool = claire.audioSourcesPool;

            // Playing a source copies its clip and its volume (0.3) onto the first pooled source
            // and starts it.
            ClaireSFX.instance.PlayAudioClipFromAudioSource(coin);
            Assert.Same(coin.clip, pool[0].clip);
            Assert.Equal(0.3f, pool[0].volume);
            Assert.True(pool[0].isPlaying);
            // 100 samples at 100 Hz make a one-second clip.
            var jingle = AudioClip.Create("Jingle", 100, 1, 100, false);
            claire.PlayAudioClip(jingle, 0.5f, 1.2f);
            claire.PlayAudioClip(jingle, 0.7f, 1f);
            Assert.Same(jingle, pool[1].clip);
            // The second jingle went back to pool[0], taking its volume of 0.7.
            Assert.Equal(0.7f, pool[0].volume);

            Assert.True(ClaireSFX.TryPlayImportantSFX(flag, 10));
            // An equal priority (10) is refused while the flag is still playing.
            Assert.False(ClaireSFX.TryPlayImportantSFX(highscore, 10));
            // A higher priority (20) is accepted and stops the playing flag.
            Assert.True(ClaireSFX.TryPlayImportantSFX(newCharacter, 20));
            Assert.False(flag.isPlaying || highscore.isPlaying);
            Assert.True(newCharacter.isPlaying);
            // The Lib.Sound clips last one second, so after 1.1 seconds the new-character sound is
            // over and priority 10 is accepted again.
            Engine.RunSeconds(1.1f);
            Assert.True(ClaireSFX.TryPlayImportantSFX(flag, 10));

            // An index beyond the two staircase shots still plays the second one.
            collection.PlayStairCaseBallReflection(5);
            Assert.True(collection.staircaseShots_moveItRight[1].isPlaying);
            // The preview method is invoked by name as a message, and it plays the source on its
            // own object.
            Messages.Send(editor, "EditorPlayAudioSourceMethod", null);
            Assert.True(preview.isPlaying);
            Assert.Same(collection, SFXCollection2D.instance);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
