// The host's command loop: frames of 1/30 s of game time, and the commands wait, call, tap, key,
// show and quit, each echoed as "> command".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game without a screen from text commands, advancing time only in fixed frames of 1/30
/// s. Start resets the engine, installs the scene builder, loads Main and runs one frame. Execute
/// splits each line into words and dispatches it: wait runs many frames through Frames, while tap
/// and key inject input and run exactly one frame. Call reaches a public method through reflection,
/// converting the string arguments to its parameter types, and Show prints the active objects whose
/// line contains a filter. Engine.QuitRequested is the state they share: Frames stops on it and
/// Execute returns its negation.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30f;

    /// <summary>Starts the game at the Main scene and runs its first frame, as the player shows it.</summary>
    public void Start()
    {
        Engine.Reset();
        Engine.BuildScene = Scenes.Build;
        Engine.LoadScene("Main");
        Engine.Frame(FrameTime);
    }

    public void Frames(float seconds)
    {
        // Rounds to whole frames: wait 0.5 gives 15 frames, and wait 0.01 gives 0.3, which rounds
        // to 0, so no frame runs.
        int count = (int)Math.Round(seconds / FrameTime);
        // Checked between frames, so no frame runs after a quit request.
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public bool Execute(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are neither echoed nor run.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return !Engine.QuitRequested;
        }
        Console.WriteLine("> " + line);
        // A quoted span is one word without its quotes: call A.B "x y" gives call, A.B and x y.
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        switch (words[0])
        {
            case "wait":
                Frames(Number(words[1]));
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                break;
            case "tap":
                Input.Tap(Number(words[1]), Number(words[2]));
                Engine.Frame(FrameTime);
                break;
            case "key":
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame(FrameTime);
                break;
            case "show":
                // The filter is the raw rest of the line after the first space, so any quotes stay
                // in it.
                Show(words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1) : "");
                break;
            case "quit":
                Engine.QuitRequested = true;
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Calls a public method of the first active component of that type, as a button does. The
    /// screen capture and the input validators, which no button reaches, are called directly; then
    /// what the method gives back, and its ref arguments, are printed.
    /// </summary>
    public void Call(string target, string[] args)
    {
        var dot = target.LastIndexOf('.');
        var typeName = target.Substring(0, dot);
        var methodName = target.Substring(dot + 1);
        // Matches the component's simple type name; the first active match wins.
        object instance = Engine.AllObjects.ToList()
            .Where(go => go.activeInHierarchy)
            .SelectMany(go => go.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == typeName);
        // With no active component, only zzTransparencyCapture or a TMP_InputValidator subtype is
        // looked up.
        var type = instance?.GetType() ?? typeof(GameController).Assembly.GetTypes()
            .FirstOrDefault(t => t.Name == typeName && (t == typeof(zzTransparencyCapture) || typeof(TMPro.TMP_InputValidator).IsAssignableFrom(t)));
        if (type == null)
        {
            Console.WriteLine("no active " + typeName);
            return;
        }
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("no method " + target + " with " + args.Length + " arguments");
            return;
        }
        if (instance == null && !method.IsStatic)
        {
            // A new instance is made for every call.
            instance = Activator.CreateInstance(type);
        }
        var parameters = method.GetParameters();
        // Invoke writes ref results back into values, which is why they are read from it
        // afterwards.
        var values = parameters.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        try
        {
            var result = method.Invoke(instance, values);
            // A component call prints nothing, even when it returns something; its effects show
            // through later commands such as show.
            if (!(instance is Component) && (result != null || parameters.Any(p => p.ParameterType.IsByRef)))
            {
                var refs = parameters.Where(p => p.ParameterType.IsByRef).Select(p => " " + p.Name + "=\"" + values[p.Position] + "\"");
                // A char result of 0 prints as (rejected).
                Console.WriteLine("= " + (result is char c && c == 0 ? "(rejected)" : result) + string.Concat(refs));
            }
        }
        catch (TargetInvocationException e)
        {
            // The exception is recorded and the command loop goes on.
            Engine.Exceptions.Add(e.InnerException);
            Console.WriteLine("error: " + e.InnerException.Message);
        }
    }

    private static object Convert(string arg, Type type)
    {
        // A ref parameter takes a value of its element type.
        type = type.IsByRef ? type.GetElementType() : type;
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg);
        }
        if (type == typeof(string))
        {
            return arg;
        }
        // Uses the invariant culture, so 1.5 always parses with a dot.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>Each active object's path, with its Text in quotes and, for a collider, its position.</summary>
    public void Show(string filter)
    {
        foreach (var go in Engine.AllObjects.ToList())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            var line = new StringBuilder(Path(go));
            var text = go.GetComponent<Text>();
            if (text != null)
            {
                line.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            }
            if (go.GetComponent<Collider>() != null)
            {
                line.Append(" @").Append(go.transform.position);
            }
            // An empty filter matches every line.
            if (line.ToString().Contains(filter))
            {
                Console.WriteLine(line);
            }
        }
    }

    public static string Path(GameObject go)
    {
        var parent = go.transform.parent;
        // Builds the path from the root down, such as Canvas/Panel/Button.
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }
}
