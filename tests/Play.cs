using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game for a test as the example does, with its own PlayerPrefs file and faults that
/// fail the test, and clears the static events that earlier scenes left subscribed.
/// </summary>
public static class Play
{
    static string prefs;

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
        GameManager game = Scene.Load();
        Engine.Step();
        return game;
    }

    /// <summary>
    /// Quits and starts again on the same PlayerPrefs file.
    /// </summary>
    public static GameManager Restart()
    {
        Engine.Quit();
        return Start();
    }

    public static void End()
    {
        Engine.Reset();
        if (prefs != null && File.Exists(prefs))
        {
            File.Delete(prefs);
        }
        prefs = null;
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
