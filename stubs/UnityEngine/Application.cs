// Stand-ins for the engine's Application (level loading and the player loop), Debug, PlayerPrefs,
// Resources, TextAsset, WaitForSeconds and Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        private static string pendingLevel;

        public static string loadedLevelName { get; private set; } = string.Empty;

        // The level is loaded right after the frame that asks for it, which is followed by another
        // frame, or at the start of the next frame when asked for outside one: every scene object
        // that is not kept by DontDestroyOnLoad is removed, then OnLevelWasLoaded is sent to the
        // objects that stay, which build the new level.
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        // The player loop: one frame of deltaTime seconds of play time.
        public static void RunFrame(float deltaTime)
        {
            if (pendingLevel != null)
            {
                loadedLevelName = pendingLevel;
                pendingLevel = null;
                Engine.LoadLevel(loadedLevelName);
            }
            Engine.RunFrame(deltaTime);
            if (pendingLevel != null)
            {
                RunFrame(0f);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    // Kept in PlayerPrefs.txt beside the program, one key=value a line.
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // A .txt under Resources/ beside the program comes back as a TextAsset. Any other resource
    // asked for as a component is missing here, so a blank prefab of that component comes back,
    // each of its public object fields filled with a blank child object and each list made empty,
    // as the engine leaves a serialized list.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (systemTypeInstance == typeof(TextAsset))
            {
                return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            GameObject prefab = new GameObject(path, true);
            return Fill(prefab.AddComponent(systemTypeInstance));
        }

        private static Component Fill(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                if (type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
                {
                    GameObject child = new GameObject(field.Name);
                    child.transform.parent = component.transform;
                    field.SetValue(component, type == typeof(GameObject) ? (object)child : Fill(child.AddComponent(type)));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
            return component;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running coroutine: resumed by the player loop in a later frame once its wait is over.
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal double due;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Engine.Error(e);
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            due = Engine.time + (wait == null ? 0 : wait.seconds);
            frame = Engine.frame;
            return true;
        }
    }
}
