using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the MapView scene: runs the stand-in's player loop, takes typed
/// commands as input, and prints the screen as text.
/// </summary>
public static class Host
{
    /// <summary>
    /// 1/32 is exact in binary, so a whole number of frames adds up to exact seconds: 3 s is 96
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 32;

    public static void Start()
    {
        SceneManager.RegisterScene("MapView", MapView.Build);
        SceneManager.LoadScene("MapView");
        // One frame so the scene's scripts have run and filled their texts before the first screen
        // is printed.
        Run(FrameTime);
    }

    public static void Run(float seconds)
    {
        // Frames are rounded to nearest, halves to even: 0.1 s runs 3 frames, 1/64 s runs none.
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            PlayerLoop.RunFrame(FrameTime);
    }

    // Clicks as a pointer would: only an enabled button whose canvases are all shown.
    public static string Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target ? target.GetComponent<Button>() : null;
        if (!button) return "Can't click " + name + ": there is no such button.";
        if (!button.enabled) return "Can't click " + name + ": it is switched off.";
        // A hidden canvas keeps its objects active, so only this walk up through every parent
        // refuses its buttons.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.gameObject.GetComponent<Canvas>();
            if (canvas && !canvas.enabled) return "Can't click " + name + ": " + canvas.name + " is hidden.";
        }
        // A throwing handler is logged, not rethrown: the frame still runs and the click is still
        // reported.
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        Run(FrameTime);
        return "Clicked " + name + ".";
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Run(seconds);
        Input.SetKey(key, false);
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;
        // The last word must be an invariant-culture number, so 0.5 works and 0,5 does not;
        // seconds stays 0 when it fails.
        bool timed = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        if (words.Length == 2 && words[0] == "click")
            return Click(words[1]);
        // Key names ignore case, so escape and Escape both work; a bare number also parses as a
        // key value.
        if (words.Length == 3 && words[0] == "hold" && timed && Enum.TryParse(words[1], true, out KeyCode key))
            Hold(key, seconds);
        else if (words.Length == 2 && words[0] == "wait" && timed)
            Run(seconds);
        else
            return "Commands: click NAME, hold KEY SECONDS (a key such as D, LeftArrow or escape), wait SECONDS.";
        // Reports the seconds asked for; the time actually run is rounded to whole frames.
        return "Ran " + seconds + " s.";
    }

    // Each shown canvas with its texts and buttons, then where the camera and the ship are.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            if (!canvas.enabled) continue;
            screen.AppendLine("== " + canvas.name + " ==");
            Print(screen, canvas.transform);
        }
        Vector3 camera = Camera.main.transform.position;
        Vector3 ship = GameObject.Find("PlayerShip").transform.position;
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "Camera at ({0:0.00}, {1:0.00}); ship at ({2:0.00}, {3:0.00})", camera.x, camera.y, ship.x, ship.y));
        return screen.ToString();
    }

    static void Print(StringBuilder screen, Transform parent)
    {
        foreach (Transform child in parent)
        {
            GameObject item = child.gameObject;
            // Only direct children are listed; a button's label comes from its own child Text.
            if (!item.activeSelf) continue;
            Button button = item.GetComponent<Button>();
            Text text = item.GetComponent<Text>();
            if (button)
                screen.AppendLine("  [" + item.name + "] " + button.GetComponentInChildren<Text>().text + (button.enabled ? "" : "  (switched off)"));
            else if (text)
                screen.AppendLine("  " + text.text?.Replace("\n", "\n  "));
        }
    }
}

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.Write(Host.Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Host.Command(line));
            Console.Write(Host.Screen());
        }
        if (Application.quitRequested) Console.WriteLine("The game quits.");
    }
}
