// Does the Unity player's part: loads scene 0, then takes typed commands, one a line, and runs the
// frames, until the end of input or Application.Quit. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        bool running = true;
        // running is cleared only by this handler; the loop tests it before reading each line, so
        // a command that quits ends the program without reading more input.
        Application.quitting += () => running = false;
        // Register maps scene 0 to Scenes.Title and 1 to Scenes.Game in SceneManager.scenes, so it
        // has to run before LoadScene(0) asks for scene 0.
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (running && (line = Console.ReadLine()) != null)
            Execute(line);
    }

    public static void Execute(string line)
    {
        // Splits off only the command word: "hold w+a 1.5" gives "hold" and "w+a 1.5", which the
        // built-in commands split again into arguments.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var arguments = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
        try
        {
            switch (words[0])
            {
                case "key":
                    var key = Key(arguments[0]);
                    Input.Press(key);
                    Input.Release(key);
                    Engine.Frame();
                    break;
                case "hold":
                    // Every key in "w+a" is pressed, held for the frames of the given seconds,
                    // then released with no frame after the release.
                    var keys = arguments[0].Split('+').Select(Key).ToArray();
                    Array.ForEach(keys, Input.Press);
                    Wait(Number(arguments[1]));
                    Array.ForEach(keys, Input.Release);
                    break;
                case "mouse":
                    Input.MoveMouse(Number(arguments[0]), Number(arguments[1]));
                    Engine.Frame();
                    break;
                case "wait":
                    Wait(Number(arguments[0]));
                    break;
                case "show":
                    Show(arguments[0]);
                    break;
                default:
                    // Any other word is taken as OBJECT.METHOD, with the rest of the line,
                    // trimmed, as its single argument, or null when there is none.
                    Call(words[0], words.Length > 1 ? words[1].Trim() : null);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            // Bad numbers, unknown key names, missing arguments and arguments that cannot be
            // converted end here with a message, and the loop reads the next line.
            Console.WriteLine("cannot run '" + line + "': " + e.Message);
        }
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static void Wait(float seconds)
    {
        // Counts 60 frames to a second, rounded: 1.5 gives 90 frames, 0.005 gives none.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    // What a button, slider, toggle, dropdown or text field wired to OBJECT.METHOD does.
    static void Call(string command, string argument)
    {
        // "Door.Open" splits into object "Door" and method "Open"; a command with no dot or a
        // leading dot finds no object and is reported as unknown.
        int dot = command.IndexOf('.');
        var target = dot > 0 ? Find(command.Substring(0, dot)) : null;
        if (target == null)
        {
            Console.WriteLine("unknown command or object: " + command);
            return;
        }
        string name = command.Substring(dot + 1);
        int count = argument == null ? 0 : 1;
        // The GameObject is tried before its components, in GetComponents order, and the first
        // receiver with a match wins.
        foreach (var receiver in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            // Only public methods, static or instance, inherited ones included; when several
            // overloads fit, the first one reflection lists is used.
            var method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == count);
            if (method == null)
                continue;
            // Converted with the invariant culture, so "0.5" is 0.5 on any locale; text that
            // cannot convert throws, and Execute reports it.
            var parameters = count == 0 ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                method.Invoke(method.IsStatic ? null : receiver, parameters);
            }
            catch (TargetInvocationException e)
            {
                // A throw inside the method is logged, and the frame below still runs.
                Debug.LogException(e.InnerException);
            }
            Engine.Frame();
            return;
        }
        Console.WriteLine("unknown method: " + command);
    }

    static void Show(string name)
    {
        var target = Find(name);
        if (target == null)
        {
            Console.WriteLine("unknown object: " + name);
            return;
        }
        Console.WriteLine(target.name + ": active " + target.activeSelf + ", in hierarchy " + target.activeInHierarchy);
        foreach (var component in target.GetComponents<Component>())
        {
            var type = component.GetType();
            var members = type.GetFields().Select(f => (f.Name, f.DeclaringType, Value: f.GetValue(component)))
                .Concat(type.GetProperties().Select(p => (p.Name, p.DeclaringType, Value: p.GetValue(component))))
                .Where(m => m.DeclaringType != typeof(Component) && Simple(m.Value) != null)
                .Select(m => m.Name + " " + Simple(m.Value));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>
    /// Floats keep at most three decimals, so 0.12345 prints as 0.123 and 2 as 2; a string-to-bool
    /// map prints as "name=True" pairs; any other type gives null and is left out of Show.
    /// </summary>
    static string Simple(object value) => value switch
    {
        float number => number.ToString("0.###", CultureInfo.InvariantCulture),
        string or bool or int or Enum or Vector3 => Convert.ToString(value, CultureInfo.InvariantCulture),
        Dictionary<string, bool> bools => string.Join(" ", bools.Select(b => b.Key + "=" + b.Value)),
        _ => null,
    };
}
