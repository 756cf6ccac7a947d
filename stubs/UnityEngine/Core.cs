// Stand-in for Unity's small static services (Time, Debug, Application, Input), attributes, events,
// SceneManagement and SocialPlatforms: a plain engine that lets the game's scripts run on Mono.
// No rendering, physics or sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.s_Time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) { Console.Out.WriteLine("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // True during the frame after Engine.PressKey.
        public static bool GetKeyUp(KeyCode key) { return Engine.s_KeysUp.Contains(key); }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0
    }

    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline,
            bool secure)
        {
            Console.Out.WriteLine("TouchScreenKeyboard.Open: a " + keyboardType + " keyboard would open (text \"" + text + "\")");
            return new TouchScreenKeyboard();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    // AddComponent adds the required component first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Runtime listeners only; Instantiate gives a copy an empty event, as Unity does for them.
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Nothing of it is called; the game only has `using UnityEngine.SceneManagement;`.
    public static class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
