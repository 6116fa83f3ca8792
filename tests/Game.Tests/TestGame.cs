using System;
using System.IO;
using Game.Run;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Options for a test's start: a fresh data folder of its own and no console output.</summary>
    public static class TestGame
    {
        public static Options Options(params string[] args)
        {
            Options o = Game.Run.Options.Parse(args);
            o.DataDir = Path.Combine(Path.GetTempPath(), "snake-tests", Guid.NewGuid().ToString("N"));
            UnityEngine.StandIn.Engine.LogWriter = null;
            return o;
        }

        /// <summary>Options for a later start of the program on the data folder of an earlier one.</summary>
        public static Options Again(Options earlier, params string[] args)
        {
            Options o = Options(args);
            o.DataDir = earlier.DataDir;
            return o;
        }

        /// <summary>A fresh engine with a data folder of its own and no console output, for a test that builds its objects itself.</summary>
        public static void Fresh()
        {
            UnityEngine.StandIn.Engine.Reset();
            GameStart.RestoreGameStatics();
            UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "snake-tests", Guid.NewGuid().ToString("N"));
            UnityEngine.StandIn.Engine.LogWriter = null;
        }
    }
}
