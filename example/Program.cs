// Example host: the frame loop and the typed commands; tests drive the game through Host.Run too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into game actions: each command finds objects by path, acts on them, then
/// ticks FramesAfter frames so the results appear in the next look.
/// </summary>
public static class Host
{
    /// <summary>
    /// Number of frames ticked after every command that reaches the end of Run, and once at
    /// startup, so that the effects of a click or call have played before the next look.
    /// </summary>
    public static int FramesAfter = 5;
    /// <summary>
    /// Invariant culture for parsing and printing numbers, so "0.5" means a half and output uses a
    /// dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static IEnumerable<Transform> Roots() => Engine.RootTransforms;

    // "Root/child/…" from any scene root, active or not; a segment "#n" is the n-th child (from 0).
    public static GameObject Find(string path)
    {
        // Example: "Canvas/#2/Label" matches a root named Canvas, takes its third child, then that
        // child's child named Label. The first root along which the whole path resolves wins, so
        // roots with the same name are tried in turn.
        string[] parts = path.Split('/');
        foreach (Transform r in Roots().ToList())
        {
            Transform t = r.name == parts[0] ? r : null;
            for (int i = 1; i < parts.Length && t != null; i++)
                t = !parts[i].StartsWith("#") ? t.Find(parts[i]) : int.Parse(parts[i].Substring(1)) < t.childCount ? t.GetChild(int.Parse(parts[i].Substring(1))) : null;
            if (t != null) return t.gameObject;
        }
        return null;
    }

