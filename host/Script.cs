// The scripted input of a run: one command a line, each at a frame ("@120", "@2s", or "+30" / "+0.5s" after
// the line before). Input commands act before that frame runs; print commands report after it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Commands wait in a list until they are due. Before(frame) runs the input commands that are due
/// and After(frame) runs the print commands, and each is taken out once run. A command whose frame
/// has already passed still runs at the next call, so none is lost if frames are skipped.
/// </summary>
public class Script
{
    /// <summary>
    /// A pad button's place in this list is its index in pad.buttons. Scripts may also give the
    /// index as a number (see Index).
    /// </summary>
    static readonly string[] padButtons = { "A", "B", "X", "Y", "LB", "RB", "Back", "Start", "LS", "RS", "Up", "Right", "Down", "Left" };
    static readonly string[] padAxes = { "LX", "LY", "RX", "RY", "LT", "RT" };
    /// <summary>
    /// Due sorts commands by this list: a first word found here runs after the frame, any other
    /// word runs before it.
    /// </summary>
    static readonly string[] printCommands = { "texts", "state", "files", "scene", "screen", "maps", "body", "objects", "players" };

    // A command is taken out once done.
    readonly List<(int frame, string[] words, string line)> commands = new List<(int, string[], string)>();

    /// <summary>
    /// Commands are removed as they run, so this is the latest frame still pending, and that
    /// includes the release added by a tap or hold.
    /// </summary>
    public int LastFrame => commands.Count == 0 ? 0 : commands.Max(c => c.frame);

    // "+" lines count from the one before, the first from the given frame.
    public static Script Parse(IEnumerable<string> lines, int from = 0)
    {
        Script script = new Script();
        // frame carries over from line to line, so "@100 press A" followed by "+30 release A" puts
        // the release at 130.
        int frame = from, number = 0;
        foreach (string raw in lines)
        {
            number++;
            // Everything from the first '#' on is dropped, so a '#' can never reach a type
            // command. Trim also removes the '\r' that Windows line endings leave after the split
            // on '\n'.
            string line = raw.Split('#')[0].Trim();
            if (line == "") continue;
            // A null separator splits on any whitespace, and empty entries are dropped, so runs of
            // spaces count as one.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (!(words[0].StartsWith("@") || words[0].StartsWith("+")) || words.Length < 2)
                throw new FormatException("input line " + number + ": expected '@<frame> <command>' or '+<frames> <command>': " + raw);
            int at = Frames(words[0].Substring(1), number);
            // "@" sets an absolute frame and "+" adds to the previous one; "@2s" becomes 2 /
            // Engine.frameTime frames, rounded.
            frame = words[0][0] == '@' ? at : frame + at;
            string[] command = words.Skip(1).ToArray();
            Check(command, number);
            string shown = string.Join(" ", command);
            // The verb is the first word for keys, the second for the mouse, the third for a pad.
            int verb = command[0] == "pad" ? 2 : command[0] == "mouse" ? 1 : 0;
            // kind is "" when the command is too short to have a verb, and it then falls through
            // as a plain command.
            string kind = command.Length > verb ? command[verb] : "";
            // "@10 tap Space" becomes press Space at 10 and release Space at 11. "@10 pad 0 hold A
            // 30" drops the duration word and becomes "pad 0 press A" at 10 and "pad 0 release A"
            // at 40.
            if (kind == "hold" || kind == "tap")
            {
                // tap: press now, release next frame; hold <what> <duration>: release when it is over.
                int length = kind == "tap" ? 1 : Frames(command[command.Length - 1], number);
                string[] press = command.Take(kind == "tap" ? command.Length : command.Length - 1).Select((w, i) => i == verb ? "press" : w).ToArray();
                script.commands.Add((frame, press, shown));
                // The release gets a null line, so Before runs it without echoing it.
                script.commands.Add((frame + length, press.Select((w, i) => i == verb ? "release" : w).ToArray(), null));
            }
            else script.commands.Add((frame, command, shown));
        }
        return script;
    }

