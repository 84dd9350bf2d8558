// The host's part of the game: registers the scenes it builds in code, opens the splash scene and runs the
// game, then takes a player's typed commands, one a line, until `quit` or the end of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string splash = "splashScene", swipe = "swipeScene", levels = "levelSelectionScene";

    /// <summary>
    /// Must run before any Load, because Host.Load throws ArgumentException for a name that has no
    /// registered builder. All six track names map to the same Track builder.
    /// </summary>
    public static void Register()
    {
        ConsoliAds.Instance.bundleIdentifier = "com.example.driftcar";
        Host.Register(splash, Splash);
        Host.Register("selectionScene", Menu);
        foreach (var track in tracks) Host.Register(track, Track);
        Host.Register(swipe, Swipe);
        Host.Register(levels, Levels);
    }

    /// <summary>Opens the splash scene and runs the game until the menu it loads has started.</summary>
    public static void Launch()
    {
        // Only frames advance the game, so the loop below spins until a script's load reaches
        // selectionScene. It never returns if no script does.
        Host.Load(splash);
        while (Host.scene != "selectionScene") Host.Frame();
        // Load only wakes objects. The menu's behaviours get Start on this extra frame, so the
        // menu is fully started before any command runs.
        Host.Frame();
    }
}

public static class Commands
{
    public const string help = "commands: click NAME · down NAME / up NAME · wait SECONDS · swipe X1 Y1 X2 Y2 · key escape · " +
        "trigger enter|exit OBJECT OTHER · skid on|off · move OBJECT X Y Z · load SCENE · show · quit";

    public static void Main()
    {
        Scenes.Register();
        Scenes.Launch();
        Console.WriteLine(help);
        // Stops on Application.Quit (Host.quit), at the end of input (ReadLine gives null) or on a
        // quit line. Blank lines reach Run and return at once.
        for (string line; !Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit";) Run(line);
    }

    /// <summary>The object of that name in the scene, the shown one first.</summary>
    public static GameObject Find(string name) =>
        Host.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Everything after the command word, rejoined with single spaces, so object names with
        // spaces work: "click  my  btn" gives rest "my btn".
        string rest = string.Join(" ", words.Skip(1));
        // Parses with the invariant culture, so 1.5 reads the same on any locale. A missing word
        // throws IndexOutOfRangeException and a non-number throws FormatException, and both are
        // caught below.
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "click": Press(rest, o => o.GetComponent<Button>().onClick?.Invoke()); break;
                // Down and up call the press and release pair stored in Ui.holds under the same
                // name, such as reverseBtn in the track scenes.
                case "down": Press(rest, o => Ui.holds[rest].down()); break;
                case "up": Press(rest, o => Ui.holds[rest].up()); break;
                // Seconds become frames at 60 a second: wait 0.5 runs 30 frames, stopping early if
                // the game quits.
                case "wait": Host.Run(F(1)); break;
                case "swipe":
                    // A swipe takes three frames: the touch begins at the first point, moves to
                    // the second and ends there.
                    Host.Frame(new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(F(1), F(2)) } });
                    Host.Frame(new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(F(3), F(4)) } });
                    Host.Frame(new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(F(3), F(4)) } });
                    break;
                case "key" when rest == "escape": Host.Frame(null, KeyCode.Escape); break;
                // Needs at least four words. The other object's name is every word after the
                // third, so it may contain spaces.
                case "trigger" when words.Length > 3:
                    Host.Trigger(words[1] == "enter", Find(words[2]), Find(string.Join(" ", words.Skip(3))));
                    break;
                case "skid": GameManager.Instance.isSkidMarkStart = rest == "on"; break;
                case "move":
                    // The last three words are the coordinates and the name is everything between.
                    // For example, "move car 0 1 2 3" moves "car 0" to (1, 2, 3). Too few words
                    // end in one of the caught exceptions.
                    Find(string.Join(" ", words.Skip(1).Take(words.Length - 4))).transform.position = new Vector3(F(words.Length - 3), F(words.Length - 2), F(words.Length - 1));
                    break;
                case "load": Host.Load(rest); break;
                case "show": Show(); break;
                default: Console.WriteLine(help); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException)
        {
            // Reached only for the four exception types in the filter, after which the loop goes
            // on. Any other exception propagates out of Run.
            Console.WriteLine("can't do that here: " + e.Message);
        }
    }

    /// <summary>A button responds only when it and all its parents are shown and it is enabled.</summary>
    static void Press(string name, Action<GameObject> press)
    {
        var o = Find(name);
        if (o?.GetComponent<Button>() is Button b && b.enabled && o.activeInHierarchy) press(o);
        else Console.WriteLine(name + " can't be pressed now");
    }

    /// <summary>Prints the scene: every shown object under its parent with what it shows, then volume and time scale.</summary>
    public static void Show()
    {
        Console.WriteLine("scene: " + Host.scene);
        foreach (var o in Host.Objects.Where(o => o.transform.parent == null)) Show(o, "");
        Console.WriteLine($"volume {AudioListener.volume}, timeScale {Time.timeScale}");
    }

    static void Show(GameObject o, string indent)
    {
        // An inactive object hides its whole subtree, since the recursion below is never reached.
        if (!o.activeSelf) return;
        var t = o.transform;
        string line = indent + o.name;
        if (o.GetComponent<Text>() is Text text) line += $" \"{text.text}\"" + (text.enabled ? "" : " (off)") + (text.color.r == 1 && text.color.g == 1 && text.color.b == 1 ? "" : " " + text.color);
        if (o.GetComponent<Image>() is Image image) line += (image.fillAmount < 1 ? $" fill {image.fillAmount:0.##}" : "") + (image.color.a < 1 ? $" alpha {image.color.a:0.##}" : "") + (image.sprite != null ? " sprite " + image.sprite.name : "");
        // Compares the printed text. The stub's Vector3 prints zero as (0, 0, 0), so default
        // positions are left out.
        if (t.position.ToString() != "(0, 0, 0)") line += " at " + t.position;
        if (t.localScale.ToString() != "(1, 1, 1)") line += " scale " + t.localScale;
        if (t.rotation.eulerAngles.ToString() != "(0, 0, 0)") line += " turned " + t.rotation.eulerAngles;
        if (o.GetComponent<Button>() is Button b) line += b.enabled ? " [button]" : " [button off]";
        // IndexOf gives -1 for anything not in myCars, so only showroom cars get a paint, read
        // from carMaterials at the same index.
        if (selectionSceneScript.instance is selectionSceneScript m && m.myCars.IndexOf(o) is int car && car >= 0) line += " paint " + m.carMaterials[car].color;
        if (o.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) line += " playing";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, indent + "  ");
    }
}
