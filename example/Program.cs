/*
 * Runs the game without a screen. Host.Start resets the engine, registers the two scene builders
 * and runs three frames so the menu is built and started. Main then feeds each input line to
 * Host.Command until input ends or the game calls Application.Quit. A command acts on live objects
 * found by name in hierarchy order, and every known command, even a blank or failing one, is
 * followed by one frame, so its effects show by the next command. Show turns the active hierarchy,
 * the dice and the screen mode into lines of text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using TMPro;

// The host's part: starts the game on its menu and plays typed commands, one frame after each.
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        // The quit flag is checked before each read, so once a command makes the game quit no
        // further line is read.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
            Console.Write(Host.Command(line));
    }
}

public static class Host
{
    public static void Start()
    {
        PlayerLoop.Reset();
        SceneManager.Register("menu", Scenes.Menu);
        SceneManager.Register("psycho", Scenes.Psycho);
        SceneManager.LoadScene("menu");
        // Loads the menu, starts it, then starts the row that it spawns.
        for (int i = 0; i < 3; i++)
            PlayerLoop.Frame();
    }

    // click NAME, type NAME TEXT, choose NAME INDEX, slide NAME VALUE, key Esc|P|M, wait N, show;
    // NAME is the first active object of that name, NAME#N the N-th.
    public static string Command(string line)
    {
        // A count of 3 keeps the rest of the line, spaces and all, as the third word: "type Name
        // Ann Lee" gives the text "Ann Lee".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        try
        {
            // A blank line gives null and does nothing, but it still gets its frame below.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "click":
                    Click(Find(words[1]));
                    break;
                case "type":
                    // With no text given, the field is cleared.
                    Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "choose":
                    var choice = Find(words[1]).GetComponent<Dropdown>();
                    choice.value = int.Parse(words[2]);
                    // Closes the list that a click on the dropdown opens, once the choice is set.
                    choice.Hide();
                    break;
                case "slide":
                    Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "key":
                    // Esc sends OnEsc and any other key X sends OnXPress, so "key P" gives
                    // OnPPress; the InputValue carries nothing.
                    PlayerLoop.Broadcast(words[1] == "Esc" ? "OnEsc" : "On" + words[1] + "Press", new InputValue());
                    break;
                case "wait":
                    // Runs N−1 frames here plus the one at the end, so "wait 3" runs three frames;
                    // 0 or 1 runs only the last.
                    for (int i = 1; i < int.Parse(words[1]); i++)
                        PlayerLoop.Frame();
                    break;
                case "show":
                    output = Show();
                    break;
                default:
                    // Returns before the frame, so an unknown command leaves the game untouched.
                    return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e)
        {
            // A missing argument, a bad number or a name not found ends up here as one line of
            // output; the frame still runs.
            output = e.Message + "\n";
        }
        PlayerLoop.Frame();
        return output;
    }

    static void Click(GameObject target)
    {
        // Pointer-down handlers run first, even on a disabled button.
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
            handler.OnPointerDown(new PointerEventData());
        var button = target.GetComponent<Button>();
        // A disabled button gets no onClick; an object with no usable button but with a Dropdown
        // opens its list instead.
        if (button != null && button.interactable)
            button.onClick.Invoke();
        else
            target.GetComponent<Dropdown>()?.Show();
    }

    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // "Name#2" skips the first match; #0 or a negative number skips none, so it acts like the
        // bare name.
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject found = Shown().Where(o => o.name == parts[0]).Skip(n - 1).FirstOrDefault();
        return found ?? throw new ArgumentException("no active " + name);
    }

    // The active objects in hierarchy order.
    static IEnumerable<GameObject> Shown() => PlayerLoop.all.Where(o => o.transform.parent == null).ToList().SelectMany(Shown);

    static IEnumerable<GameObject> Shown(GameObject o)
    {
        // An inactive object hides its whole subtree, even children that are themselves active.
        if (!o.activeSelf)
            yield break;
        // Parents come before their children, depth first, in child order.
        yield return o;
        for (int i = 0; i < o.transform.childCount; i++)
            foreach (GameObject child in Shown(o.transform.GetChild(i).gameObject))
                yield return child;
    }

    // What the screen shows: the UI, the dice on the table and whether it is full screen.
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (GameObject o in Shown())
        {
            var parts = new List<string>();
            foreach (Component c in o.GetComponents<Component>())
            {
                if (c is Button b)
                    parts.Add(b.interactable ? "button" : "button (disabled)");
                if (c is Image image && image.sprite != null)
                    parts.Add("sprite " + image.sprite.name);
                // White is left out, and alpha is not compared.
                if (c is Graphic g && (g.color.r, g.color.g, g.color.b) != (1f, 1f, 1f))
                    parts.Add("color " + Hex(g.color));
                if (c is Text text)
                    parts.Add(Quote(text.text));
                // A TMP text whose size is zero or less is not listed.
                if (c is TextMeshProUGUI tmp && tmp.fontSize > 0)
                    parts.Add(Quote(tmp.text));
                if (c is Slider slider)
                    parts.Add("slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
                if (c is InputField field)
                    parts.Add("input " + Quote(field.text));
                if (c is Dropdown dropdown)
                    parts.Add("dropdown " + dropdown.value);
            }
            // Objects with nothing to show, such as bare containers, give no line.
            if (parts.Count > 0)
                screen.AppendLine(o.name + ": " + string.Join(", ", parts));
        }
        // FindObjectsOfType gives newest first, so Reverse lists the dice oldest first; a value
        // outside 1 to 6 reads as rolling.
        foreach (Dice die in UnityEngine.Object.FindObjectsOfType<Dice>().Reverse())
            screen.AppendLine("die: " + (die.value >= 1 && die.value <= 6 ? die.value.ToString() : "rolling") + (die.keep ? " kept" : ""));
        screen.AppendLine("full screen: " + (Screen.fullScreen ? "on" : "off"));
        return screen.ToString();
    }

    /// <summary>
    /// Trailing newlines are dropped and inner ones become " / ", so "a\nb\n" shows as "a / b".
    /// </summary>
    static string Quote(string text) => "\"" + text.TrimEnd('\n').Replace("\n", " / ") + "\"";

    /// <summary>
    /// Each channel is scaled by 255 and truncated: 0.5 gives 127, so (1, 0.5, 0) shows as #FF7F00.
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(x => ((int)(x * 255)).ToString("X2")));
}
