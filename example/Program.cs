// The start: builds the scene, runs the frame loop and reads the player's input from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        TruckersScene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Run(line));
        EngineLoop.ApplicationQuit();
    }

    // A line that names no object, component or method, or whose arguments do not fit.
    sealed class BadLine : Exception
    {
        public BadLine(string message) : base(message) { }
    }

    // One input line; returns what it prints. Words are split at spaces; "double quotes" keep spaces.
    //   [PATH:]Component.Method [ARG ...]   calls a public handler (PATH: on that object, else the first active one)
    //   press PATH                           presses the Button, flips the Toggle, clicks the object there
    //   set PATH VALUE                       types into the InputField, moves the Slider, sets the Toggle
    //   send PATH|* Message [ARG ...]         sends an engine message to the object's components (* to all)
    //   place PATH X Y [Z]                   puts the object at a position, as the physics would move it
    //   touch [X Y DX DY ...]                holds fingers on the screen, each moved by DX DY a frame (none: lifts them)
    //   wait SECONDS                         advances the frame loop
    //   screen                               prints every active Text with its object path
    public static string Run(string line)
    {
        var words = Words(line);
        if (words.Count == 0) return "";
        try
        {
            switch (words[0])
            {
                case "wait": EngineLoop.Advance(Number(words, 1)); return "";
                case "screen": return Screen();
                case "press": Press(Find(Arg(words, 1))); break;
                case "set": Set(Find(Arg(words, 1)), string.Join(" ", words.Skip(2))); break;
                case "send": Send(words); break;
                case "place": Find(Arg(words, 1)).transform.position = new Vector3(Number(words, 2), Number(words, 3), words.Count > 4 ? Number(words, 4) : 0f); break;
                case "touch": Fingers(words); break;
                default: Call(words); break;
            }
        }
        catch (BadLine e)
        {
            return e.Message + "\n";
        }
        EngineLoop.Tick(EngineLoop.FrameStep);
        return "";
    }

    static List<string> Words(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (var c in line.Trim())
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    static string Arg(List<string> words, int index) =>
        index < words.Count ? words[index] : throw new BadLine($"{words[0]}: missing argument {index}");

    static float Number(List<string> words, int index) =>
        float.TryParse(Arg(words, index), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : throw new BadLine($"not a number: {words[index]}");

    // `[PATH:]Component.Method [ARG ...]`: the overload whose parameters the arguments fit; optional ones keep their defaults.
    static void Call(List<string> words)
    {
        var head = words[0];
        var colon = head.LastIndexOf(':');
        var path = colon < 0 ? null : head.Substring(0, colon);
        var call = head.Substring(colon + 1).Split('.');
        if (call.Length != 2) throw new BadLine($"unknown input: {string.Join(" ", words)}");
        var candidates = path == null ? Object.FindObjectsOfType<MonoBehaviour>() : Find(path).GetComponents<MonoBehaviour>();
        var target = candidates.FirstOrDefault(c => c.GetType().Name == call[0]) ?? candidates.FirstOrDefault(c => Is(c.GetType(), call[0]));
        if (target == null) throw new BadLine(path == null ? $"no component {call[0]} in the scene" : $"no component {call[0]} on {path}");
        var methods = target.GetType().GetMethods().Where(m => m.Name == call[1] && !m.IsGenericMethodDefinition).ToList();
        if (methods.Count == 0) throw new BadLine($"no public method {call[0]}.{call[1]}");
        var args = words.Skip(1).ToList();
        foreach (var method in methods.OrderBy(m => m.GetParameters().Length).ThenBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))))
            if (Fit(method, args, out var values))
            {
                Invoke(() => method.Invoke(target, values));
                return;
            }
        throw new BadLine($"{call[0]}.{call[1]} takes ({string.Join("; ", methods.Select(m => string.Join(", ", m.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name))))}), not: {string.Join(" ", args)}");
    }

    static bool Is(Type type, string name)
    {
        for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            if (type.Name == name) return true;
        return false;
    }

    static bool Fit(MethodInfo method, List<string> args, out object[] values)
    {
        var parameters = method.GetParameters();
        values = new object[parameters.Length];
        if (args.Count > parameters.Length) return false;
        for (int i = 0; i < parameters.Length; i++)
        {
            if (i >= args.Count)
            {
                if (!parameters[i].IsOptional) return false;
                values[i] = parameters[i].DefaultValue;
            }
            else if (!Convert(args[i], parameters[i].ParameterType, out values[i])) return false;
        }
        return true;
    }

    // Plain values parse into the parameter's type; an object path gives that GameObject or its component of that type.
    static bool Convert(string text, Type type, out object value)
    {
        value = null;
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type == typeof(string)) { value = text; return true; }
        if (text == "null" && !type.IsValueType) return true;
        if (type == typeof(bool)) { var ok = bool.TryParse(text, out var b); value = b; return ok; }
        if (type.IsEnum)
        {
            if (!Enum.TryParse(type, text, true, out value)) return false;
            return Enum.IsDefined(type, value) || char.IsDigit(text[0]) || text[0] == '-';
        }
        if (type.IsPrimitive || type == typeof(decimal))
        {
            try { value = System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture); return true; }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { return false; }
        }
        var go = Lookup(text);
        if (go == null) return false;
        if (type == typeof(GameObject)) value = go;
        else if (type == typeof(Collision2D)) value = go.GetComponent<Collider2D>() is Collider2D c ? new Collision2D { collider = c } : null;
        else if (typeof(Component).IsAssignableFrom(type) || type.IsInterface) value = go.GetComponent(type);
        return value != null;
    }

    // The object at a path from the scene's root ("Game/Map/Global Map"), or whose path ends with it; an active one first.
    static GameObject Lookup(string path)
    {
        var all = Object.FindObjectsOfType<Transform>(true).Select(t => (t, p: Path(t))).ToList();
        var found = all.Where(x => x.p == path).Concat(all.Where(x => x.p.EndsWith("/" + path))).Select(x => x.t.gameObject).ToList();
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
    }

    static GameObject Find(string path) => Lookup(path) ?? throw new BadLine($"no object {path} in the scene");

    // A handler's exception is logged, as the engine logs it, and the program goes on.
    static void Invoke(Action action)
    {
        try
        {
            action();
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException ?? e);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // What a tap does on the screen: a Button's listeners, a Toggle flipped, a pointer click.
    static void Press(GameObject go)
    {
        if (!go.activeInHierarchy) throw new BadLine($"{go.name} is not on the screen");
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        var clicks = go.GetComponents<IPointerClickHandler>();
        if (button == null && toggle == null && clicks.Length == 0) throw new BadLine($"nothing to press on {go.name}");
        if (button != null && !button.interactable || toggle != null && !toggle.interactable) throw new BadLine($"{go.name} is not interactable");
        if (button != null) Invoke(button.onClick.Invoke);
        if (toggle != null) Invoke(() => toggle.isOn = !toggle.isOn);
        foreach (var click in clicks) Invoke(() => click.OnPointerClick(new PointerEventData()));
    }

    static void Fingers(List<string> words)
    {
        Input.touches.Clear();
        for (int i = 1; i < words.Count; i += 4)
        {
            var delta = new Vector2(Number(words, i + 2), Number(words, i + 3));
            Input.touches.Add(new Touch { position = new Vector2(Number(words, i), Number(words, i + 1)), deltaPosition = delta, phase = delta.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary });
        }
    }

    // What the player enters: an InputField's text, a Slider's value, a Toggle's state; their events fire.
    static void Set(GameObject go, string value)
    {
        if (go.GetComponent<InputField>() is InputField field) Invoke(() => field.text = value);
        else if (go.GetComponent<Slider>() is Slider slider && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) Invoke(() => slider.value = v);
        else if (go.GetComponent<Toggle>() is Toggle toggle && bool.TryParse(value, out var on)) Invoke(() => toggle.isOn = on);
        else throw new BadLine($"nothing on {go.name} takes {value}");
    }

    // An engine message (OnTriggerEnter2D, OnApplicationFocus, ...) to each component of the object, or of every active one.
    static void Send(List<string> words)
    {
        var message = Arg(words, 2);
        var targets = words[1] == "*" ? Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled) : Find(words[1]).GetComponents<MonoBehaviour>();
        var args = words.Skip(3).ToList();
        bool reached = false;
        foreach (var target in targets.ToList())
        {
            var method = Message(target.GetType(), message, args.Count);
            if (method == null) continue;
            if (!Fit(method, args, out var values)) throw new BadLine($"{message} takes ({string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name))}), not: {string.Join(" ", args)}");
            reached = true;
            Invoke(() =>
            {
                if (method.Invoke(target, values) is IEnumerator routine) target.StartCoroutine(routine);
            });
        }
        if (!reached) throw new BadLine($"nothing on {words[1]} handles {message}");
    }

    // The messages that the engine itself sends to scripts; no other method is reached by `send`.
    static readonly HashSet<string> EngineMessages = new HashSet<string>
    {
        "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", "OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D",
        "OnApplicationFocus", "OnApplicationPause", "OnApplicationQuit", "OnBecameVisible", "OnBecameInvisible",
    };

    static MethodInfo Message(Type type, string name, int count)
    {
        if (!EngineMessages.Contains(name)) return null;
        for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= count);
            if (method != null) return method;
        }
        return null;
    }

    // Every active Text with its object path: what the screen shows.
    static string Screen()
    {
        var output = new StringBuilder();
        foreach (var text in Object.FindObjectsOfType<Text>())
            output.Append(Path(text.transform)).Append(": ").AppendLine(text.text);
        return output.ToString();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
