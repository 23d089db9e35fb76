using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: a console host that does the engine's part. Each line of standard input is one
/// event that a click or the server's reply would deliver, followed by one frame (and, when a
/// script in it loads a level, by that level's load and one more frame):
/// `Method args` goes to the open screen; `Type.Member args` (or `Type[n].Member args` for the
/// n-th, from 0) to the scene object holding that component, or to a static member of that type.
/// A member is a method found by name and number of arguments, public or not, or a field, which
/// takes the one value or, given none, prints it. args are JSON values separated by commas.
/// `wait S` lets S seconds of play time run. `#` starts a comment.
/// </summary>
public static class Program
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static void Main()
    {
        Scenes.BuildPersistent();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + line);
        if (line.StartsWith("#"))
        {
            return;
        }
        string[] parts = line.Split(new[] { ' ' }, 2);
        string args = parts.Length > 1 ? parts[1] : string.Empty;
        if (parts[0] == "wait")
        {
            for (int frames = (int)Math.Round(double.Parse(args, CultureInfo.InvariantCulture) * 10); frames > 0; frames--)
            {
                Application.RunFrame(0.1f);
            }
            return;
        }
        try
        {
            Call(parts[0], JsonDocument.Parse("[" + args + "]").RootElement.EnumerateArray().ToArray());
        }
        catch (Exception e)
        {
            e = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        Application.RunFrame(0f);
    }

    private static void Call(string target, JsonElement[] args)
    {
        object obj = Scenes.screen;
        string member = target;
        Match named = Regex.Match(target, @"^(\w+)(?:\[(\d+)\])?\.(\w+)$");
        if (named.Success)
        {
            Type type = new[] { typeof(WarClanScreen).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
                .First(t => t.Name == named.Groups[1].Value);
            UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(type);
            obj = found.Length > 0 ? found[named.Groups[2].Success ? int.Parse(named.Groups[2].Value) : 0] : type;
            member = named.Groups[3].Value;
        }
        if (obj == null)
        {
            throw new InvalidOperationException("no screen is open");
        }
        Type owner = obj as Type ?? obj.GetType();
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        foreach (MethodInfo method in owner.GetMethods(flags).Where(m => m.Name == member && m.GetParameters().Length == args.Length))
        {
            object[] values;
            try
            {
                values = method.GetParameters().Select((p, i) => args[i].Deserialize(p.ParameterType, options)).ToArray();
            }
            catch (JsonException)
            {
                continue;
            }
            object result = method.Invoke(method.IsStatic ? null : obj, values);
            if (method.ReturnType != typeof(void))
            {
                Console.WriteLine("= " + result);
            }
            return;
        }
        FieldInfo field = owner.GetField(member, flags);
        if (field == null)
        {
            throw new MissingMemberException(owner.Name, member);
        }
        if (args.Length == 0)
        {
            Console.WriteLine("= " + field.GetValue(field.IsStatic ? null : obj));
        }
        else
        {
            field.SetValue(field.IsStatic ? null : obj, args[0].Deserialize(field.FieldType, options));
        }
    }
}
