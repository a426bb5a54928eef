// Does Unity's part for the game: loads the scenes that Scenes.cs builds, runs the frame loop and
// carries out typed commands, one per line, as a player's clicks, keys and typing.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Assign looks fields and properties up with these flags; Member adds DeclaredOnly and walks
    /// the base types itself, because a private member declared on a base class is not returned by
    /// a lookup on the derived type.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    /// <summary>Clears everything and loads the first scene.</summary>
    public static void Start(string scene)
    {
        // ToList copies the registry first, so destroying objects cannot disturb the loop over it.
        foreach (GameObject go in Engine.Objects.ToList()) UnityEngine.Object.DestroyImmediate(go);
        // These resets let a second Start begin from the same state as the first: no quit pending,
        // nothing pointed at, no held input and time back at its start.
        Engine.QuitRequested = false;
        Physics.pointed = null;
        Input.Reset();
        Time.Reset();
        // The builder is set before LoadScene, which calls it to fill the scene.
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(scene);
        // LoadScene has already run Awake; this first frame runs Start and the first Update.
        Engine.Frame();
    }

    // A frame; after a scene load one more, so the new scene has started.
    public static void Frame()
    {
        // The load counter shows whether the frame loaded a scene. Engine.Frame loads a requested
        // scene only at its end, so the new scripts are awoken but not started until one more
        // frame runs.
        int loads = Engine.SceneLoads;
        if (!Engine.QuitRequested) Engine.Frame();
        if (Engine.SceneLoads != loads && !Engine.QuitRequested) Engine.Frame();
    }

    /// <summary>Runs each line as a typed command and returns what they printed.</summary>
    public static void Run(string commands)
    {
        // Trim also strips the carriage return that CRLF input leaves on each line.
        foreach (string line in commands.Split('\n')) Do(line.Trim());
    }

    public static void Do(string line)
    {
        // Blank lines, lines starting with # and every line after a quit request do nothing.
        if (line.Length == 0 || line.StartsWith("#") || Engine.QuitRequested) return;
        // The split gives at most three pieces, so the last one keeps its spaces. For "type Name
        // hello world", command is "type", target is "Name" and the third piece is "hello world".
        string[] words = line.Split(new[] { ' ' }, 3);
        string command = words[0];
        string target = words.Length > 1 ? words[1] : string.Empty;
        // Rest starts two characters past command plus target, which skips both separating spaces.
        // For "click Ok" the length is 8 and command plus target plus one is also 8, so rest is
        // empty.
        string rest = line.Length > command.Length + target.Length + 1 ? line.Substring(command.Length + target.Length + 2) : string.Empty;
        switch (command)
        {
            case "click": Click(target, rest); break;
            case "type": Type(target, rest); break;
            case "set": Set(target, rest); break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), target));
                Frame();
                break;
            // The whole text after "point " is the name, so names with spaces work. A name that
            // matches no active object sets pointed to null, so later raycasts miss.
            case "point": Physics.pointed = Engine.Objects.FirstOrDefault(g => g.name == line.Substring(command.Length + 1) && g.activeInHierarchy); break;
            case "mouse":
                int button = int.Parse(target);
                // "mouse 0" presses and then releases, giving each its own frame. "mouse 0 down"
                // only presses and "mouse 0 up" only releases.
                if (rest != "up")
                {
                    Input.SetMouseButton(button, true, true, false);
                    Frame();
                }
                if (rest != "down")
                {
                    Input.SetMouseButton(button, false, false, true);
                    Frame();
                }
                break;
            case "cursor":
                // Invariant culture makes a dot the decimal separator on any machine, as in
                // "cursor 120.5 80".
                Input.mousePosition = new Vector3(float.Parse(target, CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "axis":
                // The axis name may contain spaces, and the value is the last word. In "axis Mouse
                // X 0.5", Substring(5) skips "axis ", so the name is "Mouse X" and the value is
                // 0.5.
                int last = line.LastIndexOf(' ');
                Input.SetAxis(line.Substring(5, last - 5), float.Parse(line.Substring(last + 1), CultureInfo.InvariantCulture));
                break;
            case "wait":
                // Seconds become a frame count at the fixed frame step: "wait 1" runs 1 / 0.02 =
                // 50 frames.
                for (int i = 0; i < Math.Round(double.Parse(target, CultureInfo.InvariantCulture) / Engine.FrameStep); i++) Frame();
                break;
            case "show": Console.WriteLine(target + " = " + Show(target)); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // A button's click: the left button goes up in this frame and the handler runs first.
    static void Click(string name, string arg)
    {
        Input.SetMouseButton(0, false, false, true);
        MethodInfo handler = null;
        MonoBehaviour owner = null;
        // The first script wins, in registry and component order, if it has a public instance
        // method of this name that takes one parameter when an argument is given and none
        // otherwise.
        foreach (MonoBehaviour m in Scripts())
        {
            handler = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg.Length > 0 ? 1 : 0));
            if (handler != null)
            {
                owner = m;
                break;
            }
        }
        if (handler != null)
        {
            // The argument text is converted to the parameter's type, so "click SetLevel 3" passes
            // the int 3 to a method taking an int.
            object[] args = arg.Length > 0 ? new[] { Convert.ChangeType(arg, handler.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null;
            Invoke(() => handler.Invoke(owner, args));
        }
        else
        {
            // If no script method matches, the first active object with this name that has a
            // Button gets its onClick invoked.
            Button button = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null) Console.WriteLine("nothing to click: " + name);
            else Invoke(() => button.onClick.Invoke());
        }
        // The frame runs whether or not anything was clicked.
        Frame();
    }

    /// <summary>
    /// Exceptions from handlers are logged and do not stop the command run. Methods called through
    /// reflection wrap their exceptions in TargetInvocationException, so the inner exception is the
    /// one logged.
    /// </summary>
    static void Invoke(Action action)
    {
        try
        {
            action();
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // Typing: an InputField gets one character a frame with the caret at the end; a Text at once.
    static void Type(string field, string text)
    {
        object target = Resolve(field);
        if (target is InputField input)
        {
            // The field is cleared first, so the typed text replaces the old text rather than
            // adding to it.
            input.text = string.Empty;
            input.caretPosition = 0;
            foreach (char c in text)
            {
                Invoke(() => input.text += c);
                // The caret follows each character to the end, and each character gets its own
                // frame, so typing "abc" takes three frames.
                input.caretPosition = input.text.Length;
                Frame();
            }
        }
        else if (target is Text label)
        {
            label.text = text;
            Frame();
        }
        else Console.WriteLine("nothing to type into: " + field);
    }

    static void Set(string field, string value)
    {
        object target = Resolve(field);
        Invoke(() =>
        {
            // A value that does not parse throws inside Invoke and is only logged. The frame after
            // it still runs.
            if (target is Toggle toggle) toggle.isOn = bool.Parse(value);
            else if (target is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (target is Dropdown dropdown) dropdown.value = int.Parse(value);
            else Assign(field, value);
        });
        Frame();
    }

    // Any other field or property of a script or component, as Unity's Inspector sets it.
    static void Assign(string path, string value)
    {
        // The path splits at its last dot. "Menu.speed" sets speed on whatever Resolve("Menu")
        // gives. A path with no dot uses the first script that has a member with that name.
        int dot = path.LastIndexOf('.');
        string name = path.Substring(dot + 1);
        object owner = dot < 0 ? Scripts().FirstOrDefault(m => Member(m, name, out _)) : Resolve(path.Substring(0, dot));
        FieldInfo f = owner?.GetType().GetField(name, Members);
        PropertyInfo p = owner?.GetType().GetProperty(name, Members);
        // When a field and a property share the name, the field is the one set.
        Type type = f != null ? f.FieldType : p?.PropertyType;
        if (type == null)
        {
            Console.WriteLine("nothing to set: " + path);
            return;
        }
        // Enums are parsed by member name. Other types go through Convert.ChangeType, so "0.5"
        // becomes a float.
        object converted = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (f != null) f.SetValue(owner, converted);
        else p.SetValue(owner, converted);
    }

    static MonoBehaviour[] Scripts()
    {
        // Only objects active in the hierarchy count. Components whose type comes from the
        // assembly that defines MonoBehaviour are left out.
        return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(m => m.GetType().Assembly != typeof(MonoBehaviour).Assembly).ToArray();
    }

    /// <summary>A scene script's field (or a scene object by name), then members and [index]es.</summary>
    public static object Resolve(string path)
    {
        string[] parts = path.Split('.');
        // The first segment is tried as a member of each script in turn. Otherwise it names a
        // scene object, which here may be inactive. An index on it, as in "Items[2]", applies
        // after the lookup.
        string first = parts[0].Split('[')[0];
        object value = null;
        bool found = false;
        foreach (MonoBehaviour m in Scripts())
        {
            if (Member(m, first, out value))
            {
                found = true;
                break;
            }
        }
        if (!found) value = Engine.Objects.FirstOrDefault(g => g.name == first);
        value = Index(value, parts[0]);
        foreach (string part in parts.Skip(1))
        {
            // A null part way through gives null instead of throwing.
            if (value == null) return null;
            string name = part.Split('[')[0];
            GameObject go = value as GameObject;
            // On a GameObject, a part that is not a member selects the first component whose type
            // name matches, as in "Player.Animator".
            if (!Member(value, name, out value) && go != null) value = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name);
            value = Index(value, part);
        }
        return value;
    }

    static bool Member(object owner, string name, out object value)
    {
        // The walk starts at the runtime type and checks fields before properties at each level.
        // Indexed properties are skipped, since they need arguments.
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                value = f.GetValue(owner);
                return true;
            }
            PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
            if (p != null && p.GetIndexParameters().Length == 0)
            {
                value = p.GetValue(owner);
                return true;
            }
        }
        value = null;
        return false;
    }

    static object Index(object value, string part)
    {
        int open = part.IndexOf('[');
        // Parts without brackets, and null values, pass through unchanged. Otherwise the value
        // must be an IList, and the number between the brackets is the position.
        if (open < 0 || value == null) return value;
        int index = int.Parse(part.Substring(open + 1, part.IndexOf(']') - open - 1));
        return ((IList)value)[index];
    }

    public static string Show(string path) { return Format(Resolve(path)); }

    static string Format(object value)
    {
        // A UnityEngine.Object whose == null comparison holds also prints as null.
        if (value == null || (value is UnityEngine.Object o && o == null)) return "null";
        // Strings are tested before IEnumerable, because a string would otherwise print as a list
        // of its characters.
        if (value is string s) return s;
        // Lists format each element the same way, recursively, giving for example "[1, 2, 3]".
        if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
        PropertyInfo text = value.GetType().GetProperty("text");
        // Objects with a string text property, such as labels and input fields, show their text
        // rather than their name.
        if (text != null && text.PropertyType == typeof(string)) return (string)text.GetValue(value);
        if (value is UnityEngine.Object unityObject) return unityObject.name;
        return value.ToString();
    }
}
