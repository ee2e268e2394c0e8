// The console host: does what the Unity player does. Loads a scene, runs frames of 1/30 s and passes on
// taps and button presses read as commands, one a line. It holds no game rules.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main feeds each line of standard input to Do. Every command except frames, show, prefs and quit
/// ends with at least one Engine.Frame, so its effects are settled before the next line is read.
/// show and prefs only print and never advance time.
/// </summary>
public class Host
{
    /// <summary>
    /// The same writer is also handed to Engine.Log, so command results and engine log lines come
    /// out interleaved on one stream in the order they happen.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Only the quit command sets this, and Main stops reading input once it is true.
    /// </summary>
    public bool Quit { get; private set; }

    public Host(TextWriter output)
    {
        this.output = output;
        Engine.Log = output;
    }

    public static int Main(string[] args)
    {
        var host = new Host(Console.Out);
        // With no argument the scene named "Main" is loaded.
        host.Start(args.Length > 0 ? args[0] : "Main");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Do(line);
        // When input runs out without a quit command, one is sent anyway, so Engine.Quit still
        // runs before the process returns 0.
        if (!host.Quit) host.Do("quit");
        return 0;
    }

    /// <summary>Starts the time server that daily sign-in asks, then loads the first scene.</summary>
    public void Start(string scene)
    {
        if (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") == null)
            Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "www.hko.gov.hk=127.0.0.1:" + TimeServer.Start());
        Engine.LoadScene(scene);
        // One frame runs right after loading, so the scene's first update has happened before any
        // command.
        Engine.Frame();
    }

