/*
 * Drives the game from a console: Main builds and loads the scene, steps one frame, then feeds
 * each input line to Run until input ends, the game requests a quit or the line quit arrives, and
 * always finishes with Engine.Quit. Run acts on UI components directly (Button onClick,
 * Toggle.isOn, Dropdown.value, pointer-up data) and then steps one frame so the game can react.
 * Targets are resolved by Find and Descend, and Show prints paths in the same name-or-index form,
 * so a printed path can be typed back.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part in a terminal: loads the scene, runs the frame loop and reads commands from
/// standard input, one a line, as the touchscreen's stand-in. Each command is followed by one
/// frame. PlayerPrefs lives in the file that UNITY_PLAYERPREFS names (playerprefs.txt by default).
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed as is by help; the pick values are dropdown option indexes, in the order Scene adds
    /// the options.
    /// </summary>
    const string Help =
        "commands:\n" +
        "  click NAME|PATH      press a button\n" +
        "  tap [X Y]            tap the background (at X Y)\n" +
        "  tap NAME             tap a building's scene button, e.g. tap button 0\n" +
        "  pick NAME VALUE      pick a dropdown value (0 = 1, 1 = 10, 2 = 100, 3 = max)\n" +
        "  toggle NAME          flip a toggle\n" +
        "  escape               press Escape\n" +
        "  wait SECONDS         let game time pass\n" +
        "  show [NAME|PATH]     the texts and buttons on the screen under an object (Canvas)\n" +
        "  pause                leave the app and come back (OnApplicationPause)\n" +
        "  quit                 quit (OnApplicationQuit)";

    public static void Main(string[] args)
    {
        Scene.Load();
        // Stepped before the first prompt so that commands meet a started game rather than one
        // that is only loaded.
        Engine.Step();
        Console.WriteLine("type help for the commands");
        string line;
        // ReadLine gives null at end of input, so a piped script that runs out also ends the loop.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                // Leaves without a frame step.
                break;
            }
            if (line.Length > 0)
            {
                Run(line);
            }
        }
        // Reached on every way out of the loop.
        Engine.Quit();
    }

    public static void Run(string line)
    {
        // The command is the text before the first space and rest the trimmed remainder: 'pick
        // PlayerDropdown 2' gives pick and 'PlayerDropdown 2'.
        string command = line.Split(' ')[0];
        string rest = line.Substring(command.Length).Trim();
        switch (command)
        {
            // help, wait, show and unknown commands return early and skip the frame step at the
            // end; the others break to it.
            case "help":
                Console.WriteLine(Help);
                return;
            case "click":
                Click(rest);
                break;
            case "tap":
                Tap(rest);
                break;
            case "pick":
                Pick(rest);
                break;
            case "toggle":
                Toggle toggle = Component<Toggle>(rest);
                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
                break;
            case "escape":
                Engine.PressKey(KeyCode.Escape);
                break;
            case "wait":
                float seconds;
                // InvariantCulture keeps the decimal point a dot on any locale; Engine.Run takes
                // the place of the single step.
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Engine.Run(seconds);
                    return;
                }
                Console.WriteLine("wait takes a number of seconds");
                return;
            case "show":
                // With no argument the whole Canvas is listed; an inactive root is reported
                // instead, as Show would print nothing for it.
                GameObject root = Find(rest.Length == 0 ? "Canvas" : rest);
                if (root != null && !root.activeInHierarchy)
                {
                    Console.WriteLine(root.name + " is not on the screen");
                }
                else if (root != null)
                {
                    Show(root, root.name);
                }
                return;
            case "pause":
                // Pause and resume come back to back, with one frame only after both, so nothing
                // runs while paused.
                Engine.Pause(true);
                Engine.Pause(false);
                break;
            default:
                Console.WriteLine("no command " + command + "; type help");
                return;
        }
        Engine.Step();
    }

    static void Click(string name)
    {
        Button button = Component<Button>(name);
        if (button == null)
        {
            return;
        }
        // A hidden button, or one with interactable off, is reported instead of invoked, since a
        // touch could not press it either.
        if (!button.gameObject.activeInHierarchy)
        {
            Console.WriteLine(name + " is not on the screen");
        }
        else if (!button.interactable)
        {
            Console.WriteLine(name + " cannot be pressed now");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    static void Tap(string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 2;
        // at is true only for exactly two numbers; a failed first parse stops before the second
        // TryParse.
        bool at = parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        if (parts.Length == 0 || at)
        {
            // The pointer-up goes straight to the BackGround component on the object GameManager
            // holds; no hit test picks the target.
            GameManager.Instance.backGround.GetComponent<BackGround>().OnPointerUp(Press(x, y));
            return;
        }
        // Any other argument, one word or several, is taken whole as a name, so 'tap button 0'
        // looks up an object named 'button 0'.
        SceneButton sceneButton = Component<SceneButton>(rest);
        if (sceneButton != null)
        {
            sceneButton.OnPointerUp(Press(sceneButton.transform.position.x, sceneButton.transform.position.y));
        }
    }

    static PointerEventData Press(float x, float y)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.pressPosition = new Vector2(x, y);
        data.position = data.pressPosition;
        return data;
    }

    static void Pick(string rest)
    {
        // The value is the last word, so a dropdown name may contain spaces; the number is passed
        // on as given.
        int split = rest.LastIndexOf(' ');
        int value;
        if (split < 0 || !int.TryParse(rest.Substring(split + 1), out value))
        {
            Console.WriteLine("pick takes a dropdown and a value");
            return;
        }
        Dropdown dropdown = Component<Dropdown>(rest.Substring(0, split));
        if (dropdown != null)
        {
            dropdown.value = value;
        }
    }

    static T Component<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return null;
        }
        T component = go.GetComponent<T>();
        if (component == null)
        {
            Console.WriteLine(name + " is no " + typeof(T).Name);
        }
        return component;
    }

    /// <summary>
    /// An object by name, or by a path from a name whose further steps are child names or child
    /// indexes (Canvas/Options/Sound, BuildingListContent/0/Upgrade); an active one first.
    /// </summary>
    public static GameObject Find(string name)
    {
        string[] steps = name.Split('/');
        GameObject found = null;
        foreach (GameObject go in Engine.Objects)
        {
            GameObject match = go.name == steps[0] ? Descend(go, steps, 1) : null;
            // A match replaces the kept one only if the kept one is inactive and the new one
            // active: the first active match wins, otherwise the first inactive one.
            if (match != null && (found == null || !found.activeInHierarchy && match.activeInHierarchy))
            {
                found = match;
            }
        }
        if (found == null)
        {
            Console.WriteLine("nothing is named " + name);
        }
        return found;
    }

    static GameObject Descend(GameObject go, string[] steps, int step)
    {
        if (step == steps.Length)
        {
            return go;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // A step matches a child by name or by its index as text; a child that matches here
            // but fails deeper is passed over for its next sibling.
            GameObject match = child.name == steps[step] || steps[step] == i.ToString() ? Descend(child, steps, step + 1) : null;
            if (match != null)
            {
                return match;
            }
        }
        return null;
    }

    static void Show(GameObject go, string path)
    {
        // Skips inactive objects and all they contain.
        if (!go.activeInHierarchy)
        {
            return;
        }
        Text text = go.GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            Console.WriteLine(path + ": " + text.text);
        }
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            Console.WriteLine(path + (button.interactable ? " [button]" : " [button, off]"));
        }
        // Rows of a list share their name, so they are shown by their index.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // The printed index is the child's position, the same number Descend matches, so a
            // shown path can be typed back into click or show.
            bool shared = child.name.EndsWith("(Clone)");
            Show(child, path + "/" + (shared ? i.ToString() : child.name));
        }
    }
}
