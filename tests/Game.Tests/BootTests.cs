/*
 * Boots the game with the test options and checks three things: the init scene's start was logged,
 * build index 1 ended active with a 60-frame target, and nothing threw.
 */
using System.Linq;
using Game.Run;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootLoadsTheGameSceneThroughTheInitScene()
        {
            GameStart.Boot(TestGame.Options());

            Assert.Contains(Engine.LogLines, l => l.StartsWith("InitSceneManaber_Start"));
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
