// The start: plays the engine's part. Registers the build's scenes, runs the player loop, delivers the
// player's input and prints what the screen shows.
using System;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Run
{
    public static class GameStart
    {
        /// <summary>A fresh engine, the options applied, scene 0 loaded and one second run.</summary>
        public static void Boot(Options options)
        {
            Engine.Reset();
            Application.persistentDataPath = options.DataDir;
            UnityEngine.Random.InitState(options.Seed);
            SceneRegistry.Register(0, "InitScene", InitScene.Build);
            SceneRegistry.Register(1, "GameScene", GameScene.Build);
            SceneRegistry.LoadNow(0);
            Engine.RunSeconds(1f);
        }

        public static void RunStep(string[] step)
        {
            switch (step[0])
            {
                case "wait": Engine.RunSeconds(float.Parse(step[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                default: throw new ArgumentException("Unknown step: " + string.Join(" ", step));
            }
        }
    }
}
