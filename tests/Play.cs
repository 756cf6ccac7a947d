using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game for a test through example/'s Scene, with its own PlayerPrefs file, a fixed
/// random seed and faults that fail the test; drives it as a player would.
/// </summary>
public static class Play
{
    static string prefs;
    static readonly TextWriter console = Console.Out;

    /// <summary>
    /// What the game and the stand-ins printed since the game started (Debug, Android, Tapsell).
    /// </summary>
    public static StringWriter Printed;

    public static string TempPrefs()
    {
        prefs = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid().ToString("N") + ".txt");
        return prefs;
    }

    public static GameManager Start()
    {
        ResetStatics();
        Engine.PlayerPrefsFile = prefs ?? TempPrefs();
        Engine.ThrowOnError = true;
        UnityEngine.Random.InitState(1);
        Printed = new StringWriter();
        Console.SetOut(Printed);
        GameManager game = Scene.Load();
        Engine.Step();
        return game;
    }

    /// <summary>
    /// Quits (which saves) and starts again on the same PlayerPrefs file.
    /// </summary>
    public static GameManager Restart()
    {
        Engine.Quit();
        return Start();
    }

    public static void End()
    {
        Engine.Reset();
        Console.SetOut(console);
        AndroidJavaClass.NextPurchaseToken = null;
        if (prefs != null && File.Exists(prefs))
        {
            File.Delete(prefs);
        }
        prefs = null;
    }

    /// <summary>
    /// Presses a button that is on the screen and can be pressed, then lets one frame pass.
    /// </summary>
    public static void Click(string name)
    {
        Button button = Program.Find(name).GetComponent<Button>();
        Assert.True(button.gameObject.activeInHierarchy, name + " is not on the screen");
        Assert.True(button.interactable, name + " cannot be pressed");
        button.onClick.Invoke();
        Engine.Step();
    }

    /// <summary>
    /// A typed command of the example (tap, pick, toggle, escape, pause...).
    /// </summary>
    public static void Do(string command)
    {
        Program.Run(command);
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    public static string Text(string name)
    {
        return Program.Find(name).GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return Program.Find(name).activeInHierarchy;
    }

    public static void ResetStatics()
    {
        foreach (Type type in new[] { typeof(AndroidBridge), typeof(StoreManager), typeof(AdManager) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
        }
    }
}
