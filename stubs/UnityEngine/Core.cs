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
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.s_Time; } }
        public static int frameCount { get { return Engine.s_Frame; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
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
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319
    }

    public static class Input
    {
        // True during the frame after Engine.PressKey.
        public static bool GetKeyUp(KeyCode key) { return Engine.s_KeysUp.Contains(key); }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public class TouchScreenKeyboard
    {
        public string text;
        public bool active = true;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false)
        {
            Console.Out.WriteLine("TouchScreenKeyboard.Open: a " + keyboardType + " keyboard would open (text \"" + text + "\")");
            return new TouchScreenKeyboard { text = text };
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
        public readonly float height;
        public SpaceAttribute() : this(8f) { }
        public SpaceAttribute(float height) { this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute
    {
        public readonly int lines;
        public MultilineAttribute() : this(3) { }
        public MultilineAttribute(int lines) { this.lines = lines; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    // AddComponent adds the required components first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
            : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Runtime listeners only; Instantiate gives a copy an empty event, as Unity does for them.
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
        public void RemoveAllListeners() { m_Listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
        public void RemoveAllListeners() { m_Listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return "Main"; } }
        public int buildIndex { get { return 0; } }
        public bool isLoaded { get { return Engine.IsLoaded; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
