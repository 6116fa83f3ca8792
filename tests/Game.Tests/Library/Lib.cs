using System.Linq;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using Assets.com.cyborgAssets.tweens;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests.Library
{
    // Builds the objects of the library tests as a scene holds them.
    static class Lib
    {
        public static T Add<T>(string name, Component parent = null) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        // Sets a serialized field, private ones too, as the inspector does.
        public static void Set(object target, string field, object value)
        {
            Serialization.SerializedFields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        }

        public static Camera MainCamera()
        {
            var cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            return cam;
        }

        // An audio source with a clip of the given length on the component's object.
        public static AudioSource Sound(Component on, float seconds = 1f)
        {
            var source = on.gameObject.AddComponent<AudioSource>();
            source.clip = AudioClip.Create(on.name, (int)(seconds * 100), 1, 100, false);
            return source;
        }

        // A ScaleUpDown pulsing the object between 1 and 1.1, as the overlays hold one.
        public static ScaleUpDown Pulse(Component on)
        {
            var pulse = on.gameObject.AddComponent<ScaleUpDown>();
            pulse.minScale = Vector3.one;
            pulse.maxScale = Vector3.one * 1.1f;
            return pulse;
        }

        // The scene's ManagersRefs with the tagged objects that its Awake looks up.
        public static ManagersRefs Managers()
        {
            var refs = Add<ManagersRefs>("Managers");
            refs.tag = "ManagersRefs";
            Add<Joystick>("Joystick").tag = "Joystick";
            Add<OneMethodGUIScoreUpCanvas>("KillScoreUp").tag = "KillScoreUPGUI";
            return refs;
        }

        // A ShowGUIFor on the owner's object showing a canvas child of it.
        public static ShowGUIFor Gui(Component owner)
        {
            var gui = owner.gameObject.AddComponent<ShowGUIFor>();
            gui.canvas = Add<Canvas>(owner.name + " Canvas", owner);
            return gui;
        }
    }
}
