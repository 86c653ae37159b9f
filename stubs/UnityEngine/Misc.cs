// Stand-in for the Unity engine: plain replacement of UnityEngine's logging, application, rendering, animation and audio classes, not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogException(Exception e)
    {
        string top = e.StackTrace?.Split('\n')[0].Trim();
        Console.WriteLine(e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(top) ? "" : " (" + top + ")"));
    }
}

public static class Application
{
    static string dataPath;

    /// Defaults to <config folder>/unity3d/MechGame; the host may set another folder.
    public static string persistentDataPath
    {
        get
        {
            string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "MechGame");
            Directory.CreateDirectory(path);
            return path;
        }
        set => dataPath = value;
    }

    /// Host-only: set by Quit.
    public static bool QuitRequested { get; set; }
    /// <summary>
    /// Only sets the flag; unlike Unity, nothing closes and frames run on until the host stops.
    /// </summary>
    public static void Quit() => QuitRequested = true;
}

public class Material : Object
{
    public Material(string name) { this.name = name; }
}

public class Renderer : Component
{
    public Material material { get; set; }
}

public class Camera : Behaviour { }

public class CanvasGroup : Behaviour
{
    public bool interactable { get; set; } = true;
    public bool blocksRaycasts { get; set; } = true;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public struct AnimatorStateInfo
{
    readonly string state;
    internal AnimatorStateInfo(string state) { this.state = state; }
    public bool IsName(string name) => name == state;
}

public class Animator : Behaviour
{
    /// Host-only: which bool leads to which state; the first bool that is true gives the state, else "Idle".
    public Dictionary<string, string> Controller = new();
    Dictionary<string, bool> bools = new();

    public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    public void SetBool(string name, bool value) => bools[name] = value;

    /// <summary>
    /// Ignores the layer index and follows the bools at once, without the transitions of a Unity
    /// state machine.
    /// </summary>
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        foreach (var entry in Controller)
            if (GetBool(entry.Key)) return new(entry.Value);
        return new("Idle");
    }

    internal override void OnCloned()
    {
        bools = new Dictionary<string, bool>(bools);
        Controller = new Dictionary<string, string>(Controller);
    }
}

public class AudioClip : Object
{
    public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour
{
    /// Host-only: the name of every clip played, in order.
    public static List<string> Played = new();

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1;
    public bool loop { get; set; }
    public bool isPlaying { get; private set; }

    public void Play()
    {
        if (clip == null) return;
        // Stays true until Stop, whereas Unity clears it when a clip that does not loop ends.
        isPlaying = true;
        Played.Add(clip.name);
    }

    public void Stop() => isPlaying = false;

    public void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
        if (clip != null) Played.Add(clip.name);
    }
}