    // Runs one command line; false after quit.
    public static bool Run(string line)
    {
        // Splits on spaces and drops empty entries, so no argument can itself contain a space.
        string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are comments; they return without ticking any
        // frames.
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        try
        {
            switch (a[0])
            {
                case "look": Console.Write(Look(a.Length > 1 ? a[1] : null)); break;
                case "click": Click(Need(a, 1)); break;
                case "call": Call(Need(a, 1), Arg(a, 2), a.Skip(3).ToArray()); break;
                case "tap": Input.Tap(); break;
                case "key":
                    KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), Arg(a, 1), true);
                    Input.SetKey(k, true);
                    // The key stays held while the engine runs for the given seconds (0.1 by
                    // default), and is then released.
                    Engine.Run(a.Length > 2 ? float.Parse(a[2], Inv) : 0.1f);
                    Input.SetKey(k, false);
                    break;
                // wait returns early, so no FramesAfter ticks follow the timed run.
                case "wait": Engine.Run(float.Parse(Arg(a, 1), Inv)); return true;
                // quit saves PlayerPrefs and returns false, which makes Main stop reading input.
                case "quit": PlayerPrefs.Save(); return false;
                // An unknown command prints the usage text and returns without ticking.
                default: Console.WriteLine("commands: look [path] | click <path> | call <path> <method> [args] | tap | key <KeyCode> [s] | wait <s> | quit"); return true;
            }
        }
        catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e).Message); }
        // Errors are printed, not rethrown. A TargetInvocationException from a reflection call is
        // unwrapped so the invoked method's own message shows. In both cases these frames still
        // tick.
        for (int i = 0; i < FramesAfter; i++) Engine.Tick();
        return true;
    }

    /// <summary>
    /// A missing positional argument throws, and Run's catch reports it.
    /// </summary>
    static string Arg(string[] a, int i) => i < a.Length ? a[i] : throw new ArgumentException("missing argument");

    /// <summary>
    /// Rejects missing objects and objects inactive in the hierarchy, so click and call only act on
    /// live objects. Using a[i] in the messages is safe because Arg has already checked the index.
    /// </summary>
    static GameObject Need(string[] a, int i)
    {
        GameObject g = Find(Arg(a, i));
        if (g == null) throw new ArgumentException("no object " + a[i]);
        if (!g.activeInHierarchy) throw new ArgumentException(a[i] + " is not active");
        return g;
    }

    /// <summary>
    /// Tries three ways in order: an interactable Button's onClick; otherwise every
    /// IPointerClickHandler component, given a fresh PointerEventData; otherwise any parameterless
    /// OnMouseDown, of any visibility, on each component.
    /// </summary>
    static void Click(GameObject g)
    {
        Button b = g.GetComponent<Button>();
        if (b != null && b.interactable) { b.onClick.Invoke(); return; }
        // Button is left out because it is itself an IPointerClickHandler, so a non-interactable
        // Button is not pressed through this second route.
        List<IPointerClickHandler> hs = g.GetComponents<MonoBehaviour>().OfType<IPointerClickHandler>().Where(h => !(h is Button)).ToList();
        foreach (IPointerClickHandler h in hs) h.OnPointerClick(new PointerEventData());
        if (hs.Count > 0) return;
        bool any = false;
        foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mb, null); any = true; }
        }
        // Reports a disabled button separately from an object that has nothing clickable.
        if (!any) Console.WriteLine(b != null ? "button is not interactable" : "nothing to click");
    }

    /// <summary>
    /// Walks the components in GetComponents order and picks public instance methods by name,
    /// skipping property accessors and other special-name methods. The first overload whose extra
    /// parameters all have defaults is invoked. Example: args ["3"] against Foo(int n, bool b =
    /// false) gives the values [3, false].
    /// </summary>
    static void Call(GameObject g, string method, string[] args)
    {
        foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
            foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == method && !x.IsSpecialName && x.GetParameters().Length >= args.Length))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Skip(args.Length).Any(p => !p.HasDefaultValue)) continue;
                object[] vals = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                object r = m.Invoke(mb, vals);
                // Results of non-void methods are printed after "=> ".
                if (m.ReturnType != typeof(void)) Console.WriteLine("=> " + r);
                return;
            }
        throw new ArgumentException("no public instance method " + method + " with " + args.Length + " argument(s) on " + g.name);
    }

    /// <summary>
    /// Enums parse case-insensitively and strings pass through unchanged. Other types go through
    /// ChangeType with the invariant culture, so "1.5" becomes 1.5f for a float parameter.
    /// </summary>
    static object Convert(string s, Type t) =>
        t.IsEnum ? Enum.Parse(t, s, true) : t == typeof(string) ? s : System.Convert.ChangeType(s, t, Inv);

    /// <summary>
    /// With no path, prints a status header and the trees of all active roots. With a path, prints
    /// that object's subtree even if nothing in it has a description.
    /// </summary>
    public static string Look(string path = null)
    {
        StringBuilder sb = new StringBuilder();
        if (path == null)
        {
            // Level is printed plus one, so Zone 2 with Level 0 shows "level 2-1".
            sb.AppendLine(string.Format(Inv, "time {0:0.0}s  playing {1}  level {2}-{3}  run souls {4}  souls {5}",
                Time.time, GameController.IsPlaying, GameController.Zone, GameController.Level + 1, GameController.NumSoul, GameData.NumSoul));
            foreach (Transform r in Roots().ToList()) if (r.gameObject.activeSelf) Look(r, 0, sb, false);
        }
        else
        {
            GameObject g = Find(path);
            if (g == null) return "no object " + path + "\n";
            if (!g.activeInHierarchy) return path + " is not active\n";
            Look(g.transform, 0, sb, true);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Children are rendered into a separate builder first because they decide whether this node
    /// prints. A node shows if it is forced, has a description, or has an active descendant that
    /// printed. Example: an undescribed Canvas with one Button child prints both lines, with the
    /// button indented two spaces deeper.
    /// </summary>
    static bool Look(Transform t, int depth, StringBuilder sb, bool force)
    {
        StringBuilder kids = new StringBuilder();
        bool any = false;
        // Children whose own activeSelf is false are skipped, together with their whole subtrees.
        foreach (Transform c in t) if (c.gameObject.activeSelf) any |= Look(c, depth + 1, kids, false);
        string info = Describe(t.gameObject);
        if (!force && !any && info.Length == 0) return false;
        sb.Append(' ', depth * 2).Append(t.name).Append(info).AppendLine();
        sb.Append(kids);
        return true;
    }

    /// <summary>
    /// Builds a one-line suffix of readable state. An empty result means nothing notable, which
    /// Look uses to prune the tree.
    /// </summary>
    static string Describe(GameObject g)
    {
        StringBuilder s = new StringBuilder();
        Text text = g.GetComponent<Text>();
        if (text != null && text.text.Length > 0) s.Append(" \"" + text.text + "\"");
        TextMesh mesh = g.GetComponent<TextMesh>();
        if (mesh != null && !string.IsNullOrEmpty(mesh.text)) s.Append(" \"" + mesh.text + "\"");
        Button b = g.GetComponent<Button>();
        if (b != null) s.Append(b.interactable ? " [button]" : " [button, off]");
        Image img = g.GetComponent<Image>();
        // Fill is shown only when it is below 1, so full images add nothing.
        if (img != null && img.fillAmount < 1) s.Append(string.Format(Inv, " fill {0:0.00}", img.fillAmount));
        GamePage page = g.GetComponent<GamePage>();
        if (page != null && page.ImgHpProgres != null) s.Append(string.Format(Inv, " HP bar {0:0.00}", page.ImgHpProgres.fillAmount));
        Player p = g.GetComponent<Player>();
        if (p != null)
            s.Append(string.Format(Inv, " at ({0:0.0}, {1:0.0}) HP {2:0}/{3:0}{4}{5} playing {6}", p.transform.position.x, p.transform.position.y,
                p.PlayerHp, p.PlayerMaxHp, p.IsFacingLeft ? " facing left" : "", p.IsLive ? "" : " dead", p.SpinAni.AnimationName));
        Enemy e = g.GetComponent<Enemy>();
        if (e != null) s.Append(string.Format(Inv, " enemy at ({0:0.0}, {1:0.0}) HP {2:0}/{3:0}{4} playing {5}", e.transform.position.x, e.transform.position.y, e.CurHp, e.Hp, e.IsLive ? "" : " dead", e.GetComponent<EnemyAnimation>().Ani.AnimationName));
        ButtonToggle bt = g.GetComponent<ButtonToggle>();
        Text right = bt != null ? bt.transform.Find("TextRight")?.GetComponent<Text>() : null;
        // Toggle state is read from the TextRight label's color: white means on.
        if (right != null) s.Append(right.color == Color.white ? " [on]" : " [off]");
        HitControl hc = g.GetComponent<HitControl>();
        if (hc != null && !hc.enabled) s.Append(" (closed)");
        ObjectItem o = g.GetComponent<ObjectItem>();
        if (o != null) s.Append(" HP " + o.Hp);
        CheckPoint cp = g.GetComponent<CheckPoint>();
        // A checkpoint whose collider is disabled is reported as reached.
        if (cp != null) s.Append(cp.GetComponent<Collider2D>().enabled ? " checkpoint" : " checkpoint (reached)");
        // Marks objects that the OnMouseDown fallback in Click would reach.
        if (g.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null))
            s.Append(" [clickable]");
        return s.ToString();
    }
}

public static class Program
{
    /// <summary>
    /// Builds the scene and ticks FramesAfter frames so startup settles. It then runs commands from
    /// the file named by the first argument, or from standard input.
    /// </summary>
    public static void Main(string[] args)
    {
        GameScene.Build();
        for (int i = 0; i < Host.FramesAfter; i++) Engine.Tick();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        // Commands are echoed when input comes from a file or a redirect, so a transcript shows
        // each command before its output.
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (echo) Console.WriteLine("> " + line);
            if (!Host.Run(line)) return;
        }
        // End of input saves PlayerPrefs, just as quit does.
        PlayerPrefs.Save();
    }
}
