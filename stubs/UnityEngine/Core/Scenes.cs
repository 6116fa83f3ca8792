// Stand-in for the Unity engine (UnityEngine.SceneManagement): the build's scenes, registered by the start
// as builders; LoadScene clears every root object but those kept with DontDestroyOnLoad and runs the builder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handleMine;
        internal SceneRegistry.Loaded loaded;

        public int buildIndex { get { return loaded?.buildIndex ?? -1; } }
        public bool IsValid() { return loaded != null; }

        public override bool Equals(object obj) { return obj is Scene s && s.handleMine == handleMine; }
        public override int GetHashCode() { return handleMine; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() { return SceneRegistry.SceneFor(SceneRegistry.ActiveHandle); }
        public static Scene GetSceneByName(string name)
        {
            var l = SceneRegistry.loadedScenes.LastOrDefault(s => s.isLoaded && s.name == name);
            return l == null ? default(Scene) : SceneRegistry.SceneFor(l.handle);
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { SceneRegistry.Queue(SceneRegistry.ByIndex(sceneBuildIndex), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return SceneRegistry.Queue(SceneRegistry.ByName(sceneName), mode); }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return SceneRegistry.QueueUnload(s => s.name == sceneName); }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }
        internal static void RaiseUnloaded(Scene scene) { sceneUnloaded?.Invoke(scene); }
        internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.StandIn
{
    using UnityEngine.SceneManagement;

    public static partial class SceneRegistry
    {
        internal sealed class Builder { public int buildIndex; public string name; public Action build; }
        internal sealed class Loaded { public int handle; public int buildIndex; public string name; public bool isLoaded; }
        sealed class Request { public Builder builder; public LoadSceneMode mode; public Func<Loaded, bool> unload; public AsyncOperation op; }

        public const int DontDestroyOnLoadHandle = -1;
        internal static readonly List<Builder> builders = new List<Builder>();
        internal static readonly List<Loaded> loadedScenes = new List<Loaded>();
        static readonly List<Request> requests = new List<Request>();
        static int nextHandle = 1;
        public static int ActiveHandle { get; internal set; }

        /// <summary>Registers the builder of a scene of the build, as the build settings list it.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            builders.RemoveAll(b => b.buildIndex == buildIndex);
            builders.Add(new Builder { buildIndex = buildIndex, name = name, build = build });
        }

        internal static Builder ByIndex(int index)
        {
            // A build index that is not registered throws an ArgumentException here, while Unity's
            // scene loading logs an error and loads nothing.
            return builders.FirstOrDefault(b => b.buildIndex == index) ?? throw new ArgumentException("Scene with build index " + index + " is not in the build.");
        }

        internal static Builder ByName(string name)
        {
            // An unknown scene name throws here, while Unity logs an error instead of throwing.
            return builders.FirstOrDefault(b => b.name == name) ?? throw new ArgumentException("Scene '" + name + "' is not in the build.");
        }

        internal static Scene SceneFor(int handle)
        {
            return new Scene { handleMine = handle, loaded = loadedScenes.FirstOrDefault(s => s.handle == handle) };
        }

        internal static AsyncOperation Queue(Builder builder, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            requests.Add(new Request { builder = builder, mode = mode, op = op });
            return op;
        }

        internal static AsyncOperation QueueUnload(Func<Loaded, bool> which)
        {
            var op = new AsyncOperation();
            requests.Add(new Request { unload = which, op = op });
            return op;
        }

        /// <summary>Loads a scene now, as the start does for the first scene.</summary>
        public static void LoadNow(int buildIndex)
        {
            Load(ByIndex(buildIndex), LoadSceneMode.Single);
        }

        internal static void ProcessPending()
        {
            while (requests.Count > 0)
            {
                Request r = requests[0];
                requests.RemoveAt(0);
                if (r.unload != null) Unload(r.unload);
                else Load(r.builder, r.mode);
                r.op.Complete();
            }
        }

        static void Load(Builder builder, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Loaded old in loadedScenes.Where(s => s.isLoaded).ToArray())
                {
                    old.isLoaded = false;
                    // Handlers run here before the old scene's objects are destroyed, so they
                    // still see them alive, while Unity raises sceneUnloaded only once the scene
                    // has been unloaded.
                    SceneManager.RaiseUnloaded(SceneFor(old.handle));
                }
                Engine.DestroyRoots(g => g.sceneHandle != DontDestroyOnLoadHandle);
                loadedScenes.RemoveAll(s => !s.isLoaded);
                Time.SceneLoaded();
            }
            var loaded = new Loaded { handle = nextHandle++, buildIndex = builder.buildIndex, name = builder.name, isLoaded = true };
            loadedScenes.Add(loaded);
            int previousActive = ActiveHandle;
            ActiveHandle = loaded.handle;
            Engine.BuildDeferred(builder.build);
            if (mode == LoadSceneMode.Additive && previousActive != 0 && loadedScenes.Any(s => s.handle == previousActive && s.isLoaded)) ActiveHandle = previousActive;
            SceneManager.RaiseLoaded(SceneFor(loaded.handle), mode);
        }

        static void Unload(Func<Loaded, bool> which)
        {
            Loaded l = loadedScenes.FirstOrDefault(s => s.isLoaded && which(s));
            if (l == null) return;
            l.isLoaded = false;
            Engine.DestroyRoots(g => g.sceneHandle == l.handle);
            if (ActiveHandle == l.handle) ActiveHandle = loadedScenes.FirstOrDefault(s => s.isLoaded)?.handle ?? 0;
            SceneManager.RaiseUnloaded(SceneFor(l.handle));
        }

        internal static void Reset()
        {
            requests.Clear();
            loadedScenes.Clear();
            ActiveHandle = 0;
            SceneManager.ClearEvents();
        }
    }
}
