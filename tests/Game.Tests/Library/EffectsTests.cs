using System;
using System.Collections.Generic;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.DalteNo.boxHit.vfx;
using Assets.com.DalteNo.moveItRight.player;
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
            window.gameObject.SetActive(false);
            Engine.Frame();

            vfx.PunchScoreMoveItRight(label);
            vfx.ShakeCameraMoveItRightLoss();
            vfx.Rotate_SnakeIO(head, 30f);
            vfx.RotateInfinitely(car, 0.16f);
            vfx.PunchScaleKeepVolume_Lock_SnakerIO(ball);
            Engine.RunSeconds(0.05f);
            vfx.PunchScaleKeepVolume_Lock_SnakerIO(ball);
            Engine.RunSeconds(0.05f);
            Assert.True(label.localScale.x > 1.1f);
            Assert.NotEqual(Vector3.zero, cam.transform.position);
            Assert.True(ball.localScale.x > 1.05f && ball.localScale.y < 0.95f);
            Engine.RunSeconds(0.3f);
            Assert.Equal(Vector3.one, label.localScale);
            Assert.Equal(Vector3.zero, cam.transform.position);
            Assert.Equal(Vector3.one, ball.localScale);
            Assert.Equal(30f, head.localEulerAngles.x, 1);
            Assert.Equal(0f, Mathf.DeltaAngle(car.eulerAngles.z, 270f), 1);

            int middle = 0, end = 0;
            float peak = 0f;
            oneMethod.MovePunchScaleAndMoveBackCenter(coin, () => { middle++; peak = coin.localScale.x; }, () => end++);
            OneMethodVFX.ShowObjectByScale(window, true);
            Engine.RunSeconds(0.6f);
            Assert.Equal(new Vector3(0f, 0f, 10f), coin.position);
            Assert.True(window.gameObject.activeSelf);
            Engine.RunSeconds(1f);
            Assert.Equal(1, middle);
            Assert.Equal(1.4f, peak, 3);
            Assert.Equal(1, end);
            Assert.Equal(new Vector3(3f, 0f, 0f), coin.position);
            Assert.Equal(Vector3.one, coin.localScale);
            OneMethodVFX.HideObjectByScale(window, true);
            Engine.RunSeconds(0.3f);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(Vector3.one, window.localScale);

            var scored = new List<int>();
            Action<int> onScored = scored.Add;
            PerfectScoreModule.OnPlayerScoredPoints += onScored;
            PerfectScoreModule.ResetPointsToAdd();
            PerfectScoreModule.maxPerfectScore = 3;
            try
            {
                var paddleRight = new Vector3(5f, 0f, 0f);
                for (int i = 0; i < 3; i++) PerfectScoreModule.GetPointsToAddTopRight(new Vector3(4.9f, 1f, 0f), paddleRight, 0.2f);
                PerfectScoreModule.GetPointsToAddTopLeft(new Vector3(2f, 1f, 0f), Vector3.zero, 0.2f);
                Assert.Equal(new[] { 2, 3, 3, 1 }, scored);
            }
            finally
            {
                PerfectScoreModule.OnPlayerScoredPoints -= onScored;
                PerfectScoreModule.maxPerfectScore = 10;
            }
            Assert.Empty(Engine.Exceptions);
        }
    }
}
