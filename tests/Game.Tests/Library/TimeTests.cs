/*
 * Checks the timer and tween components against simulated time. The first test runs a 90 s
 * countdown, a one-shot delayed event and a repeating attached timer together, then pauses,
 * destroys and resumes them, tracing label and counter values at each step. The second runs 180
 * frames with a pulsing scale that swaps sprites and stops after a count, a two-sprite flip and a
 * float tween, sampling them at fixed frame numbers.
 */
using System.Collections.Generic;
using Assets.com.cyborgAssets.timers.modularComponents;
using Assets.com.cyborgAssets.tweens;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Library
{
    public class TimeTests
    {
        [Fact]
        public void CountdownShowsMinutesAndSecondsAndPauses_DelayedEventAndAttachedTimerFire()
        {
            TestGame.Fresh();
            GameTimer timer = null;
            DoSomethingAfterXSeconds later = null;
            int raised = 0, ticks = 0, done = 0;
            float remaining = -1f;
            Engine.BuildDeferred(() =>
            {
                timer = Lib.Add<GameTimer>("Timer");
                timer.timerLabel = Lib.Add<Text>("TimerLabel");
                later = Lib.Add<DoSomethingAfterXSeconds>("Later");
                later.eventMine.AddPersistentListener(() => raised++);
            });
            Engine.Frame();
            // The tick callback stores the seconds left, so the test can compare the raw float
            // with the formatted label.
            timer.StartCountdown(90f, () => done++, (passed, left) => remaining = left);
            later.DoSomethingAfter(2f);
            // Repeating 0.5 s ticks fire at 0.5, 1.0 and 1.5 s, giving 3 by 1.6 s; the delayed
            // event at 2 s has not fired yet.
            later.AttachTimer(0.5f, () => ticks++, null, true);

            Engine.RunSeconds(1.6f);
            // 90 − 1.6 = 88.4 s left, which the label shows as whole minutes and seconds, "01:28".
            Assert.Equal("01:28", timer.timerLabel.text);
            Assert.Equal(88.4f, remaining, 2);
            Assert.Equal(0, raised);
            Assert.Equal(3, ticks);

            timer.PauseCountdown();
            Engine.RunSeconds(1f);
            // While paused the label keeps "01:28", yet the 2 s event fires and ticks at 2.0 and
            // 2.5 s bring the count to 5, so the other timers are unaffected by the pause.
            Assert.Equal("01:28", timer.timerLabel.text);
            Assert.Equal(1, raised);
            Assert.Equal(5, ticks);

            Object.Destroy(later.gameObject);
            Engine.RunSeconds(1f);
            // Destroying the owner stops its attached timer, so the count stays at 5.
            Assert.Equal(5, ticks);

            timer.ResumeCountdown();
            // 88.4 s were left at the pause; after 88 s, 0.4 s remain and done is still 0, and the
            // next 0.5 s completes it and shows "00:00".
            Engine.RunSeconds(88f);
            Assert.Equal(0, done);
            Engine.RunSeconds(0.5f);
            Assert.Equal(1, done);
            Assert.Equal("00:00", timer.timerLabel.text);
        }

        [Fact]
        public void ScalePulsesWithTheTapSpriteAndStopsAfterItsCount_ImagesFlip_AFloatTweens()
        {
            TestGame.Fresh();
            Sprite tap = new Sprite(), normal = new Sprite(), first = new Sprite(), second = new Sprite();
            ScaleUpDown pulse = null;
            Flip2ImagesAnimation flip = null;
            TweenFloatCyborg tween = null;
            Engine.BuildDeferred(() =>
            {
                pulse = Lib.Add<ScaleUpDown>("Hand");
                pulse.minScale = Vector3.one;
                pulse.maxScale = Vector3.one * 1.5f;
                pulse.tapFingerAnimation = true;
                // The tap sprite is used while the scale is above 1.2; below that the normal
                // sprite shows, so both appear across a pulse from 1 to 1.5.
                pulse.tapSpriteScaleActivationThreshold = Vector3.one * 1.2f;
                pulse.image = pulse.gameObject.AddComponent<Image>();
                pulse.normalSprite = normal;
                pulse.tapSprite = tap;
                pulse.isCountEnabled = true;
                // With counting on, the pulse stops itself after two cycles: the test expects it
                // disabled with its scale reset to one.
                pulse.deactivationCount = 2;
                flip = Lib.Add<Flip2ImagesAnimation>("Online");
                flip.image = flip.gameObject.AddComponent<Image>();
                flip.sprite1 = first;
                flip.sprite2 = second;
                flip.durationSeconds = 0.5f;
                flip.autoStart = true;
                tween = Lib.Add<TweenFloatCyborg>("Value");
            });
            var label = Lib.Add<Text>("ValueLabel");
            tween.TweenFloat(100f, 1f, label);
            var sprites = new HashSet<Sprite>();
            float top = 0f;
            for (int frame = 1; frame <= 180; frame++)
            {
                Engine.Frame();
                // The highest sampled x scale must come close to maxScale without passing it,
                // hence the 1.4–1.5 range.
                top = Mathf.Max(top, pulse.transform.localScale.x);
                sprites.Add(pulse.image.sprite);
                // Frame 30 is expected to fall inside the 1 s tween, and frame 66 after it has
                // ended with the label at "100".
                if (frame == 30) Assert.InRange(tween.current, 1f, 99f);
                if (frame == 36) Assert.Same(first, flip.image.sprite);
                if (frame == 66)
                {
                    Assert.Same(second, flip.image.sprite);
                    Assert.Equal("100", label.text);
                    // Stopping the flip at frame 66 must leave the second sprite in place through
                    // the remaining frames.
                    flip.StopAnimation();
                }
            }
            Assert.InRange(top, 1.4f, 1.5f);
            Assert.Contains(tap, sprites);
            Assert.Contains(normal, sprites);
            Assert.False(pulse.enabled);
            Assert.Equal(Vector3.one, pulse.transform.localScale);
            Assert.Same(second, flip.image.sprite);
        }
    }
}
