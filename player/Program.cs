using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part: loads the Menu, then runs a frame after each typed command and prints the screen.
/// </summary>
public static class Program
{
    const float FrameLength = 1f / 60f;

    static bool quit;

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Takes the screen size as Unity players do (-screen-width N -screen-height N), registers the
    /// scenes and the Item prefab, loads the Menu and shows its first frame.
    /// </summary>
    public static void Start(params string[] args)
    {
        Screen.width = Argument(args, "-screen-width", 1920);
        Screen.height = Argument(args, "-screen-height", 1080);
        quit = false;
        Application.quitting += () => quit = true;
        SceneManager.scenes["Menu"] = Scenes.Menu;
        SceneManager.scenes["TestScene"] = Scenes.TestScene;
        Resources.assets["Prefabs/Item"] = Scenes.Item;
        SceneManager.LoadScene("Menu");
        Engine.Frame(FrameLength);
        Print();
    }

    static int Argument(string[] args, string name, int fallback)
    {
        int i = Array.IndexOf(args, name);
        return i >= 0 && i + 1 < args.Length && int.TryParse(args[i + 1], out int value) ? value : fallback;
    }

    /// <summary>
    /// click NAME, slide NAME VALUE or wait SECONDS; then one frame and the screen. Anything else, or a
    /// name that is not shown, is said on one line and changes nothing.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        float number = 0;
        bool hasNumber = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2 && target != null:
                var eventData = new PointerEventData();
                foreach (IPointerEnterHandler handler in target.GetComponents<IPointerEnterHandler>())
                {
                    handler.OnPointerEnter(eventData);
                }
                foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(eventData);
                }
                target.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "slide" when words.Length == 3 && hasNumber && target?.GetComponent<Slider>() is Slider slider:
                slider.value = Math.Clamp(number, 0f, 1f);
                slider.onValueChanged.Invoke(slider.value);
                break;
            case "wait" when words.Length == 2 && hasNumber:
                for (int i = 0; i < Math.Round(number / FrameLength); i++)
                {
                    Engine.Frame(FrameLength);
                }
                break;
            case "click":
            case "slide":
                Console.WriteLine("nothing shown fits: " + line);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame(FrameLength);
        Print();
    }

    /// <summary>
    /// The shown object of that name: it and its parents active, and no Canvas on the way disabled.
    /// </summary>
    public static GameObject Find(string name) => Shown().FirstOrDefault(s => s.go.name == name).go;

    static IEnumerable<(GameObject go, int depth)> Shown() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => Shown(g.transform, 0));

    static IEnumerable<(GameObject go, int depth)> Shown(Transform transform, int depth)
    {
        GameObject go = transform.gameObject;
        if (!go.activeSelf || go.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
        {
            yield break;
        }
        yield return (go, depth);
        for (int i = 0; i < transform.childCount; i++)
        {
            foreach (var shown in Shown(transform.GetChild(i), depth + 1))
            {
                yield return shown;
            }
        }
    }

    /// <summary>
    /// The scene's name, then each shown object, indented under its parent, with what it shows.
    /// </summary>
    static void Print()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
        foreach (var (go, depth) in Shown())
        {
            string line = new string(' ', 2 * depth) + go.name;
            if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
            {
                line += " \"" + text.text?.Replace("\n", "\\n") + "\"";
            }
            if (go.GetComponent<Image>() is Image image && image.enabled)
            {
                line += " [" + image.sprite?.name + "]" + (go.GetComponent<Animator>() is Animator anim ? " Color=" + anim.GetInteger("Color") : "");
            }
            if (go.GetComponent<Slider>() is Slider slider)
            {
                line += " " + slider.value.ToString(CultureInfo.InvariantCulture);
            }
            if (go.GetComponent<ItemController>() != null)
            {
                line += " " + go.transform.localPosition;
            }
            Console.WriteLine(line);
        }
    }
}