    /// <summary>Runs one command; what it prints goes to the output.</summary>
    public void Do(string line)
    {
        // The line splits into a command word and everything after it. Blank lines and lines whose
        // first word starts with # are skipped.
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = w.Length > 1 ? w[1].Trim() : "";
        try
        {
            switch (w[0])
            {
                case "frames": Engine.Frames(int.Parse(rest)); break;
                case "tap":
                    // "tap x y" taps that screen point. With fewer than two numbers, the tap goes
                    // to the middle of the screen.
                    var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                    Input.Tap(xy.Length > 1 ? xy[0] : Screen.width / 2f, xy.Length > 1 ? xy[1] : Screen.height / 2f);
                    Engine.Frame();
                    break;
                case "drag":
                    // "drag x0 y0 x1 y1 n" holds at n+1 evenly spaced points, one frame each, then
                    // lifts with one more frame. For example, drag 0 0 100 0 4 holds at x = 0, 25,
                    // 50, 75, 100 over 5 frames.
                    var d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                    for (int i = 0; i <= d[4]; i++)
                    {
                        Input.Hold(d[0] + (d[2] - d[0]) * i / d[4], d[1] + (d[3] - d[1]) * i / d[4]);
                        Engine.Frame();
                    }
                    Input.Lift();
                    Engine.Frame();
                    break;
                case "call": Call(rest); Engine.Frame(); break;
                case "press": Press(rest); Engine.Frame(); break;
                case "type": Type(rest); Engine.Frame(); break;
                case "show": Show(rest); break;
                case "prefs":
                    // Keys are sorted ordinally so that the listing order does not depend on how
                    // PlayerPrefs stores them.
                    foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
                        output.WriteLine(p.Key + " = " + Format(p.Value));
                    break;
                case "quit": Engine.Quit(); Quit = true; break;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception ex) when (!(ex is TargetInvocationException))
        {
            // Bad arguments, missing objects and refusals from the helpers below end up here as
            // one "error:" line, and the command has no further effect.
            output.WriteLine("error: " + ex.Message);
        }
        catch (TargetInvocationException ex)
        {
            // An exception thrown inside a game method run through reflection arrives wrapped. Its
            // inner exception is logged through the engine, as a runtime error in the game would
            // be, rather than as a command error.
            Engine.LogException(ex.InnerException);
        }
    }

    /// <summary>
    /// Floats print with up to three decimals in the invariant culture: 2f gives "2" and 1.23456f
    /// gives "1.235".
    /// </summary>
    static string Format(object v) => v is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : v.ToString();

    /// <summary>
    /// Throws rather than returning null, so every command that names an object fails with a
    /// message that says which path was missing.
    /// </summary>
    static GameObject Path(string path) => Engine.FindPath(path) ?? throw new ArgumentException("no object at " + path);

    /// <summary>What a button wired to Type.Method in the editor does: calls it on the active component of that type.</summary>
    void Call(string rest)
    {
        string[] w = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // The syntax is Type.Method[@path] args. The last dot splits the type from the method, so
        // CompleteProject.Purchaser.Buy gives the type CompleteProject.Purchaser and the method
        // Buy.
        string[] at = w[0].Split('@', 2);
        int dot = at[0].LastIndexOf('.');
        string typeName = at[0].Substring(0, dot), method = at[0].Substring(dot + 1);
        // Arguments are split on spaces, so none can contain a space. Writing two double quotes
        // passes an empty string.
        string[] args = (w.Length > 1 ? w[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            .Select(a => a == "\"\"" ? "" : a).ToArray();
        // The type is matched by full name or short name among the types of the assembly that
        // holds GameManager. The first match wins.
        var type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.FullName == typeName || t.Name == typeName)
            ?? throw new ArgumentException("no type " + typeName);
        // With @path the component is taken from that object. Without it, the first active object
        // of that type that FindObjectOfType returns is used.
        var target = (at.Length > 1 ? Path(at[1]).GetComponent(type) : UnityEngine.Object.FindObjectOfType(type))
            ?? throw new ArgumentException("no active " + typeName);
        if (type == typeof(CompleteProject.Purchaser) && method == "BuyCoinSuccess")
            throw new ArgumentException("Purchaser.BuyCoinSuccess runs only on a completed payment, and no payment is made here");
        // A method is a candidate when the arguments cover all its required parameters and do not
        // exceed its parameter count. Candidates are tried fewest parameters first, so with one
        // argument Foo(int) is tried before Foo(int, bool = false).
        var ms = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length)
            .OrderBy(x => x.GetParameters().Length).ToList();
        foreach (var m in ms)
        {
            object[] values;
            // Optional parameters past the given arguments take their default values. If
            // converting fails, the next candidate is tried. Only the last candidate's conversion
            // error reaches the caller.
            try { values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray(); }
            catch (Exception) when (m != ms.Last()) { continue; }
            m.Invoke(target, values);
            return;
        }
        throw new ArgumentException("no public method " + method + " taking " + args.Length + " arguments");
    }

    static object Convert(string s, System.Type t)
    {
        // GameObject and Component parameters are given as paths, enum names match
        // case-insensitively, and a Vector2 is written "x,y" (for example "1.5,-2"). Everything
        // else goes through ChangeType with the invariant culture.
        if (t == typeof(GameObject)) return Path(s);
        if (typeof(Component).IsAssignableFrom(t)) return Path(s).GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " at " + s);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector2))
        {
            var xy = s.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Vector2(xy[0], xy[1]);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    void Press(string path)
    {
        var go = Path(path);
        var b = go.GetComponent<Button>() ?? throw new ArgumentException("no Button at " + path);
        // A button that is inactive in the hierarchy, disabled or not interactable is refused, as
        // a player could not press it. Otherwise its onClick runs directly.
        if (!go.activeInHierarchy || !b.enabled || !b.interactable) throw new ArgumentException(path + " can't be pressed now");
        b.onClick.Invoke();
    }

    void Type(string rest)
    {
        // "type path text": because the split makes at most two parts, the text may contain
        // spaces. Leaving it out types an empty string.
        string[] w = rest.Split(' ', 2);
        string text = w.Length > 1 ? w[1] : "";
        var go = Path(w[0]);
        if (go.GetComponent<Dropdown>() is Dropdown d)
        {
            // A dropdown option is chosen by its exact text, and setting value selects that index.
            int i = d.options.FindIndex(o => o.text == text);
            d.value = i >= 0 ? i : throw new ArgumentException("no option " + text + " at " + w[0]);
            return;
        }
        var f = go.GetComponent<InputField>() ?? throw new ArgumentException("no InputField or Dropdown at " + w[0]);
        f.text = text;
        // onEndEdit is invoked with the new text after it is set, as finishing an edit would.
        f.onEndEdit.Invoke(text);
    }

    void Show(string path)
    {
        // With no path, every root is listed and the children of objects that are off are hidden.
        // With a path, that object's whole subtree is listed, including children that are off.
        if (path == "") foreach (var r in Engine.Roots) Show(r.transform, 0, false);
        else Show(Path(path).transform, 0, true);
    }

    void Show(Transform t, int depth, bool all)
    {
        var go = t.gameObject;
        // Each object takes one line, indented two spaces for each level of depth.
        var s = new System.Text.StringBuilder(new string(' ', depth * 2) + go.name);
        bool ui = InUI(t);
        if (!go.activeSelf) s.Append(" (off)");
        foreach (var c in go.GetComponents<Component>())
            switch (c)
            {
                // Newlines in a text are written as \n, so that each object stays on one line.
                case Text x: s.Append(" text=\"" + x.text.Replace("\n", "\\n") + "\"" + Tint(x.color)); break;
                case Image x:
                    if (x.sprite != null) s.Append(" sprite=" + x.sprite.name);
                    // Fill is only shown when it differs from 1.
                    if (x.fillAmount != 1) s.Append(" fill=" + Format(x.fillAmount));
                    s.Append(Tint(x.color));
                    break;
                case Slider x: s.Append(" slider=" + Format(x.value)); break;
                case Toggle x: s.Append(" toggle=" + (x.isOn ? "on" : "off")); break;
                case InputField x: s.Append(" input=\"" + x.text + "\""); break;
                case Dropdown x: s.Append(" dropdown=" + x.options[x.value].text); break;
                case Button x: if (!x.interactable || !x.enabled) s.Append(" button(disabled)"); break;
                // For UI objects a disabled animator is not reported.
                case Animator x: if (!x.enabled && !ui) s.Append(" animator=off"); break;
                case AudioSource x: if (x.lastOneShot != null) s.Append(" sound=" + x.lastOneShot.name); break;
            }
        // The z rotation is rounded to whole degrees modulo 360, so 359.6 rounds to 360 and gives
        // 0, which is not shown.
        int rot = (int)Math.Round(t.eulerAngles.z) % 360;
        // UI objects get no position, because their texts and images say where they are. Other
        // objects show a position only when x or y is not zero.
        if (!ui && (t.position.x != 0 || t.position.y != 0)) s.Append(" at=(" + Format(t.position.x) + "," + Format(t.position.y) + ")");
        if (!ui && rot != 0) s.Append(" rot=" + rot);
        // "..." marks an object that is off and whose children are left out of this listing.
        if (!go.activeSelf && !all && t.childCount > 0) s.Append(" ...");
        output.WriteLine(s);
        if (go.activeSelf || all)
            foreach (Transform c in t) Show(c, depth + 1, all);
    }

    /// <summary>Whether the object is part of a UI (under a RectTransform), whose place the texts and images tell.</summary>
    static bool InUI(Transform t) => t != null && (t is RectTransform || InUI(t.parent));

    /// <summary>
    /// White prints nothing. Other colours print r, g and b with up to two decimals, and alpha is
    /// left out, so (1, 0.5, 0) gives " color=(1,0.5,0)".
    /// </summary>
    static string Tint(Color c) => c == Color.white ? "" : string.Format(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##})", c.r, c.g, c.b);
}
