using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Central debug manager for the entire game.
/// 
/// You declare the debug macro using the SetDebug string method. Call this in any Monobehaviour
/// Awake methods.  Example: Logger.SetDebug(Logger.Environment)
/// 
/// Each enabled debug macro gets its own color from a fixed palette.
/// 
/// If the debug macro being called is not enabled, the Logger functions will not accomplish anything.
/// 
/// Example:
/// Logger.Log("This is a test", Logger.Environment);
/// </summary>
public static class Logger
{
    // Enumeration of debug macro values.  I am using a hashset to allow this to grow
    // without preallocating array numbers
    private static HashSet<string> m_debugMacros = new HashSet<string>();
    /// <summary>
    /// Holds one colour per registered macro, assigned at registration.
    /// </summary>
    private static Dictionary<string, string> m_debugMacroColors = new Dictionary<string, string>();
    // All macro strings here.  All very unimaginative :)
    public static string    AI              = "AI";
    public static string    Mech            = "Mech";
    public static string    Environment     = "Environment";
    public static string    HUD             = "HUD";
    public static string    Movement        = "Movement";
    public static string    Combat          = "Combat";
    public static string    Wave            = "Wave";

    // Debug colors
    private static List<string> m_colors;
    private static int m_colorIndex;

    /// <summary>
    /// The palette is loaded before any SetDebug call can take a colour.
    /// </summary>
    static Logger()
    {        
        m_colors = LoadColors();
    }

    /// <summary>
    /// Unregistered keys are silently dropped. The error flag only changes the formatting and still
    /// uses Debug.Log.
    /// </summary>
    public static void Log(string message, string key, bool error = false)
    {
        if(m_debugMacros.Contains(key))
        {
            if (error) Debug.Log(String.Format("<b><color=#{0}>[ERROR] {1}</color></b>", m_debugMacroColors[key], message));
            else Debug.Log(String.Format("<color=#{0}>{1}</color>", m_debugMacroColors[key], message));
        }
    }

    public static void SetDebug(string macro)
    {
        // Repeat registration returns early, so it takes no second colour and never hits a
        // duplicate Add.
        if (!m_debugMacros.Add(macro)) return;
        m_debugMacroColors.Add(macro, CreateColor(macro));
    }

    /// <summary>
    /// The name is not used; colours are handed out in registration order.
    /// </summary>
    private static string CreateColor(string name)
    {
        return m_colors[m_colorIndex++];
    }
    
    private static List<string> LoadColors()
    {
        // I may come grab this from a file once we want to expand on the number of colors
        m_colorIndex = 0;
        List<string> list = new List<string>();
        list.Add("990000");
        list.Add("009900");
        list.Add("000099");
        list.Add("999900");
        list.Add("009999");
        list.Add("990099");
        list.Add("900000");
        list.Add("009000");
        list.Add("000090");
        list.Add("909000");
        list.Add("009090");
        list.Add("900090");
        return list;
    }
}
