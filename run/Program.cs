using System;
using UnityEngine.StandIn;

namespace Game.Run
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options = Options.Parse(args);
            GameStart.Boot(options);
            ScreenPrint.Print();
            foreach (string[] step in options.Steps)
            {
                Console.WriteLine("> " + string.Join(" ", step));
                GameStart.RunStep(step);
                ScreenPrint.Print();
            }
            return Engine.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
