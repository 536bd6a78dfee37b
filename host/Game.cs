/*
 * Drives the game from text. Start registers the scenes, resets the runtime, loads scene 0 and
 * runs its first frame, and each later Run turns one command line into simulated input, a handler
 * call or a text dump of the screen. Every command that changes something ends by running at least
 * one Runtime.Frame, so the next command sees its effects. Run reports only the script errors
 * logged since the previous call, tracked through errorsShown, so Start must come before the first
 * Run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game on its first scene and carries out the player's typed input,
/// one command a line, printing what the screen shows.
/// </summary>
public static class Game
{
    /// <summary>
    /// How many entries of Runtime.Errors have been printed so far; Run skips that many, then moves
    /// the mark to the current count, so each error is printed once.
    /// </summary>
    static int errorsShown;

    /// <summary>Loads the first scene (Car_UI_New) and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        Runtime.Reset();
        // Zeroed before the scene loads, so any error logged during LoadScene and the first frame
        // is printed after the first command's output.
        errorsShown = 0;
        Runtime.LoadScene(0);
        Runtime.Frame();
    }

    public const string Help = @"commands:
  press OBJECT [METHOD [ARG]]  click the object's button, or call a public handler of one of its components
  type OBJECT TEXT             type text into an input field
  key KEY                      press a key (Escape, C, R, E, LeftArrow, RightArrow, UpArrow, DownArrow)
  tap [X Y]                    tap the screen (the middle by default)
  swipe left|right             swipe across the screen
  tilt X                       tilt the device sideways (-1 left .. 1 right; 0 level)
  wait SECONDS                 let game time run
  show                         print the scene and every active UI object
  prefs                        print the saved values
  quit";

    /// <summary>Carries out one command and returns what it prints, then any new script errors.</summary>
    public static string Run(string line)
    {
        var output = new StringBuilder();
        // Runs of spaces count as one separator because empty entries are dropped. A blank line or
        // one starting with # returns nothing at once, not even pending errors.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        try
        {
            switch (words[0])
            {
                case "press": output.Append(Press(words)); break;
                case "type":
                    // The text is taken as typed, after "type OBJECT ": spaces and all.
                    int end = line.IndexOf(words[1], line.IndexOf(words[0]) + words[0].Length) + words[1].Length;
                    output.Append(Type(words[1], end < line.Length ? line.Substring(end + 1) : ""));
                    break;
                case "key":
                    // Key names match KeyCode ignoring case; an unknown name throws
                    // ArgumentException, caught below. The key is set down and up again before the
                    // one frame runs.
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    Input.SetKey(key, true);
                    Input.SetKey(key, false);
                    Runtime.Frame();
                    break;
                case "tap":
                    // Only exactly two numbers tap at a point; any other form taps the centre,
                    // halved with integer division.
                    var at = words.Length == 3 ? new Vector2(Number(words[1]), Number(words[2])) : new Vector2(Screen.width / 2, Screen.height / 2);
                    Input.SetMouse(at, true);
                    Input.SetMouse(at, false);
                    Runtime.Frame();
                    break;
                // Any word other than left swipes right.
                case "swipe": Swipe(words[1] == "left" ? -1 : 1); break;
                case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); Runtime.Frame(); break;
                case "wait": Runtime.Wait(Number(words[1])); break;
                case "show": output.Append(ScreenText()); break;
                case "prefs":
                    foreach (var p in PlayerPrefs.All) output.AppendLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                    break;
                case "quit": Application.Quit(); break;
                default: output.AppendLine(Help); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only malformed commands land here: a missing word (IndexOutOfRangeException), an
            // unparsable number (FormatException) or an unknown key name (ArgumentException).
            // Other exceptions leave Run.
            output.AppendLine("? " + line.Trim() + "\n" + Help);
        }
        // Only the first line of each new error is printed; everything after its first newline is
        // dropped.
        foreach (var error in Runtime.Errors.Skip(errorsShown)) output.AppendLine("error: " + error.Split('\n')[0]);
        errorsShown = Runtime.Errors.Count;
        return output.ToString();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static string Press(string[] words)
    {
        // GameObject.Find looks among active objects only, which is why a hidden panel's buttons
        // cannot be pressed.
        var go = GameObject.Find(words[1]);
        if (go == null) return "no active object named " + words[1] + "\n";
        var button = go.GetComponent<Button>();
        // A disabled or non-interactable Button blocks its click and also any handler named on the
        // same object, and then no frame runs.
        if (button != null && (!button.enabled || !button.interactable)) return words[1] + " can't be pressed now\n";
        if (words.Length == 2)
        {
            if (button == null) return words[1] + " is no button\n";
            button.onClick.Invoke();
        }
        else
        {
            // Components are tried in their order on the object; the first public instance method
            // with that name and as many parameters as words follow it wins, so "press Upgrades
            // OnClickPart 2" calls a one-parameter OnClickPart with 2.
            var found = go.GetComponents<Component>()
                .Select(c => (c, m: c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3)))
                .FirstOrDefault(p => p.m != null);
            if (found.m == null) return words[1] + " has no handler " + words[2] + "\n";
            var parameters = found.m.GetParameters();
            // Each remaining word is converted by Argument to the type of the parameter at the
            // same position.
            var args = parameters.Select((p, i) => Argument(p.ParameterType, words[3 + i])).ToArray();
            // An exception inside the handler is unwrapped and logged instead of thrown, so the
            // frame below still runs.
            try { found.m.Invoke(found.c, args); }
            catch (TargetInvocationException e) { Debug.LogError(found.m.Name + ": " + e.InnerException); }
        }
        Runtime.Frame();
        return "";
    }

    static object Argument(System.Type type, string word)
    {
        // Object and component parameters name a scene object; a name that finds nothing, or an
        // object without that component, gives null. Other types go through Convert.ChangeType
        // with the invariant culture.
        if (type == typeof(GameObject)) return GameObject.Find(word);
        if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find(word)?.GetComponent(type);
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    static string Type(string name, string text)
    {
        var field = GameObject.Find(name)?.GetComponent<InputField>();
        if (field == null) return "no active input field named " + name + "\n";
        // The text is set directly, with no typing events, and then one frame runs.
        field.text = text;
        Runtime.Frame();
        return "";
    }

    static void Swipe(int direction)
    {
        // With a screen 1200 wide, a right swipe holds the pointer at x = 400, 500, 600, 700 and
        // 800, one frame each, and releases at 800; a left swipe runs the same points from 800
        // down to 400.
        float y = Screen.height / 2, from = Screen.width / 2 - direction * Screen.width / 6;
        for (int i = 0; i <= 4; i++)
        {
            Input.SetMouse(new Vector2(from + direction * i * Screen.width / 12, y), true);
            Runtime.Frame();
        }
        Input.SetMouse(new Vector2(from + direction * Screen.width / 3, y), false);
        Runtime.Frame();
    }

    /// <summary>The scene's name, then each active object that shows something, indented under its
    /// parents: text, fill, colour and state, as the screen would show them.</summary>
    public static string ScreenText()
    {
        var text = new StringBuilder();
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "== {0}  (t = {1:0.00} s)", Runtime.LoadedSceneName, Time.time));
        foreach (var root in Runtime.SceneObjects().Where(g => g.transform.parent == null && g.activeSelf).ToList())
            text.Append(Describe(root, 0));
        return text.ToString();
    }

    static string Describe(GameObject go, int depth)
    {
        var children = new StringBuilder();
        // Inactive children are skipped with their whole subtree. An object is printed only if it
        // shows something itself or has a printed descendant, so empty containers vanish; each
        // level indents two more spaces.
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) children.Append(Describe(child.gameObject, depth + 1));
        // Several visible components on one object are joined by two spaces, in component order.
        string shown = string.Join("  ", go.GetComponents<Component>().Select(Shows).Where(s => s != null));
        if (shown.Length == 0 && children.Length == 0) return "";
        return new string(' ', depth * 2) + go.name + (shown.Length > 0 ? ": " + shown : "") + "\n" + children;
    }

    static string Shows(Component c)
    {
        // Text, Image and SpriteRenderer appear only while enabled, while InputField and Button
        // always appear, marked off when not interactable. A TextMesh is hidden only by a disabled
        // MeshRenderer on its object, and that MeshRenderer is never listed as a mesh of its own.
        switch (c)
        {
            case Text t when t.enabled: return Quote(t.text) + Tint(t.color);
            case InputField f: return "[input " + Quote(f.text) + (f.interactable ? "" : " off") + "]";
            case Image i when i.enabled: return "image" + (i.sprite != null ? " " + i.sprite.name : "") + (i.fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, " fill={0:0.00}", i.fillAmount) : "") + Tint(i.color);
            case Button b: return b.enabled && b.interactable ? "[button]" : "[button off]";
            case TextMesh m when !(m.GetComponent<MeshRenderer>() is MeshRenderer r) || r.enabled: return Quote(m.text) + Tint(m.color);
            case SpriteRenderer s when s.enabled: return "sprite" + Tint(s.color);
            case MeshRenderer r when r.enabled && r.GetComponent<TextMesh>() == null: return "mesh" + (r.material.name.Length > 0 ? " " + r.material.name : "") + Tint(r.material.color);
            default: return null;
        }
    }

    /// <summary>
    /// Null prints as empty quotes, and newlines are escaped so each item stays on one line.
    /// </summary>
    static string Quote(string s) { return "\"" + (s ?? "").Replace("\n", "\\n") + "\""; }
    /// <summary>
    /// Opaque white, whose text form is #FFFFFFFF, is left out, so only tinted items carry a
    /// colour.
    /// </summary>
    static string Tint(Color c) { return c.ToString() == "#FFFFFFFF" ? "" : " " + c; }
}
