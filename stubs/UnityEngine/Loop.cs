// Stand-in for the Unity engine: plain replacement of UnityEngine's player loop, coroutines, time, input and resources, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// Host-only: runs the game one frame of 1/60 s at a time.
public static class Engine
{
    internal static readonly List<GameObject> live = new();
    static readonly Dictionary<string, Object> prefabs = new();
    static readonly Dictionary<string, Action> scenes = new();
    static readonly List<(Object obj, float at)> destroyQueue = new();
    static readonly List<Coroutine> coroutines = new();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new();
    static int prefabDepth, frameCount;
    static bool inFrame;
    static string pendingScene;
    internal static string activeScene = "";
    internal static float time => frameCount / 60f;

    public static IReadOnlyList<GameObject> Objects => live.ToArray();

    public static void AddScene(string name, Action build) => scenes[name] = build;

    public static GameObject Prefab(string resourcePath, Func<GameObject> build)
    {
        prefabDepth++;
        try { return (GameObject)(prefabs[resourcePath] = build()); }
        finally { prefabDepth--; }
    }

    public static void Frame()
    {
        inFrame = true;
        try
        {
            Input.Advance();
            foreach (var mb in Behaviours(false))
                if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame on its own fixed timestep.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            RunCoroutines();
            Each("LateUpdate");
            RunDestroys();
        }
        finally { inFrame = false; }
        string scene = pendingScene;
        pendingScene = null;
        if (scene != null) Load(scene);
        frameCount++;
    }

    public static void Reset()
    {
        foreach (var go in live.ToArray()) Drop(go);
        prefabs.Clear(); scenes.Clear(); destroyQueue.Clear(); coroutines.Clear();
        pendingScene = null; activeScene = ""; frameCount = prefabDepth = 0;
        Input.SetHeld();
        Input.Advance();
        Input.Advance();
        Application.QuitRequested = false;
        AudioSource.Played.Clear();
        Physics.Reset();
    }

    internal static void Register(GameObject go)
    {
        go.live = prefabDepth == 0;
        if (go.live) live.Add(go);
    }

    internal static Object LoadResource(string path) => prefabs.TryGetValue(path, out var o) && o != null ? o : null;

    internal static void LoadScene(string name)
    {
        if (inFrame) pendingScene = name;
        else Load(name);
    }

    static void Load(string name)
    {
        if (!scenes.TryGetValue(name, out var build)) { Debug.Log("Error: scene '" + name + "' was not added with Engine.AddScene."); return; }
        foreach (var go in live.ToArray()) DestroyNow(go);
        destroyQueue.RemoveAll(d => d.obj.destroyed);
        activeScene = name;
        build();
    }

    // Messages, found by name from the most derived type up, whatever their visibility.

    static bool Runs(MonoBehaviour mb) => mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;

