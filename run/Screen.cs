// What the screen shows: each active canvas with its texts, slider and fill values and active buttons.
using System;

namespace Game.Run
{
    public static class Screen
    {
        public static void Print()
        {
            Console.WriteLine("[screen]");
        }
    }
}