    /// <summary>
    /// Parse(lines) trims each line, which removes any '\r' left by the split on '\n'.
    /// </summary>
    public static Script Parse(string text, int from = 0) => Parse(text.Split('\n'), from);

    // "90" frames, or "1.5s" seconds at the engine's frame rate.
    static int Frames(string s, int number)
    {
        // A trailing "s" means seconds. Math.Round rounds a midpoint to the even number, so "2.5"
        // gives 2 frames.
        bool seconds = s.EndsWith("s");
        if (!float.TryParse(seconds ? s.Substring(0, s.Length - 1) : s, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            throw new FormatException("input line " + number + ": not a frame count or time: " + s);
        return (int)Math.Round(seconds ? value / Engine.frameTime : value);
    }

    static void Check(string[] command, int number)
    {
        // The first four entries are the key commands that the key check below uses.
        string[] known = { "press", "release", "tap", "hold", "pad", "mouse", "type", "set", "texts", "state", "files", "scene", "screen", "maps", "body", "load", "objects", "players" };
        // Only the first error is kept. A pad line needs at least "pad N verb what", a set line
        // needs "set object field value", and type, state, body and load each need one argument.
        string error = !known.Contains(command[0]) ? "unknown command " + command[0]
            : command[0] == "pad" && command.Length < 4 || (command[0] == "type" || command[0] == "state" || command[0] == "body" || command[0] == "load") && command.Length < 2
            || command[0] == "set" && command.Length < 4 ? "too few words"
            : null;
        // hold's last word is its duration, so it is not treated as a key. pad and mouse lines
        // have no KeyCode words.
        string[] keys = command[0] == "hold" ? command.Skip(1).SkipLast(1).ToArray() : known.Take(4).Contains(command[0]) ? command.Skip(1).ToArray() : new string[0];
        // The KeyCode names are case-sensitive, and Enum.TryParse also accepts a plain number.
        error ??= keys.Where(k => !Enum.TryParse(k, out KeyCode _)).Select(k => "unknown key " + k).FirstOrDefault();
        if (command[0] == "pad" && error == null)
        {
            // For an axis only the axis name is checked, not its value. For hold the trailing
            // duration is skipped: "pad 0 hold A B 30" checks A and B.
            string[] table = command[2] == "axis" ? padAxes : padButtons;
            foreach (string n in command.Skip(3).Take(command[2] == "axis" ? 1 : command[2] == "hold" ? command.Length - 4 : command.Length))
                if (!int.TryParse(n, out _) && !table.Contains(n)) error ??= "unknown pad button or axis " + n;
        }
        // The pad index itself is not checked here. Input reports a missing pad when the command
        // runs.
        if (error != null) throw new FormatException("input line " + number + ": " + error);
    }

    // Input commands up to this frame not yet done, before it runs.
    public void Before(int frame)
    {
        // Commands run in file order, so a tap's press comes before its release even when both are
        // due at the same call.
        foreach (var c in Due(frame, false))
        {
            // Echoes each scripted line as "> @frame command".
            if (c.line != null) Console.WriteLine("> @" + frame + " " + c.line);
            Input(c.words);
        }
    }

    // Print commands up to this frame not yet done, after it ran.
    public void After(int frame)
    {
        foreach (var c in Due(frame, true))
        {
            Console.WriteLine("> @" + frame + " " + c.line);
            Print(c.words);
        }
    }

    List<(int frame, string[] words, string line)> Due(int frame, bool prints)
    {
        // FindAll keeps list order, and RemoveAll with the same test takes out exactly the
        // commands that were returned.
        var due = commands.FindAll(c => c.frame <= frame && printCommands.Contains(c.words[0]) == prints);
        commands.RemoveAll(c => c.frame <= frame && printCommands.Contains(c.words[0]) == prints);
        return due;
    }

    static void Input(string[] w)
    {
        switch (w[0])
        {
            case "press":
                foreach (string key in w.Skip(1)) InputDevice.keys.Add(Enum.Parse<KeyCode>(key));
                break;
            case "release":
                foreach (string key in w.Skip(1)) InputDevice.keys.Remove(Enum.Parse<KeyCode>(key));
                break;
            case "pad":
                // A pad index at or above the number of plugged pads prints a note and skips the
                // command instead of throwing.
                if (int.Parse(w[1]) >= InputDevice.pads.Count)
                {
                    Console.WriteLine("host: no pad " + w[1] + " (plug pads in with --pad)");
                    break;
                }
                InputDevice.Pad pad = InputDevice.pads[int.Parse(w[1])];
                // An axis value is read with the invariant culture, so "0.5" means a half in any
                // locale.
                if (w[2] == "axis") pad.axes[Index(padAxes, w[3])] = float.Parse(w[4], CultureInfo.InvariantCulture);
                else foreach (string b in w.Skip(3)) pad.buttons[Index(padButtons, b)] = w[2] == "press";
                break;
            case "mouse":
                // "mouse press N" and "mouse release N" set mouse button N. Any other second word
                // is read as "mouse X Y", a position.
                if (w[1] == "press" || w[1] == "release") InputDevice.mouseButtons[int.Parse(w[2])] = w[1] == "press";
                // wheel N: N notches this frame, up positive.
                else if (w[1] == "wheel") InputDevice.mouseScroll = float.Parse(w[2], CultureInfo.InvariantCulture);
                else
                {
                    InputDevice.mouseX = float.Parse(w[1], CultureInfo.InvariantCulture);
                    InputDevice.mouseY = float.Parse(w[2], CultureInfo.InvariantCulture);
                }
                break;
            case "type":
                // type <object> <text>: the text goes into that object's input field, as typed.
                string text = string.Join(" ", w.Skip(2));
                GameObject target = Find(w[1]);
                TMP_InputField field = target == null ? null : target.GetComponent<TMP_InputField>();
                if (field == null) Console.WriteLine("host: no input field " + w[1]);
                // "\b" erases the character before, as Backspace does.
                else foreach (char c in text.Replace("\\b", "\b")) field.text = c == '\b' ? field.text.Substring(0, Math.Max(0, field.text.Length - 1)) : field.text + c;
                // typed receives the text even when no field was found, and with "\b" left
                // unconverted.
                InputDevice.typed += text;
                break;
            case "set":
                // set <object> <field> <value>: a plain field of one of the object's scripts, as in the editor.
                FieldInfo f = null;
                // The lambda stores in f the field it found, so when owner is not null, f belongs
                // to owner's type. A null Find result leaves owner null.
                MonoBehaviour owner = Find(w[1])?.GetComponents<MonoBehaviour>().FirstOrDefault(m => (f = m.GetType().GetField(w[2])) != null);
                if (owner == null) Console.WriteLine("host: no field " + w[1] + " " + w[2]);
                else f.SetValue(owner, Convert.ChangeType(w[3], f.FieldType, CultureInfo.InvariantCulture));
                break;
            case "load":
                SceneManager.LoadScene(w[1]);
                break;
        }
    }

    /// <summary>
    /// A number is used as the index directly. A name not in the list gives -1.
    /// </summary>
    static int Index(string[] names, string name) => int.TryParse(name, out int i) ? i : Array.IndexOf(names, name);

    static void Print(string[] w)
    {
        switch (w[0])
        {
            case "texts":
                PrintTexts();
                break;
            case "scene":
                Console.WriteLine("  scene " + SceneManager.GetActiveScene().name);
                break;
            case "screen":
                Console.WriteLine("  screen " + Screen.width + "x" + Screen.height + " fullscreen " + Screen.fullScreen + " vSyncCount " + QualitySettings.vSyncCount);
                break;
            case "maps":
                ControllerPage.PrintMaps();
                break;
            case "objects":
                LevelEditorScene.PrintObjects();
                break;
            case "files":
                // Ordinal ordering keeps the list the same from run to run, whatever the culture.
                foreach (string f in Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    Console.WriteLine("  file " + Path.GetRelativePath(Application.persistentDataPath, f) + " " + new FileInfo(f).Length + " bytes");
                break;
            case "state":
                GameObject go = Find(w[1]);
                // The lookup first tries the game's assembly by full name, then
                // UnityEngine.<name>. Reflection shows a static class as both abstract and sealed.
                Type statics = typeof(MainMenu).Assembly.GetType(w[1]) ?? typeof(Time).Assembly.GetType("UnityEngine." + w[1]);
                // A static class (AutoSplitterData, Time) before an object of that name: the named static fields and properties.
                if (statics != null && statics.IsAbstract && statics.IsSealed) Console.WriteLine("  " + w[1] + ": " + string.Join(" ", w.Skip(2)
                    .Select(n => n + "=" + Show(statics.GetField(n)?.GetValue(null) ?? statics.GetProperty(n)?.GetValue(null)))));
                else if (go != null) PrintState(go, w.Skip(2).ToArray());
                else Console.WriteLine("  no object " + w[1]);
                break;
            case "players":
                // Players are listed by playerId. The cast to Vector2 drops z.
                foreach (PlayerMovement pm in UnityEngine.Object.FindObjectsOfType<PlayerMovement>().OrderBy(p => p.playerId))
                    Console.WriteLine("  playerId " + pm.playerId + " at " + (Vector2)pm.transform.position + " velocity " + pm.GetComponent<Rigidbody2D>().velocity + (pm.freezeInput ? " frozen" : ""));
                break;
            case "body":
                // The name is looked up like Find's other callers, by object name first and then
                // by script type name.
                GameObject b = Find(w[1]);
                Rigidbody2D rb = b == null ? null : b.GetComponent<Rigidbody2D>();
                if (rb == null) Console.WriteLine("  no body " + w[1]);
                else Console.WriteLine("  " + PathOf(b.transform) + " at " + (Vector2)b.transform.position + " rotation " + rb.rotation.ToString("0.0", CultureInfo.InvariantCulture)
                    + " velocity " + rb.velocity + " spin " + rb.angularVelocity.ToString("0.0", CultureInfo.InvariantCulture));
                break;
        }
    }

    // The texts on screen: active, not empty, not scaled to nothing, inside the builders' 1920 x 1080
    // view around the origin, not a placeholder.
    public static void PrintTexts()
    {
        foreach (GameObject go in Engine.AllObjects)
        {
            Vector3 at = go.transform.position, scale = go.transform.lossyScale;
            // Skips objects whose world position lies outside ±960 horizontally or ±540
            // vertically, and objects that are inactive or scaled to zero on x or y.
            if (!go.activeInHierarchy || scale.x == 0f || scale.y == 0f || Math.Abs(at.x) > 960f || Math.Abs(at.y) > 540f) continue;
            if (PathOf(go.transform).Contains(Make.PlaceholderPrefix)) continue;
            TMP_Text tmp = go.GetComponent<TMP_Text>();
            UnityEngine.UI.Text ui = go.GetComponent<UnityEngine.UI.Text>();
            // An enabled TMP text wins over an enabled UI Text. With neither, the text is "" and
            // the object is skipped.
            string text = tmp != null && tmp.enabled ? tmp.text : ui != null && ui.enabled ? ui.text : "";
            if (text == "") continue;
            Color color = tmp != null ? tmp.color : ui.color;
            // White prints no tint, grey prints "(grey)", and any other colour prints its
            // Color.ToString().
            string tint = color == Color.white ? "" : " (" + (color == Color.gray ? "grey" : color.ToString()) + ")";
            // Newlines are escaped so that each text stays on one output line.
            Console.WriteLine("  text " + PathOf(go.transform) + ": \"" + text.Replace("\n", "\\n") + "\"" + tint);
        }
    }

    /// <summary>
    /// Builds "Root/Child/Name" from the scene root down.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    // An object by name, or the first object that carries a script of that type name.
    static GameObject Find(string name) =>
        Engine.AllObjects.FirstOrDefault(go => go.name == name)
        ?? Engine.AllObjects.FirstOrDefault(go => go.GetComponents<Component>().Any(c => c.GetType().Name == name));

    // The object's place and scale, and its scripts' plain and object fields (only the named ones, if any).
    static void PrintState(GameObject go, string[] fields)
    {
        Transform t = go.transform;
        // Position and scale are local, relative to the parent.
        Console.WriteLine("  " + PathOf(t) + " active " + go.activeInHierarchy + " position " + t.localPosition + " scale " + t.localScale);
        UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
        if (image != null) Console.WriteLine("  Image: sprite " + (image.sprite == null ? "none" : image.sprite.name + " " + image.sprite.rect.width + "x" + image.sprite.rect.height)
            + " colour " + image.color);
        // Engine components (AudioSource, texts ...) only for named fields.
        foreach (Component mb in go.GetComponents<Component>().Where(c => c is MonoBehaviour || fields.Length > 0))
        {
            // With no names given, it lists the plain-typed public instance fields of the scripts.
            // With names, only the matching fields, on every component.
            IEnumerable<string> values = mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => fields.Length == 0 ? Plain(f.FieldType) : fields.Contains(f.Name)).Select(f => f.Name + "=" + Show(f.GetValue(mb)));
            // A path into a field's value, through fields, properties and list indices: "source.volume", "list.0.name".
            values = values.Concat(fields.Where(p => p.Contains('.') && mb.GetType().GetField(p.Split('.')[0]) != null)
                .Select(p => p + "=" + Show(p.Split('.').Aggregate((object)mb, Member))));
            // A component with nothing to show prints no line.
            if (values.Any()) Console.WriteLine("  " + mb.GetType().Name + ": " + string.Join(" ", values));
        }
    }

    /// <summary>
    /// Each path segment is an index when the value is an IList and the segment is a number,
    /// otherwise a field, then a property. A null or missing step gives null, so a broken path
    /// shows "null" rather than throwing.
    /// </summary>
    static object Member(object v, string name) => v is IList list && int.TryParse(name, out int i) ? list[i]
        : v?.GetType().GetField(name)?.GetValue(v) ?? v?.GetType().GetProperty(name)?.GetValue(v);

    /// <summary>
    /// Lists and arrays count as plain when their elements do, checked recursively, so
    /// List&lt;int[]&gt; is plain but a List of a game class is not.
    /// </summary>
    static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3)
        || typeof(UnityEngine.Object).IsAssignableFrom(t)
        || (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && Plain(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]);

    /// <summary>
    /// Strings are tested before IEnumerable because a string is itself enumerable. A destroyed
    /// Unity object compares equal to null and prints "null". Game classes expand recursively, so a
    /// nested list of them prints as "[{a=1 b=\"x\"},...]".
    /// </summary>
    static string Show(object v) => v is string s ? "\"" + s + "\"" : v is UnityEngine.Object o ? (o == null ? "null" : o.name)
        : v is IEnumerable list ? "[" + string.Join(",", list.Cast<object>().Select(Show)) + "]" : v == null ? "null"
        : v.GetType().IsClass && v.GetType().Assembly == typeof(MainMenu).Assembly // the game's plain data, field by field
            ? "{" + string.Join(" ", v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Show(f.GetValue(v)))) + "}"
        : Convert.ToString(v, CultureInfo.InvariantCulture);
}
