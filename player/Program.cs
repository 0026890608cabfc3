// The start: does the Unity player's part for the game and nothing more. It builds the scene, runs the
// frame loop (60 frames a second of game time) and reads typed commands, one a line, from standard
// input or from the file named as its argument.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1f / 60f;

    /// <summary>True once the game has ended (Application.Quit) or `quit` was typed.</summary>
    public static bool Ended { get; private set; }

    static Program() => Application.quitting += () => Ended = true;

    public static int Main(string[] args)
    {
        Application.persistentDataPath = Directory.CreateDirectory("save").FullName;
        Start();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        string line;
        while (!Ended && (line = input.ReadLine()) != null)
        {
            if (echo) Console.WriteLine("> " + line);
            Do(line);
        }
        return 0;
    }

    /// <summary>A start of the game: the scene built and loaded (Awake), then its first frame.</summary>
    public static void Start()
    {
        Resources.rootFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        SceneRunner.Reset();
        Ended = false;
        Scene.Build();
        SceneRunner.Load();
        SceneRunner.Frame(FrameTime);
    }

    /// <summary>Runs one typed command; a mistake in it prints one line and changes nothing.</summary>
    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject g = w.Length > 1 && new[] { "click", "enter", "exit", "slide" }.Contains(w[0]) ? Active(w[1]) : null;
        switch (w[0])
        {
            case "click" when g != null:
                Point(((RectTransform)g.transform).ScreenCentre());
                Fire("Click", InputActionPhase.Started);
                SceneRunner.Frame(FrameTime);
                Fire("Click", InputActionPhase.Canceled);
                if (g.GetComponent<Button>() is Button b) SceneRunner.Guard(() => b.onClick.Invoke());
                break;
            case "enter" when g != null:
                Point(((RectTransform)g.transform).ScreenCentre());
                foreach (var h in g.GetComponents<IPointerEnterHandler>()) SceneRunner.Guard(() => h.OnPointerEnter(new PointerEventData(EventSystem.current)));
                break;
            case "exit" when g != null:
                foreach (var h in g.GetComponents<IPointerExitHandler>()) SceneRunner.Guard(() => h.OnPointerExit(new PointerEventData(EventSystem.current)));
                break;
            case "slide" when g != null && w.Length > 2 && g.GetComponent<Slider>() != null && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float v):
                SceneRunner.Guard(() => g.GetComponent<Slider>().value = v);
                break;
            case "press" when Coords(w, out Vector2 p):
                Point(p);
                Fire("Click", InputActionPhase.Started);
                break;
            case "move" when Coords(w, out Vector2 p):
                Point(p);
                break;
            case "release":
                Fire("Click", InputActionPhase.Canceled);
                break;
            case "key" when w.Length > 1 && w[1] == "space":
                Fire("Space", InputActionPhase.Performed);
                break;
            case "wait" when w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s):
                for (int i = 0; i < Math.Round(s / FrameTime) && !Ended; i++) SceneRunner.Frame(FrameTime);
                return;
            case "show":
                foreach (var r in Scene.roots.Where(r => r.activeSelf)) Show(r.transform, 0);
                return;
            case "quit":
                Ended = true;
                return;
            case "click": case "enter": case "exit": case "slide":
                Console.WriteLine(g == null && w.Length > 1 ? $"no active UI object {w[1]}" : $"usage: {w[0]} NAME{(w[0] == "slide" ? " VALUE (a slider)" : "")}");
                return;
            default:
                Console.WriteLine($"unknown command: {line.Trim()} (click, enter, exit NAME; slide NAME VALUE; press X Y; move X Y; release; key space; wait SECONDS; show; quit)");
                return;
        }
        SceneRunner.Frame(FrameTime);
    }

    static GameObject Active(string name)
    {
        GameObject g = GameObject.Find(name);
        return g != null && g.transform is RectTransform ? g : null;
    }

    static bool Coords(string[] w, out Vector2 p)
    {
        p = default;
        if (w.Length < 3 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            || !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return false;
        p = new Vector2(x, y);
        return true;
    }

    /// <summary>The mouse moves to p; the pointer action hands the new position on.</summary>
    static void Point(Vector2 p)
    {
        Mouse.current.position.value = p;
        Fire("Point", InputActionPhase.Performed, p);
    }

    static void Fire(string action, InputActionPhase phase, object value = null) =>
        SceneRunner.Guard(() => Scene.actions[action](new InputAction.CallbackContext(phase, value)));

    /// <summary>One line an active object, indented under its parent, with what it shows.</summary>
    static void Show(Transform t, int depth)
    {
        var sb = new StringBuilder(new string(' ', depth * 2) + t.name);
        void Add(string s) => sb.Append("  " + s);
        string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
        if (t.localScale != Vector3.one) Add($"scale {t.localScale}");
        if (t.GetComponent<Text>() is Text txt) Add($"\"{txt.text.Replace(Environment.NewLine, "/")}\"");
        if (t.GetComponent<Image>() is Image img)
        {
            Add($"sprite {img.sprite?.name}");
            if (img.color.a != 1) Add($"alpha {F(img.color.a)}");
            if (img.fillAmount != 1) Add($"fill {F(img.fillAmount)}");
        }
        if (t.GetComponent<Slider>() is Slider sl) Add($"value {F(sl.value)}");
        if (t.GetComponent<CanvasGroup>() is CanvasGroup cg && cg.alpha != 1) Add($"alpha {F(cg.alpha)}");
        if (t.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) Add($"playing {a.clip.name} volume {F(a.volume)}");
        if (t.GetComponent<Animator>() is Animator an)
            Add($"position {t.position}  state {Scene.states.First(n => an.GetCurrentAnimatorStateInfo(0).IsName(n))}");
        if (t.GetComponent<SkinnedMeshRenderer>() is SkinnedMeshRenderer smr)
            Add(string.Join(" ", Enumerable.Range(0, smr.sharedMesh.blendShapeCount).Where(i => smr.GetBlendShapeWeight(i) != 0)
                .Select(i => $"{smr.sharedMesh.GetBlendShapeName(i)} {F(smr.GetBlendShapeWeight(i))}")));
        Console.WriteLine(sb.ToString().TrimEnd());
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1);
    }
}
