// The start: plays the host's part of the engine. Loads the game's root prefab "Main", steps frames
// at 1/30 s and reads host commands from standard input, one a line (see README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// One frame of 1/30 s, the step for every Engine.Step call; a wait of 0.05 steps at t = 0 and
    /// t ≈ 0.033, then stops at t ≈ 0.067, so waits round up to whole frames.
    /// </summary>
    const float Frame = 1f / 30f;

    static void Main()
    {
        // Unity names a clone "Main(Clone)", so it is renamed to give paths for Find that begin
        // with "Main".
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Main")).name = "Main";
        // One frame runs before the first command is read, so that command sees a scene that has
        // already stepped once.
        Engine.Step(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most three words: the command, its target, and the rest kept whole, so "type path
            // two words" gives the field the text "two words".
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // A missing object, a bad number or a missing argument prints "error: ..." and the
            // host goes on reading.
            try
            {
                if (!Run(words))
                    return;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            // Each handled line, failed or not, is followed by one frame; only "quit" returns
            // before this step.
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// Runs one command; false ends the host.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same in every locale.
                float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                for (float t = 0; t < seconds; t += Frame)
                    Engine.Step(Frame);
                break;
            case "click":
                Find(words[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "type":
                InputField field = Find(words[1]).GetComponent<InputField>();
                // With no third word the field is set to the empty string.
                string text = words.Length > 2 ? words[2] : "";
                field.text = text;
                field.onValueChanged.Invoke(text);
                field.onEndEdit.Invoke(text);
                break;
            case "hold":
                // "left" holds at a quarter of the width and any other word at three quarters, at
                // half height; integer division gives x 200 or 600 for a width of 800.
                Input.SetMouse(true, new Vector3(words[1] == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2, 0));
                break;
            case "release":
                // The release keeps the current mouse position.
                Input.SetMouse(false, Input.mousePosition);
                break;
            case "screen":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    if (Seen(t) && !string.IsNullOrEmpty(t.text))
                        Console.WriteLine(PathOf(t.transform) + ": " + t.text);
                }
                // Bars and badges are images: their sprite and fill show what a player would see.
                foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
                {
                    // An image is listed if it has a sprite or is partly filled, e.g. no sprite at
                    // fill 0.25 prints "[fill 0.25]".
                    if (Seen(i) && (i.sprite != null || i.fillAmount < 1))
                        Console.WriteLine(PathOf(i.transform) + ": [" + (i.sprite != null ? i.sprite.name + " " : "") + "fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]");
                }
                break;
            case "quit":
                return false;
            default:
                // Unknown commands still return true, so the host keeps running.
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static GameObject Find(string path)
    {
        // GameObject.Find returns only active objects; the null becomes an exception that Main
        // reports.
        GameObject go = GameObject.Find(path);
        if (go == null)
            throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>
    /// Active and under no CanvasGroup faded out to alpha 0.
    /// </summary>
    static bool Seen(Component c)
    {
        // Walks from the component itself up to the root, so one fully faded ancestor hides it; an
        // alpha of 0.01 still counts as seen.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0)
                return false;
        }
        return c.gameObject.activeInHierarchy;
    }

    static string PathOf(Transform t)
    {
        // Builds the slash-separated path from the root, e.g. "Main/Panel/Label".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
