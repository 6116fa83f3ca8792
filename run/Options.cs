// The start's options (DESIGN.md, 'The start').
using System.Collections.Generic;

namespace Game.Run
{
    public sealed class Options
    {
        public int Seed = 1;
        public string Cohort = "";
        public string Ad = "watched";
        public string DataDir = "save";
        public bool Trailer;
        public readonly Dictionary<string, string> Remote = new Dictionary<string, string>();
        public readonly List<string[]> Steps = new List<string[]>();

        public static Options Parse(string[] args)
        {
            var o = new Options();
            var step = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                switch (a)
                {
                    case "--seed": o.Seed = int.Parse(args[++i]); continue;
                    case "--cohort": o.Cohort = args[++i]; continue;
                    case "--ad": o.Ad = args[++i]; continue;
                    case "--data": o.DataDir = args[++i]; continue;
                    case "--trailer": o.Trailer = true; continue;
                    case "--remote":
                        string[] kv = args[++i].Split('=', 2);
                        o.Remote[kv[0]] = kv.Length > 1 ? kv[1] : "";
                        continue;
                }
                if (IsStepName(a) && step.Count > 0)
                {
                    o.Steps.Add(step.ToArray());
                    step.Clear();
                }
                step.Add(a);
            }
            if (step.Count > 0) o.Steps.Add(step.ToArray());
            return o;
        }

        static bool IsStepName(string word)
        {
            switch (word)
            {
                case "wait": case "click": case "type": case "steer": case "tap": case "pause": case "press": return true;
                default: return false;
            }
        }
    }
}