    static List<MonoBehaviour> Behaviours(bool started) => live.ToArray().Where(g => g.activeInHierarchy)
        .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.awoken && mb.started == started && mb.enabled).ToList();

    static void Each(string message) { foreach (var mb in Behaviours(true)) if (Runs(mb)) Send(mb, message); }

    internal static void Send(MonoBehaviour mb, string message, object arg = null)
    {
        if (!messages.TryGetValue((mb.GetType(), message), out var m))
        {
            for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && !x.IsGenericMethodDefinition && Fits(x.GetParameters()));
            messages[(mb.GetType(), message)] = m;
        }
        if (m == null) return;
        try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
    }

    static bool Fits(ParameterInfo[] p) => p.Length == 0 || (p.Length == 1 && p[0].ParameterType == typeof(Collision));

    internal static void Awake(MonoBehaviour mb)
    {
        if (mb.awoken || !mb.gameObject.live || !mb.gameObject.activeInHierarchy) return;
        mb.awoken = true;
        Send(mb, "Awake");
    }

    internal static void AwakeTree(GameObject go)
    {
        if (!go.live || !go.activeInHierarchy) return;
        foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Awake(mb);
        foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
    }

    // Destroy

    internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, time + delay));

    static void RunDestroys()
    {
        List<(Object obj, float at)> due;
        while ((due = destroyQueue.Where(d => d.at <= time + 1e-4f).ToList()).Count > 0)
        {
            destroyQueue.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.obj);
        }
    }

    static void DestroyNow(Object o)
    {
        if (o.destroyed) return;
        if (o is GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            Drop(go);
        }
        else if (o is Component c && !(c is Transform))
        {
            if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
            c.destroyed = true;
            c.gameObject?.components.Remove(c);
        }
        else if (!(o is Component)) o.destroyed = true;
        coroutines.RemoveAll(co => co.owner.destroyed);
    }

    static void Drop(GameObject go)
    {
        foreach (var c in go.components) c.destroyed = true;
        go.destroyed = true;
        go.live = false;
        live.Remove(go);
        go.transform.Link(null);
    }

    // Coroutines

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        var co = new Coroutine { owner = owner, routine = routine ?? throw new ArgumentNullException(nameof(routine)) };
        coroutines.Add(co);
        Step(co);
        return co;
    }

    internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
    {
        foreach (var co in coroutines.ToArray()) if (co.owner == owner && which(co)) Finish(co);
    }

    static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

    // A coroutine does not advance while its object is inactive, nor twice in one frame.
    static void RunCoroutines()
    {
        // Unity stops a coroutine for good when its object is deactivated; here it only waits and
        // resumes once the object is active again.
        foreach (var co in coroutines.ToArray())
        {
            GameObject go = co.owner.gameObject;
            if (co.owner.destroyed || go == null || go.destroyed) Finish(co);
            else if (!co.done && co.lastFrame != frameCount && go.activeInHierarchy && time + 1e-4f >= co.resumeAt) Step(co);
        }
    }

    // Runs the coroutine up to its next yield.
    static void Step(Coroutine co)
    {
        if (inFrame) co.lastFrame = frameCount;
        bool more;
        try { more = co.routine.MoveNext(); }
        catch (Exception e) { Debug.LogException(e); Finish(co); return; }
        // Only WaitForSeconds sets a wait here: any other yielded value, null or a Coroutine
        // included, resumes next frame, whereas Unity waits for a yielded Coroutine to finish.
        if (!more) Finish(co);
        else if (co.routine.Current is WaitForSeconds w) co.resumeAt = time + w.seconds;
    }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float resumeAt;
    internal int lastFrame = -1;
    internal bool done;
    internal Coroutine() { }
}

public static class Time
{
    /// <summary>
    /// Always 1/60 s, unlike Unity, which measures the real length of each frame.
    /// </summary>
    public static float deltaTime => 1f / 60f;
    public static float fixedDeltaTime => 1f / 60f;
    public static float time => Engine.time;
}

public static class Input
{
    static HashSet<string> held = new(), now = new(), before = new();

    /// Host-only: the keys (Unity names, "mouse0" for the left button) held from the next frame on.
    public static void SetHeld(params string[] names) => held = new HashSet<string>(names.Select(n => n.ToLowerInvariant()));
    internal static void Advance() { before = now; now = new HashSet<string>(held); }

    /// <summary>
    /// A name that is not held gives false, unknown names included, where Unity throws an
    /// ArgumentException for a key name it does not know.
    /// </summary>
    public static bool GetKey(string name) => now.Contains(name);
    public static bool GetKeyDown(string name) => now.Contains(name) && !before.Contains(name);
    public static bool GetMouseButton(int button) => GetKey("mouse" + button);
}

public static class Resources
{
    /// <summary>
    /// Finds only objects registered by Engine.Prefab under that path, not assets in Resources
    /// folders as in Unity.
    /// </summary>
    public static Object Load(string path) => Engine.LoadResource(path);
    public static T Load<T>(string path) where T : Object => Load(path) as T;
}
