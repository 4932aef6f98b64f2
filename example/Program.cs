// The start: stands in for the engine's player. Reads one command a line, runs frames with that
// input and prints what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the title, then turns each typed command into frames of input: key, esc, tap left|right
/// [top], click NAME, wait N.
/// </summary>
public static class Host
{
    public static bool ended { get; private set; }

    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        while (!ended && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.WriteLine(Show());
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        ended = false;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    static void Quit() => ended = true;

    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "key":
                Frame(new Touch[0], KeyCode.Space);
                break;
            case "esc":
                Frame(new Touch[0], KeyCode.Escape);
                break;
            case "tap":
                // A tap begins in one frame and ends in the next; the top 40% is for the buttons.
                var at = new Vector2(Screen.width * (words.Contains("left") ? 0.25f : 0.75f), Screen.height * (words.Contains("top") ? 0.8f : 0.3f));
                Frame(new[] { new Touch { position = at, phase = TouchPhase.Began } });
                Frame(new[] { new Touch { position = at, phase = TouchPhase.Ended } });
                break;
            case "click":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words.ElementAtOrDefault(1));
                if (button != null && button.isActiveAndEnabled) button.onClick.Invoke();
                Frame(new Touch[0]);
                break;
            case "wait":
                int.TryParse(words.ElementAtOrDefault(1), out int frames);
                for (int i = 0; i < frames && !ended; i++) Frame(new Touch[0]);
                break;
            default:
                Console.WriteLine("commands: key, esc, tap left|right [top], click NAME, wait N (frames, 60 a second)");
                break;
        }
    }

    public static void Frame(Touch[] touches, params KeyCode[] keys)
    {
        Input.Set(touches, keys);
        Engine.RunFrame();
    }

    /// <summary>What the screen shows: scene, time, music, players, hazards, active UI and texts.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        AudioSource music = Object.FindObjectOfType<BGMManager>()?.GetComponent<AudioSource>();
        screen.AppendLine($"scene {SceneManager.GetActiveScene().buildIndex}  timeScale {Time.timeScale}  music {(music != null && music.isPlaying ? music.clip.name : "none")}");
        if (GameManager.instance != null)
        {
            foreach (GameObject p in GameManager.instance.Player)
                screen.AppendLine($"{p.name} at {(Vector2)p.transform.position} alpha {p.GetComponent<SpriteRenderer>().material.color.a} {(p.GetComponent<PlayerMovement>().isDead ? "dead" : "alive")} {State(p)}");
            Spike spike = Object.FindObjectOfType<Spike>();
            Switchs platform = Object.FindObjectOfType<Switchs>();
            screen.AppendLine($"spikes alpha {spike.GetComponent<SpriteRenderer>().material.color.a}  platforms alpha {platform.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>().material.color.a}  camera at {(Vector2)Object.FindObjectOfType<CameraFollow>().transform.position}");
        }
        screen.AppendLine("shown: " + string.Join(" ", Scenes.shown.Where(go => go.activeInHierarchy).Select(Label)));
        foreach (Text text in Object.FindObjectsOfType<Text>())
            if (text.text != "") screen.AppendLine($"{text.name}: {text.text}");
        return screen.ToString();
    }

    static string Label(GameObject go)
    {
        string label = go.name;
        Image image = go.GetComponent<Image>();
        if (image != null && image.overrideSprite != null) label += $"[{image.overrideSprite.name}]";
        if (go.GetComponent<RectTransform>() is RectTransform rect) label += $"[{rect.sizeDelta.x}x{rect.sizeDelta.y}]";
        if (State(go) is string state) label += $"({state})";
        Button button = go.GetComponent<Button>();
        if (button != null && !button.enabled) label += "(disabled)";
        return label;
    }

    /// <summary>The animation state an enabled Animator plays, or null.</summary>
    public static string State(GameObject go)
    {
        Animator anim = go.GetComponent<Animator>();
        return anim != null && anim.enabled ? Scenes.states.FirstOrDefault(s => anim.GetCurrentAnimatorStateInfo(0).IsName(s)) : null;
    }
}
