using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scene builders, loads "Loading" and runs the frames, driven by commands read
/// from standard input one a line (see Run). `call`, `click` and `slide` run during a frame's Update, as
/// Unity's event system does; a drag is spread over ten frames; after each command one more frame runs so
/// its effects settle.
/// </summary>
public static class Program
{
    /// <summary>Frames a drag's move is spread over.</summary>
    private const int DragFrames = 10;

    /// <summary>Runs the host's UI events inside a frame (kept across scenes, made again after a Reset).</summary>
    private class HostEvents : MonoBehaviour
    {
        public static Action next;

        void Update()
        {
            Action a = next;
            next = null;
            try
            {
                a?.Invoke();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }
    }

    private static HostEvents events;

    public static void Main()
    {
        Register();
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVERS")))
        {
            Environment.SetEnvironmentVariable("GAME_SERVERS", "news-server.example=news,scores.example=scores");
        }
        Text.changed += _t => Console.WriteLine(_t.gameObject.name + ": " + _t.text);
        SceneManager.LoadScene("Loading");
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Trim());
                if (!Engine.quitting)
                {
                    Engine.Frame();
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }
        if (!Engine.quitting)
        {
            Engine.Quit();
        }
    }

    /// <summary>Registers every scene's builder with the SceneManager stand-in.</summary>
    public static void Register()
    {
        SceneManager.builders["Loading"] = GarageScenes.Loading;
        SceneManager.builders["Hungar"] = GarageScenes.Hungar;
        SceneManager.builders["Localization"] = GarageScenes.Localization;
        SceneManager.builders["Level"] = BattleScenes.Level;
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            SceneManager.builders["TimeLevel" + id] = () => BattleScenes.TimeLevel(id);
        }
    }

    /// <summary>Runs one command: call, click, slide, gui, tap, drag, key, wait, load or quit.</summary>
    public static void Run(string _line)
    {
        string[] w = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        string rest = _line.Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "call": InFrame(() => Call(w[1], w.Skip(2).ToArray())); break;
            case "click": InFrame(() => Click(rest)); break;
            case "slide": InFrame(() => ((Slider)Interactable(w[1], typeof(Slider))).value = F(w[2])); break;
            case "gui": GUI.clicked = rest; Engine.Frame(); GUI.clicked = null; break;
            case "tap":
                Vector2 p = w.Length == 3 ? new Vector2(F(w[1]), F(w[2])) : ScreenPoint(rest);
                Touch(p, Vector2.zero, TouchPhase.Began);
                Touch(p, Vector2.zero, TouchPhase.Ended);
                break;
            case "drag":
                if (w.Length != 4 && w.Length != 5)
                {
                    throw new Exception("drag x y dx dy, or drag ObjectName dx dy");
                }
                bool named = w.Length == 4;
                Vector2 at = named ? ScreenPoint(w[1]) : new Vector2(F(w[1]), F(w[2]));
                Vector2 d = new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1])) / DragFrames;
                Touch(at, Vector2.zero, TouchPhase.Began);
                for (int i = 0; i < DragFrames; i++)
                {
                    at += d;
                    Touch(at, d, TouchPhase.Moved);
                }
                Touch(at, Vector2.zero, TouchPhase.Ended);
                break;
            case "key":
                KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Input.keysDown.Add(k);
                Input.keysHeld.Add(k);
                Engine.Frame();
                Input.keysDown.Clear();
                Input.keysHeld.Clear();
                break;
            case "wait": Engine.Run(F(w[1])); break;
            case "load": SceneManager.LoadScene(w[1]); break;
            case "quit": Engine.Quit(); break;
            default: Console.WriteLine("Error: unknown command: " + _line); break;
        }
    }

    /// <summary>Runs _action during the next frame's Update.</summary>
    private static void InFrame(Action _action)
    {
        if (events == null)
        {
            GameObject go = new GameObject("HostEvents");
            UnityEngine.Object.DontDestroyOnLoad(go);
            events = go.AddComponent<HostEvents>();
        }
        HostEvents.next = _action;
        Engine.Frame();
    }

    /// <summary>Calls a public method of the active component of that type (Type.Method); an
    /// IEnumerator result runs as its coroutine, any other result is printed. With no such method and no
    /// arguments, a public field or property of that name is printed (e.g. an OnGUI text).</summary>
    private static void Call(string _target, string[] _args)
    {
        int dot = _target.LastIndexOf('.');
        string typeName = _target.Substring(0, dot), name = _target.Substring(dot + 1);
        Type type = typeof(Hungar_Camera).Assembly.GetTypes().FirstOrDefault(_t => _t.Name == typeName)
            ?? throw new Exception("no type " + typeName);
        MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(_m => _m.Name == name && _m.GetParameters().Length == _args.Length);
        Component c = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
        if ((m == null || !m.IsStatic) && c == null)
        {
            throw new Exception("no active " + typeName);
        }
        if (m == null)
        {
            MemberInfo member = _args.Length > 0 ? null : type.GetMember(name, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault()
                ?? throw new Exception("no public " + name + " with " + _args.Length + " arguments in " + typeName);
            Console.WriteLine(_target + ": " + (member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member).GetValue(c)));
            return;
        }
        object[] args = m.GetParameters().Select((_p, _i) => Build.Convert(_args[_i], _p.ParameterType)).ToArray();
        object result = m.Invoke(c, args);
        if (result is IEnumerator routine)
        {
            ((MonoBehaviour)c).StartCoroutine(routine);
        }
        else if (m.ReturnType != typeof(void))
        {
            Console.WriteLine(_target + ": " + result);
        }
    }

    /// <summary>The active control of that name and one of those types; one that is not interactable
    /// refuses, as on screen.</summary>
    private static Selectable Interactable(string _name, params Type[] _types)
    {
        Selectable s = UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(_s => _s.gameObject.name == _name && _types.Contains(_s.GetType()))
            ?? throw new Exception("no active " + string.Join(" or ", _types.Select(_t => _t.Name)) + " " + _name);
        if (!s.interactable)
        {
            throw new Exception(_name + " is not interactable");
        }
        return s;
    }

    /// <summary>Clicks the active Button of that name, or flips the active Toggle of that name.</summary>
    private static void Click(string _name)
    {
        Selectable s = Interactable(_name, typeof(Button), typeof(Toggle));
        if (s is Button b)
        {
            b.onClick.Invoke();
        }
        else
        {
            ((Toggle)s).isOn = !((Toggle)s).isOn;
        }
    }

    /// <summary>The screen point of the active object of that name, seen by the main camera.</summary>
    private static Vector2 ScreenPoint(string _name)
    {
        Transform t = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(_t => _t.gameObject.name == _name);
        if (t == null)
        {
            throw new Exception("no active object " + _name);
        }
        return Camera.main.WorldToScreenPoint(t.position);
    }

    /// <summary>Runs one frame with one touch of finger 0.</summary>
    private static void Touch(Vector2 _at, Vector2 _delta, TouchPhase _phase)
    {
        Input.touches = new[] { new Touch { position = _at, deltaPosition = _delta, phase = _phase } };
        Engine.Frame();
        Input.touches = new Touch[0];
    }

    /// <summary>Prints a command's failure: the game's exception in full, the host's by its message.</summary>
    private static void Report(Exception _e)
    {
        Console.WriteLine("Error: " + (_e is TargetInvocationException ? _e.InnerException.ToString() : _e.Message));
    }

    private static float F(string _s)
    {
        return float.Parse(_s, System.Globalization.CultureInfo.InvariantCulture);
    }
}
