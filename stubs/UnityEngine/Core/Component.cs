// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): the component side of
// the object model; the lifecycle messages are run by UnityEngine.StandIn.Engine.
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectMine;
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;
        internal MessageTable messages;

        public GameObject gameObject { get { return gameObjectMine; } }
        public Transform transform { get { return gameObjectMine.transformMine; } }
        public override string name { get { return gameObjectMine.name; } set { gameObjectMine.name = value; } }
        public string tag { get { return gameObjectMine.tag; } set { gameObjectMine.tag = value; } }

        public bool CompareTag(string tag) { return gameObjectMine.tag == tag; }
        public T GetComponent<T>() { return gameObjectMine.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectMine.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectMine.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectMine.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledMine = true;

        public bool enabled
        {
            get { return enabledMine; }
            set
            {
                if (enabledMine == value) return;
                enabledMine = value;
                Engine.BehaviourEnabledChanged(this);
            }
        }

        internal void SetEnabledSilently(bool value) { enabledMine = value; }

        public bool isActiveAndEnabled { get { return enabledMine && !isDestroyed && gameObjectMine.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(routine); }
    }

    public class ScriptableObject : Object
    {
        internal bool enableCalled;

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            StandIn.Serialization.FillEmptyFields(so);
            // Inside Engine.BuildDeferred, Awake and OnEnable wait here until the build ends,
            // unlike Unity, which calls both during CreateInstance.
            Engine.ScriptableObjectCreated(so);
            return so;
        }
    }
}
