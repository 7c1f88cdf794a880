// The engine's part that a player (or a test) drives: starts the game and runs the player's commands, each for at
// least one frame. Paths are relative to the canvas (the root object named "Canvas"); "/A/B" starts at the scene root.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The number of Moved frames a drag takes between its Began and Ended frames; with 4, a drag
    /// runs six frames in all.
    /// </summary>
    const int DragSteps = 4;

    /// <summary>A fresh engine at that screen size: scene 0 runs and loads scene 1.</summary>
    public static void Start(int width, int height)
    {
        StandIn.Reset();
        // The resolution is set before any scene is built, because scene 1's canvas takes its
        // centre and scale from Screen's width and height.
        Screen.SetResolution(width, height, false);
        StandIn.SceneBuilder = Scene.Build;
        Scene.Build(0);
        // Waits at most 300 frames for a root object named Canvas to appear; if it never does,
        // Start still goes on and returns without an error.
        for (int frame = 0; frame < 300 && Find("/Canvas") == null; frame++)
        {
            StandIn.Step();
        }
        // One more frame once the canvas exists (or after the 300th frame without it), so the new
        // scene has run a frame before the first command.
        StandIn.Step();
    }

    /// <summary>Runs one command; false once the program should end (quit, or the game quit).</summary>
    public static bool Execute(string line)
    {
        // Blank lines and lines starting with # are skipped without advancing a frame, so a
        // command script can carry its own comments.
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        // Only the first space splits: "tap Gameplay/Btn_Next" gives command "tap" and rest
        // "Gameplay/Btn_Next", and any later spaces stay in the rest, where object names may hold
        // them.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "quit":
                return false;
            case "tap":
                Tap(rest);
                break;
            case "drag":
                Drag(rest);
                break;
            case "touch":
                TouchAt(rest, false);
                break;
            case "slide":
                Slide(rest);
                break;
            case "scroll":
                Scroll(rest);
                break;
            case "key":
                // Only escape is known; any other key name is reported, and both cases still run
                // one frame.
                if (rest == "escape")
                {
                    StandIn.PressKey(KeyCode.Escape);
                }
                else
                {
                    Console.WriteLine("unknown key: " + rest);
                }
                StandIn.Step();
                break;
            case "pause":
                StandIn.SetApplicationPause(true);
                StandIn.Step();
                break;
            case "resume":
                StandIn.SetApplicationPause(false);
                StandIn.Step();
                break;
            case "wait":
                float seconds;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    // Runs at least one frame step, so "wait 0" or a negative number runs
                    // StandIn.FrameStep. Numbers are read with the invariant culture, so "0.5"
                    // works whatever the machine's locale.
                    StandIn.Run(Math.Max(seconds, StandIn.FrameStep));
                }
                else
                {
                    Console.WriteLine("wait takes seconds: " + rest);
                    StandIn.Step();
                }
                break;
            case "show":
                Show(rest);
                StandIn.Step();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                StandIn.Step();
                break;
        }
        // Only quit returns false at once; after any other command, false means the game asked to
        // quit while it ran.
        return !StandIn.QuitRequested;
    }

    /// <summary>The object at a path (inactive ones too), or null.</summary>
    public static GameObject Find(string path)
    {
        path = path.Trim();
        Transform start;
        if (path.StartsWith("/"))
        {
            // "/A/B" becomes root name "A" and path "B"; "/Canvas" leaves an empty path, and that
            // returns the root itself.
            path = path.Substring(1);
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            path = slash < 0 ? "" : path.Substring(slash + 1);
            start = Root(rootName);
        }
        else
        {
            // A path without a leading slash starts at the canvas, so the empty path "" is the
            // canvas itself.
            start = Root("Canvas");
        }
        if (start == null)
        {
            return null;
        }
        if (path.Length == 0)
        {
            return start.gameObject;
        }
        // FindChild follows the slash-separated rest of the path, one name per level below start.
        Transform found = start.FindChild(path);
        return found == null ? null : found.gameObject;
    }

    static Transform Root(string name)
    {
        // The first root with that name wins; null entries in the list are passed over.
        foreach (GameObject root in StandIn.RootObjects())
        {
            if (root != null && root.name == name)
            {
                return root.transform;
            }
        }
        return null;
    }

    static GameObject FindOrSay(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            // Only prints; each caller decides whether to run a frame after a miss.
            Console.WriteLine("no object at " + path);
        }
        return go;
    }

    // A finger on the button: Gameplay reads every touch (a tap on Resume releases a letter held when the game paused),
    // so the click, delivered as the finger lifts, comes with a touch began and ended on the button's point.
    static void Tap(string path)
    {
        TouchAt(path, true);
    }

    // One finger: began on FROM, moved over a few frames, ended on TO. Object names may hold spaces, so the split
    // between the two paths is the first one where both resolve.
    static void Drag(string rest)
    {
        GameObject from = null, to = null;
        // Example: for "A B C" it tries "A" with "B C", then "A B" with "C"; the loop stops at the
        // first split where both paths resolve, so the earliest such split wins when several do.
        for (int i = rest.IndexOf(' '); i > 0 && from == null; i = rest.IndexOf(' ', i + 1))
        {
            GameObject a = Find(rest.Substring(0, i)), b = Find(rest.Substring(i + 1));
            if (a != null && b != null)
            {
                from = a;
                to = b;
            }
        }
        if (from == null)
        {
            Console.WriteLine("drag takes two paths: " + rest);
            // A malformed drag still runs one frame, like every other command.
            StandIn.Step();
            return;
        }
        Vector2 start = Point(from), end = Point(to);
        Finger(TouchPhase.Began, start);
        // With DragSteps 4, a drag from (0,0) to (400,0) moves through x 100, 200, 300 and 400,
        // one frame each, then ends at (400,0).
        for (int i = 1; i <= DragSteps; i++)
        {
            Finger(TouchPhase.Moved, Vector2.Lerp(start, end, (float)i / DragSteps));
        }
        Finger(TouchPhase.Ended, end);
    }

    static void TouchAt(string path, bool click)
    {
        GameObject go = FindOrSay(path);
        if (go == null)
        {
            // An unknown path still costs one frame, so the command keeps its rule of at least one
            // frame.
            StandIn.Step();
            return;
        }
        Vector2 point = Point(go);
        Finger(TouchPhase.Began, point);
        // The click comes after the Began frame and before the Ended one; if it isn't delivered
        // only a message is printed, and the Ended touch is still sent so the finger never stays
        // down.
        if (click && !StandIn.Click(go))
        {
            Console.WriteLine("tap not delivered: " + path);
        }
        Finger(TouchPhase.Ended, point);
    }

    // Finger down on the slider's Handle, the value moved (its listeners fire while the finger is down), finger up.
    static void Slide(string rest)
    {
        string path;
        float value;
        if (!SplitValue(rest, out path, out value))
        {
            Console.WriteLine("slide takes a path and a value: " + rest);
            StandIn.Step();
            return;
        }
        GameObject go = FindOrSay(path);
        Slider slider = go == null ? null : go.GetComponent<Slider>();
        if (slider == null)
        {
            if (go != null)
            {
                Console.WriteLine("no Slider at " + path);
            }
            StandIn.Step();
            return;
        }
        // Searched depth-first under the slider (the close slider's Handle sits under "Handle
        // Slide Area"); without a Handle the finger goes on the slider's own point.
        Transform handle = FindDeep(go.transform, "Handle");
        Vector2 point = handle == null ? Point(go) : Point(handle.gameObject);
        Finger(TouchPhase.Began, point);
        // Set after the Began frame and before the Stationary one, so the value changes while the
        // touch is held.
        slider.value = value;
        Finger(TouchPhase.Stationary, point);
        Finger(TouchPhase.Ended, point);
    }

    static void Scroll(string rest)
    {
        string path;
        float value;
        GameObject go = null;
        if (!SplitValue(rest, out path, out value))
        {
            Console.WriteLine("scroll takes a path and a value: " + rest);
        }
        else
        {
            go = FindOrSay(path);
        }
        // Unlike slide, the value is set with no touch at all, then one frame runs.
        Scrollbar bar = go == null ? null : go.GetComponent<Scrollbar>();
        if (bar != null)
        {
            bar.value = value;
        }
        else if (go != null)
        {
            Console.WriteLine("no Scrollbar at " + path);
        }
        StandIn.Step();
    }

    static bool SplitValue(string rest, out string path, out float value)
    {
        // Splits at the last space, so the path may hold spaces: "Gameplay/Btn_Close/SliserClose
        // 1" gives that path and 1. space > 0 rejects a lone value with no path, and value is 0
        // whenever parsing fails.
        int space = rest.LastIndexOf(' ');
        path = space < 0 ? "" : rest.Substring(0, space);
        value = 0;
        return space > 0 && float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Finger(TouchPhase phase, Vector2 point)
    {
        // Always finger 0 and a single touch; each call sets it and runs one frame, so a tap takes
        // two frames and a slide three.
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.position = point;
        touch.phase = phase;
        StandIn.SetTouches(touch);
        StandIn.Step();
    }

    // Screen point == world point.
    static Vector2 Point(GameObject go)
    {
        // z is dropped; only x and y make the touch point.
        Vector3 p = go.transform.position;
        return new Vector2(p.x, p.y);
    }

    static Transform FindDeep(Transform parent, string name)
    {
        // Depth-first in child order, without testing the parent itself; the first match wins.
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindDeep(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // The active objects under PATH, indented, with what the player would see of them.
    static void Show(string path)
    {
        GameObject go = FindOrSay(path);
        if (go == null)
        {
            return;
        }
        // An inactive object gets one line, with none of its children.
        if (!go.activeInHierarchy)
        {
            // An empty path is shown under the object's own name, here the canvas's.
            Console.WriteLine((path.Length == 0 ? go.name : path) + " (inactive)");
            return;
        }
        StringBuilder text = new StringBuilder();
        Describe(go.transform, path.Length == 0 ? go.name : path, 0, text);
        Console.Write(text.ToString());
    }

    static void Describe(Transform t, string name, int depth, StringBuilder text)
    {
        // Two spaces per level of depth, then the name, then what follows on the same line.
        text.Append(' ', depth * 2).Append(name);
        Text label = t.GetComponent<Text>();
        if (label != null && label.enabled)
        {
            // Newlines in a label are written as \n so each object stays on one output line.
            text.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
        }
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
        {
            text.Append(" <").Append(image.sprite.name).Append('>');
        }
        Button button = t.GetComponent<Button>();
        if (button != null)
        {
            // "[button off]" when the component is disabled or not interactable.
            text.Append(button.enabled && button.interactable ? " [button]" : " [button off]");
        }
        Slider slider = t.GetComponent<Slider>();
        if (slider != null)
        {
            // Invariant culture, so a half prints as 0.5 on any machine.
            text.Append(" [slider ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append(']');
        }
        Scrollbar bar = t.GetComponent<Scrollbar>();
        if (bar != null)
        {
            text.Append(" [scrollbar ").Append(bar.value.ToString(CultureInfo.InvariantCulture)).Append(']');
        }
        text.Append('\n');
        foreach (Transform child in t)
        {
            // Checking activeSelf is enough: the start object was checked active in hierarchy and
            // only active children are descended into, so every child listed is active in
            // hierarchy.
            if (child.gameObject.activeSelf)
            {
                Describe(child, child.name, depth + 1, text);
            }
        }
    }
}
