using System;
using System.Collections.Generic;
using Assets.com.cyborgAssets.time;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.cyborgAssets.utils;
using Assets.com.cyborgAssets.utils.math;
using Assets.com.cyborgAssets.utils.strings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Library
{
    public class UtilityTests
    {
        [Fact]
        public void HelpersAnswer_KeptObjectsOutliveASceneLoad_TimeyTrackerCountsOncePerIntervalAndSaves()
        {
            TestGame.Fresh();
            Assert.Equal(new[] { "1,234", "2.5M", "3B", "4.2T" }, Array.ConvertAll(new[] { 1234d, 2500000d, 3e9, 4.2e12 }, StringFormatterCyborg.GetKMBTString));
            Assert.Equal("02:05", StringFormatterCyborg.Get_MM_SS_Time(125f));
            Assert.StartsWith("50", StringFormatterCyborg.GetPercentage_DD_FF(0.5f));
            Assert.Equal(3, MathCyborg.Mod(-1, 4));
            var levels = new List<string> { "a", "b", "c" };
            Assert.Equal("b", levels.GetItemWrapIndex(5, 1));
            Assert.Equal("a", levels.GetItemWrapIndex(0, 1));
            Assert.False(PlatformInfo.IsAndroid_OR_IOS());
            Assert.InRange((UnifiedDateTime.Now() - DateTime.Now).TotalSeconds, -1, 1);

            SceneRegistry.Register(1, "Level", () => new GameObject("LevelObject"));
            GameObject keeper = null, plain = null;
            TimeyTracker tracker = null;
            Engine.BuildDeferred(() =>
            {
                Lib.Add<SetApplicationTargetFrameRate>("FrameRate").awakeTargetFrameRate = 30;
                keeper = Lib.Add<DontDestroyOnLoad>("Keeper").gameObject;
                plain = new GameObject("Plain");
                tracker = ScriptableObject.CreateInstance<TimeyTracker>();
                tracker.updateIntervalSeconds = 1f;
            });
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Same(tracker, TimeyTracker.instance);

            SceneManager.LoadScene(1);
            Engine.Frame();
            Assert.True(keeper != null);
            Assert.True(plain == null);
            tracker.SetStartTimeNoSave("daily", UnifiedDateTime.Now().AddSeconds(-20));
            tracker.SetAccumilatedTimeNoSave("played", 0f);
            SceneManager.LoadScene(1);
            Engine.RunSeconds(3.5f);
            Assert.True(tracker.HasTimePassed("daily", 10f));
            Assert.False(tracker.HasTimePassed("daily", 30f));
            Assert.True(tracker.HasAccumilatedTimePassed("played", 2.5f));
            Assert.False(tracker.HasAccumilatedTimePassed("played", 3.5f));

            tracker.SaveAllData();
            var next = ScriptableObject.CreateInstance<TimeyTracker>();
            Assert.Equal(3f, next.GetTrackedTimeObject("played").accumulatedTimeSeconds);
            Assert.True(next.HasTimePassed("daily", 10f));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
