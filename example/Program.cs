/*
 * Drives the game from text input. After registering the scenes, it loads the scene named by the
 * first argument, or Menu, and turns each input line into clicks, held keys and frames. Run parses
 * a line. Frame advances the engine, paced against one stopwatch that runs for the whole program.
 * Screen prints what changed after each command. Clickable and Shown decide which buttons a click
 * can reach, and Screen uses Shown too, so hidden text is not printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: loads a scene, then reads one command a line from standard input, runs frames at 60 a
/// second and prints what the screen shows.
///   click NAME        clicks the first active Button named NAME or labelled NAME
///   [N] key KEYS...   runs N frames (1 by default) holding KEYS (w a s d space p c 1 2 3 4 mouse0)
///   (empty line)      runs one frame
/// </summary>
public static class Program
{
    static Stopwatch clock = Stopwatch.StartNew();
    static long framesRun;

    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
        // One frame runs before the first print, so the first output already shows the loaded
        // scene after a frame.
        Frame();
        Screen screen = new Screen();
        screen.Print();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line.Trim());
            screen.Print();
        }
    }

    static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "click")
        {
            // words[0] equal to click means the trimmed command starts with click and a space.
            // Substring(6) is then the rest of the line with its inner spaces kept, so click Main
            // Menu looks for Main Menu.
            Button button = Clickable(command.Substring(6).Trim());
            if (button == null)
                Console.WriteLine("no button " + command.Substring(6).Trim());
            else
            {
                // A listener that throws is logged instead of ending the read loop. A frame runs
                // whether or not a button was found.
                try { button.onClick.Invoke(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
            Frame();
            return;
        }
        int frames = 1;
        // TryParse leaves frames at 0 when the first word is not a number, hence the reset to 1.
        // For 30 key w, frames is 30 and words becomes key w. A bare 5 runs five frames with
        // nothing held, and a count of 0 or less runs none.
        if (words.Length > 0 && int.TryParse(words[0], out frames))
            words = words.Skip(1).ToArray();
        else
            frames = 1;
        // An empty line or a bare count passes here; any other first word, including a lone click,
        // is unknown.
        if (words.Length > 0 && words[0] != "key")
        {
            Console.WriteLine("unknown command: " + command);
            return;
        }
        // Keys stay held through every frame of this command and are released afterwards, so the
        // next command starts with none held.
        Input.SetHeld(words.Skip(1).ToArray());
        for (int i = 0; i < frames && !Application.QuitRequested; i++)
            Frame();
        Input.SetHeld();
    }

    /// One frame, at the engine's pace of 60 a second
    static void Frame()
    {
        Engine.Frame();
        framesRun++;
        // Frame n is due framesRun * 1000 / 60 ms after start, in whole ms. Frame 3 is due at 50
        // ms, so at 20 ms elapsed it sleeps 30. A late frame does not sleep, so the run catches up
        // instead of drifting.
        long wait = framesRun * 1000 / 60 - clock.ElapsedMilliseconds;
        if (wait > 0)
            System.Threading.Thread.Sleep((int)wait);
    }

    /// The first active Button named or labelled so, in a panel that takes clicks
    public static Button Clickable(string name)
    {
        // Objects are checked in engine order, so when two shown buttons match, such as the two
        // Back buttons, the first one wins.
        foreach (GameObject gameObject in Engine.Objects)
        {
            Button button = gameObject.GetComponent<Button>();
            if (button != null && Shown(gameObject) && (gameObject.name == name || Label(button) == name))
                return button;
        }
        return null;
    }

    static string Label(Button button)
    {
        Text label = button.GetComponentInChildren<Text>();
        return label == null ? null : label.text;
    }

    /// Active, and no CanvasGroup above it (a closed menu or panel) refuses interaction
    public static bool Shown(GameObject gameObject)
    {
        if (!gameObject.activeInHierarchy)
            return false;
        // Walks from the object itself up to the root. One non-interactable CanvasGroup anywhere
        // on that chain hides it.
        for (Transform t = gameObject.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable)
                return false;
        }
        return true;
    }

    /// Prints what changed on screen since the last print
    class Screen
    {
        /// <summary>
        /// Holds the last string seen for each Text. A null entry marks text that was hidden or
        /// disabled, so the same text prints again when it reappears.
        /// </summary>
        Dictionary<Text, string> texts = new Dictionary<Text, string>();
        string last = "";

        public void Print()
        {
            foreach (GameObject gameObject in Engine.Objects)
            {
                Text text = gameObject.GetComponent<Text>();
                if (text == null)
                    continue;
                // Trailing newlines are dropped and inner ones become bars, so Health\n100\n
                // prints as Health | 100. Bold text gets (bold) appended.
                string shown = text.enabled && Shown(gameObject) ? text.text.TrimEnd('\n').Replace("\n", " | ") + (text.fontStyle == FontStyle.Bold ? " (bold)" : "") : null;
                string before;
                texts.TryGetValue(text, out before);
                if (shown != before && !string.IsNullOrEmpty(shown))
                {
                    Transform parent = gameObject.transform.parent;
                    string label = parent != null && parent.GetComponent<Button>() != null ? "button" : "text";
                    Console.WriteLine("{0}: {1}", label, shown);
                }
                texts[text] = shown;
            }

            List<string> state = new List<string>();
            foreach (GameObject gameObject in Engine.Objects)
            {
                MechProperties mech = gameObject.GetComponent<MechProperties>();
                if (mech != null && mech.definition != null)
                    state.Add(string.Format("mech {0} at {1} health {2}/{3} energy {4}/{5}", gameObject.name, gameObject.transform.position,
                        mech.definition.currentHealth, mech.definition.totalHealth, mech.definition.currentEnergy, mech.definition.maximumEnergy));
                else if (gameObject.GetComponent<BaseAIPilot>() != null)
                    state.Add(string.Format("actor {0} at {1}", gameObject.name, gameObject.transform.position));
                Camera camera = gameObject.GetComponent<Camera>();
                if (camera != null && camera.enabled)
                    state.Add("camera: " + gameObject.name);
                CompassManager.EnemyTag compassTag = gameObject.GetComponent<CompassManager.EnemyTag>();
                if (compassTag != null)
                    state.Add(string.Format("compass: {0} bearing {1:0}", gameObject.name, compassTag.bearing));
                PreviewItem preview = gameObject.GetComponent<PreviewItem>();
                if (preview != null)
                    state.Add(preview.placeHolder.GetComponent<Image>().enabled ? "preview: placeholder"
                        : PreviewItem.prevPart != null ? "preview: " + PreviewItem.prevPart.name : "preview: none");
            }
            // Repeats are grouped in first-played order, so Bullet, Bullet, Missile prints as
            // Bullet x2, Missile. The list is cleared at each print, so each line covers only
            // sounds since the last one.
            if (AudioSource.Played.Count > 0)
                state.Add("sounds: " + string.Join(", ", AudioSource.Played.GroupBy(s => s).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
            AudioSource.Played.Clear();

            string now = string.Join("\n", state);
            // Unchanged state is skipped unless a mech or actor is listed, so their positions and
            // stats show after every command.
            if (now != last || now.Contains("mech") || now.Contains("actor"))
                Console.WriteLine(now);
            last = now;
        }
    }
}
