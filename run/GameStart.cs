// The start: plays the engine's part. Registers the build's scenes, runs the player loop, delivers the
// player's input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Game.Run
{
    public static class GameStart
    {
        static Joystick heldJoystick;

        static GameStart()
        {
            AndroidJavaObject.Called += AnswerPhoneCall;
        }

        /// <summary>The phone's side of the activity: to showVideo it plays the rewarded ad (as --ad sets) and sends
        /// how it ended to the game manager's object.</summary>
        static void AnswerPhoneCall(string method, object[] args)
        {
            if (method != "showVideo") return;
            VoodooSauce.ShowRewardedVideo(watched => GameObject.Find("GameManager").SendMessage(watched ? "watchVideoSuccess" : "watchVideoFailed"), "showVideo");
        }

        /// <summary>A fresh engine, the options applied, scene 0 loaded and one second run.</summary>
        public static void Boot(Options options)
        {
            Engine.Reset();
            RestoreGameStatics();
            heldJoystick = null;
            Application.persistentDataPath = options.DataDir;
            UnityEngine.Random.InitState(options.Seed);
            VoodooSauce.Cohort = options.Cohort;
            VoodooSauce.RewardedAdAvailable = options.Ad != "none";
            VoodooSauce.RewardedAdWatched = options.Ad == "watched";
            foreach (var remote in options.Remote) RemoteSettings.Set(remote.Key, remote.Value);
            Trailer.Enabled = options.Trailer;
            SceneRegistry.Register(0, "InitScene", InitScene.Build);
            SceneRegistry.Register(1, "GameScene", GameScene.Build);
            SceneRegistry.LoadNow(0);
            Engine.RunSeconds(1f);
        }

        /// <summary>The game's static fields back at their first values at each boot, as in a fresh process (tests
        /// boot many times in one); the first call, before any game code runs, keeps those values.</summary>
        public static void RestoreGameStatics() { GameStatics.Restore(); }

        static class GameStatics
        {
            static List<KeyValuePair<FieldInfo, object>> initial;

            public static void Restore()
            {
                if (initial == null)
                {
                    initial = new List<KeyValuePair<FieldInfo, object>>();
                    foreach (Type t in typeof(Assets.com.DalteNo.snakeIO.managers.InitSceneManaber).Assembly.GetTypes())
                    {
                        if (t.ContainsGenericParameters) continue;
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                        }
                    }
                    return;
                }
                foreach (var field in initial) field.Key.SetValue(null, field.Value);
            }
        }

        public static void RunStep(string[] step)
        {
            switch (step[0])
            {
                case "wait": Engine.RunSeconds(Number(step[1])); break;
                case "click": Click(step[1]); break;
                case "type": TypeText(step[1], string.Join(" ", step.Skip(2))); break;
                case "tap": Tap(); break;
                case "steer": Steer(Number(step[1]), Number(step[2])); break;
                case "pause":
                    Messages.Broadcast("OnApplicationPause", true);
                    Messages.Broadcast("OnApplicationPause", false);
                    Engine.Frame();
                    break;
                case "press": Press(step[1], step[2], step.Skip(3).ToArray()); break;
                default: throw new ArgumentException("Unknown step: " + string.Join(" ", step));
            }
        }

        static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>Presses the active, interactable button whose object is named so, then runs a frame.</summary>
        static void Click(string name)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && b.enabled);
            if (button == null) Engine.Log("click: no active, interactable button named " + name);
            else button.onClick.Invoke();
            Engine.Frame();
        }

        /// <summary>Calls the [EditorButton] method of a component on the active object named so, as the inspector's
        /// button does: the arguments converted to the parameters' types, the defaults for those not given. Then runs
        /// a frame.</summary>
        static void Press(string objectName, string methodName, string[] args)
        {
            GameObject go = GameObject.Find(objectName);
            Component target = null;
            MethodInfo method = null;
            foreach (Component c in go != null ? go.GetComponents<Component>() : new Component[0])
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(EditorButtonAttribute), false));
                }
                if (method != null) { target = c; break; }
            }
            if (method == null) Engine.Log("press: no [EditorButton] method " + methodName + " on an active object named " + objectName);
            else
            {
                ParameterInfo[] ps = method.GetParameters();
                var values = new object[ps.Length];
                bool converted = true;
                for (int i = 0; i < ps.Length && converted; i++)
                {
                    Type type = ps[i].ParameterType;
                    try
                    {
                        if (i < args.Length) values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, System.Globalization.CultureInfo.InvariantCulture);
                        else values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (type.IsValueType ? Activator.CreateInstance(type) : null);
                    }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
                    {
                        Engine.Log("press: " + args[i] + " is not a " + type.Name + " for " + ps[i].Name + " of " + methodName);
                        converted = false;
                    }
                }
                if (converted) Deliver(() => method.Invoke(target, values));
            }
            Engine.Frame();
        }

        /// <summary>Enters the text in the active input field named so and ends the edit, then runs a frame.</summary>
        static void TypeText(string name, string text)
        {
            InputField field = UnityEngine.Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.name == name && f.interactable && f.enabled);
            if (field == null) Engine.Log("type: no active input field named " + name);
            else
            {
                field.text = text;
                field.onEndEdit.Invoke(text);
            }
            Engine.Frame();
        }

        /// <summary>A finger down for one frame and up for the next in the middle of the screen, through Input and the
        /// pointer handlers of the active UI (the joystick aside: a tap doesn't steer).</summary>
        static void Tap()
        {
            var middle = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            var data = new PointerEventData(null) { position = middle };
            Input.SetPointer(true, middle);
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>()) Deliver(() => h.OnPointerDown(data));
            Engine.Frame();
            Input.SetPointer(false, middle);
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>()) Deliver(() => h.OnPointerUp(data));
            Engine.Frame();
        }

        static void Deliver(Action call)
        {
            try { call(); }
            catch (Exception e) { Engine.ReportException(e); }
        }

        /// <summary>The enabled handlers that the event system reaches: a pointer on a shown canvas (on an active object,
        /// every canvas above it enabled) goes to the handlers of the objects under it and, up the hierarchy, above it.</summary>
        static T[] Handlers<T>()
        {
            return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
                .Where(m => m.enabled && !(m is Joystick) && (OnShownCanvas(m.transform) || m.GetComponentsInChildren<Canvas>().Any(c => OnShownCanvas(c.transform))))
                .OfType<T>().ToArray();
        }

        static bool OnShownCanvas(Transform t)
        {
            bool under = false;
            for (; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas == null) continue;
                if (!canvas.enabled) return false;
                under = true;
            }
            return under;
        }

        /// <summary>Holds the joystick toward the world direction (x, z) as the main camera shows it, with a finger that
        /// Input sees down from the first hold; (0, 0) lets go and lifts it.
        /// The game turns the stick's (h, v) into camera.right * h + camera.forward * v on the ground, so the screen
        /// direction is solved from those two axes.</summary>
        static void Steer(float x, float z)
        {
            if (x == 0f && z == 0f)
            {
                if (heldJoystick != null) heldJoystick.OnPointerUp(new PointerEventData(null));
                heldJoystick = null;
                Input.SetPointer(false, Vector2.zero);
                Engine.Frame();
                return;
            }
            GameObject tagged = GameObject.FindGameObjectWithTag("Joystick");
            Joystick joystick = tagged != null ? tagged.GetComponent<Joystick>() : UnityEngine.Object.FindObjectOfType<Joystick>();
            if (joystick == null)
            {
                Engine.Log("steer: no active joystick");
                return;
            }
            Vector2 centre = joystick.transform.position;
            if (heldJoystick != joystick)
            {
                joystick.OnPointerDown(new PointerEventData(null) { position = centre });
                heldJoystick = joystick;
                Input.SetPointer(true, centre);
            }
            var screenDir = new Vector2(x, z);
            Camera cam = Camera.main;
            if (cam != null)
            {
                Vector3 r = cam.transform.right, f = cam.transform.forward;
                float det = r.x * f.z - f.x * r.z;
                if (Mathf.Abs(det) > 1e-4f) screenDir = new Vector2((x * f.z - f.x * z) / det, (r.x * z - x * r.z) / det);
            }
            joystick.OnDrag(new PointerEventData(null) { position = centre + screenDir.normalized * joystick.handleRange });
            Engine.Frame();
        }
    }
}
