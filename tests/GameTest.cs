using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the example's scenes and a new save file, and drives
/// the scenes frame by frame with the stand-in's keys and clicks.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "mech-tests-" + Environment.ProcessId);
        Scenes.Register();
        DataHandler.instance.data = new DataHandler.GameData();
        DataHandler.instance.saveData();
        BuyButtonScript.piece = EquipButtonScript.piece = null;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    /// Runs frames until the condition holds, failing after max frames
    protected static void Until(System.Func<bool> condition, int max, string what)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < max, what);
            Engine.Frame();
        }
    }

    protected static void Frames(int count, params string[] keys)
    {
        Input.SetHeld(keys);
        for (int i = 0; i < count; i++)
            Engine.Frame();
        Input.SetHeld();
    }

    protected static void Click(string name)
    {
        Button button = Program.Clickable(name);
        Assert.True(button != null, "no button " + name);
        button.onClick.Invoke();
        Engine.Frame();
    }

    protected static T Find<T>(string name = null) where T : Component
    {
        return Engine.Objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    protected static GameObject Named(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }
}
