// Stand-in for the Unity engine: the player loop, the lifecycle messages, Destroy at the end of the frame
// and the log. The start (run/) and the tests drive it; it is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        static List<Object> deferred;
        static float fixedAccumulator;

        public static float FrameSeconds = 1f / 60f;
        public static readonly List<string> LogLines = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static Action<string> LogWriter = Console.WriteLine;

        /// <summary>Runs after the updates of each frame, before the end of the frame (physics contacts).</summary>
        public static event Action AfterUpdates;

        public static void Log(string line)
        {
            LogLines.Add(line);
            LogWriter?.Invoke(line);
        }

        public static void ReportException(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            Exceptions.Add(e);
            Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            return gameObjects.Where(g => !g.isDestroyed && !g.isPrefabAsset && !IsInPrefab(g)).ToArray();
        }

        static bool IsInPrefab(GameObject g)
        {
            for (Transform t = g.transformMine; t != null; t = t.parentMine) if (t.gameObject.isPrefabAsset) return true;
            return false;
        }

        internal static void RegisterGameObject(GameObject go) { gameObjects.Add(go); }

        /// <summary>Marks a built object as a prefab asset: never awake, never found, only copied by Instantiate.</summary>
        public static GameObject MarkAsPrefab(GameObject go)
        {
            go.isPrefabAsset = true;
            return go;
        }

        /// <summary>While building a scene, Awake and OnEnable wait until the whole scene is built, as when the engine loads one.</summary>
        public static void BuildDeferred(Action build)
        {
            bool outer = deferred == null;
            if (outer) deferred = new List<Object>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<Object> pending = deferred;
                    deferred = null;
                    foreach (Object o in pending)
                    {
                        if (o is ScriptableObject so) EnableScriptableObject(so);
                        else if (o is Component c && !c.isDestroyed && c.gameObjectMine.activeInHierarchy) Activate(c);
                    }
                }
            }
        }

        internal static Component AddComponentInternal(GameObject go, Type type)
        {
            return AddComponentInternal(go, type, true);
        }

        internal static Component AddComponentInternal(GameObject go, Type type, bool runLifecycle)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (go.GetComponent(req.m_Type0) == null) AddComponentInternal(go, req.m_Type0, runLifecycle);
            }
            Component c;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (go.transformMine != null && go.transformMine.GetType() == type) return go.transformMine;
                c = (Component)Activator.CreateInstance(type, true);
                c.gameObjectMine = go;
                ReplaceTransform(go, (Transform)c);
            }
            else
            {
                c = (Component)Activator.CreateInstance(type, true);
                c.gameObjectMine = go;
                go.components.Add(c);
            }
            c.messages = MessageTable.For(type);
            components.Add(c);
            Serialization.FillEmptyFields(c);
            if (runLifecycle)
            {
                if (deferred != null) deferred.Add(c);
                else if (go.activeInHierarchy) Activate(c);
            }
            return c;
        }

        static void ReplaceTransform(GameObject go, Transform t)
        {
            Transform old = go.transformMine;
            go.transformMine = t;
            if (old == null) { go.components.Insert(0, t); return; }
            t.localPositionMine = old.localPositionMine;
            t.localRotationMine = old.localRotationMine;
            t.localScaleMine = old.localScaleMine;
            t.parentMine = old.parentMine;
            if (old.parentMine != null) old.parentMine.children[old.parentMine.children.IndexOf(old)] = t;
            foreach (Transform child in old.children) { child.parentMine = t; t.children.Add(child); }
            old.children.Clear();
            go.components[go.components.IndexOf(old)] = t;
            old.isDestroyed = true;
        }

        internal static void ScriptableObjectCreated(ScriptableObject so)
        {
            if (deferred != null) deferred.Add(so);
            else EnableScriptableObject(so);
        }

        static void EnableScriptableObject(ScriptableObject so)
        {
            if (so.enableCalled) return;
            so.enableCalled = true;
            MessageTable table = MessageTable.For(so.GetType());
            Call(so, table.Awake);
            Call(so, table.OnEnable);
        }

        /// <summary>Awake (once), then OnEnable when enabled; the component is queued for Start.</summary>
        static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, c.messages.Awake);
            }
            if (c.isDestroyed || !c.gameObjectMine.activeInHierarchy) return;
            if (c is Behaviour b && !b.enabled) return;
            if (c.enableCalled) return;
            c.enableCalled = true;
            Call(c, c.messages.OnEnable);
            if (!c.started && !startQueue.Contains(c)) startQueue.Add(c);
        }

        static void Deactivate(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Call(c, c.messages.OnDisable);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefabAsset || IsInPrefab(go)) return;
            var nodes = new List<GameObject> { go };
            foreach (Transform child in go.transformMine.children.ToArray()) CollectActiveSelf(child.gameObject, nodes);
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.components.ToArray())
                {
                    if (c.isDestroyed) continue;
                    if (nowActive)
                    {
                        if (deferred != null) { if (!deferred.Contains(c)) deferred.Add(c); }
                        else if (node.activeInHierarchy) Activate(c);
                    }
                    else Deactivate(c);
                }
            }
        }

        static void CollectActiveSelf(GameObject go, List<GameObject> nodes)
        {
            if (!go.activeSelfMine || go.isDestroyed) return;
            nodes.Add(go);
            foreach (Transform child in go.transformMine.children.ToArray()) CollectActiveSelf(child.gameObject, nodes);
        }

        internal static void BehaviourEnabledChanged(Behaviour b)
        {
            if (b.isDestroyed || !b.gameObjectMine.activeInHierarchy) return;
            if (deferred != null) return;
            if (b.enabled) Activate(b);
            else Deactivate(b);
        }

        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception e)
            {
                ReportException(e);
                return null;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyAfter(Object obj, float seconds)
        {
            timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + seconds, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed) return;
            // A Transform passed here destroys its whole GameObject, unlike Unity, which refuses
            // to destroy a Transform and logs an error.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) DestroyGameObject(t.gameObject);
            else if (obj is Component c)
            {
                Deactivate(c);
                if (c.awoken) Call(c, c.messages.OnDestroy);
                c.isDestroyed = true;
                c.gameObjectMine.components.Remove(c);
                Coroutines.StopAll(c as MonoBehaviour);
            }
            else
            {
                // A destroyed ScriptableObject gets only OnDestroy here, unlike Unity, which calls
                // OnDisable on it first.
                if (obj is ScriptableObject so) Call(so, MessageTable.For(so.GetType()).OnDestroy);
                obj.isDestroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) HierarchyActiveChanged(go, false);
            DestroyHierarchy(go);
            Transform t = go.transformMine;
            if (t.parentMine != null) t.parentMine.children.Remove(t);
            t.parentMine = null;
        }

        static void DestroyHierarchy(GameObject go)
        {
            if (go.isDestroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) Call(c, c.messages.OnDestroy);
                c.isDestroyed = true;
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            }
            go.isDestroyed = true;
            foreach (Transform child in go.transformMine.children.ToArray()) DestroyHierarchy(child.gameObject);
        }

        /// <summary>Destroys every root object that the predicate selects, at once, with OnDisable and OnDestroy.</summary>
        internal static void DestroyRoots(Func<GameObject, bool> select)
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.isDestroyed && go.transformMine.parentMine == null && select(go)) DestroyNow(go);
            }
            Compact();
        }

        static void Compact()
        {
            gameObjects.RemoveAll(g => g.isDestroyed);
            components.RemoveAll(c => c.isDestroyed);
            startQueue.RemoveAll(c => c.isDestroyed);
        }

        /// <summary>Destroys every object and clears the engine's state: a fresh process for the next test.</summary>
        public static void Reset()
        {
            DestroyRoots(g => true);
            gameObjects.Clear();
            components.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            deferred = null;
            fixedAccumulator = 0f;
            Coroutines.Clear();
            SceneRegistry.Reset();
            Time.Reset();
            LogLines.Clear();
            Exceptions.Clear();
            ResetHooks?.Invoke();
        }

        /// <summary>Other parts of the stand-in clear their state here on Reset.</summary>
        public static event Action ResetHooks;

        public static void RunSeconds(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameSeconds);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameSeconds);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            // The number of fixed steps in one frame has no cap here, unlike Unity, which limits
            // the catch-up by Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                ForEachActive(m => m.FixedUpdate);
            }
            RunStarts();
            ForEachActive(m => m.Update);
            Coroutines.Run();
            ForEachActive(m => m.LateUpdate);
            AfterUpdates?.Invoke();
            EndOfFrame();
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                Component[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (Component c in batch)
                {
                    if (c.started || c.isDestroyed || !c.enableCalled) continue;
                    c.started = true;
                    object result = Call(c, c.messages.Start);
                    if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb) Coroutines.Start(mb, routine);
                }
            }
        }

        static void ForEachActive(Func<MessageTable, MethodInfo> pick)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = pick(c.messages);
                if (m == null || c.isDestroyed || !c.started || !c.enableCalled) continue;
                Call(c, m);
            }
        }

        internal static void ForEachLive(Action<Component> action)
        {
            foreach (Component c in components.ToArray()) if (!c.isDestroyed) action(c);
        }

        static void EndOfFrame()
        {
            foreach (var timed in timedDestroys.Where(p => p.Key <= Time.time).ToArray())
            {
                timedDestroys.Remove(timed);
                QueueDestroy(timed.Value);
            }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
            SceneRegistry.ProcessPending();
        }
    }
}
