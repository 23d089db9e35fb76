// Stand-in for the engine's player loop, which has no name in the engine: Application.RunFrame
// advances play time and calls Start, Update, due Invoke calls, coroutines and delayed Destroys,
// printing a script's exception and going on; at the end of each frame it prints one line for each
// text, sprite, clip, colour or shown/hidden state of a scene object that changed in that frame,
// each sound played and each object made or removed. That is how a person looks at the screen here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float repeat;
        }

        private class Change
        {
            internal GameObject target;
            internal string kind, value, path;
        }

        internal const double Epsilon = 0.001;
        internal static double time;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<double, GameObject>> destroys = new List<KeyValuePair<double, GameObject>>();
        private static readonly List<Change> changes = new List<Change>();

        internal static object Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (found != null)
                {
                    try
                    {
                        return found.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Error(e.InnerException);
                        return null;
                    }
                }
            }
            return null;
        }

        // As in the engine, a script's exception is printed and play goes on.
        internal static void Error(Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }

        // Awake for each behaviour of an active scene object that has not had it yet.
        internal static void Wake(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Changed(GameObject target, string kind, string value)
        {
            changes.RemoveAll(c => c.target == target && c.kind == kind);
            changes.Add(new Change { target = target, kind = kind, value = value, path = kind == "removed" ? Path(target) : null });
        }

        internal static string Quote(string text)
        {
            return "\"" + text.Replace("\n", "\\n") + "\"";
        }

        internal static string Format(params float[] values)
        {
            return "(" + string.Join(", ", values.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
        }

        private static string Path(GameObject go)
        {
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.inScene)
            {
                Changed(go, "removed", "removed");
            }
            foreach (GameObject part in go.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
            {
                part.destroyed = true;
                objects.Remove(part);
                foreach (MonoBehaviour behaviour in part.components.OfType<MonoBehaviour>())
                {
                    // OnDestroy is called here on every behaviour, even one that was never awoken;
                    // Unity calls it only for objects that were once active.
                    Call(behaviour, "OnDestroy");
                }
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        internal static void LoadLevel(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.inScene && !o.persistent).ToArray())
            {
                DestroyNow(go);
            }
            Console.WriteLine("level " + Quote(name));
            foreach (MonoBehaviour behaviour in objects.Where(o => o.inScene).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
            {
                // The level index passed here is always 0, whereas Unity passes the build index of
                // the level that was loaded.
                Call(behaviour, "OnLevelWasLoaded", 0);
            }
        }

        internal static void RunFrame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (go.inScene && go.activeInHierarchy && behaviour.awoken)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            // Start runs right before the same behaviour's first Update, one
                            // object at a time, whereas Unity runs every pending Start of a frame
                            // before any Update of that frame.
                            Call(behaviour, "Start");
                        }
                        Call(behaviour, "Update");
                    }
                }
            }
            foreach (Invoke invoke in invokes.ToArray())
            {
                if (!invokes.Contains(invoke) || invoke.owner.gameObject.destroyed)
                {
                    invokes.Remove(invoke);
                }
                else if (invoke.due <= time + Epsilon)
                {
                    if (invoke.repeat > 0)
                    {
                        invoke.due += invoke.repeat;
                    }
                    else
                    {
                        invokes.Remove(invoke);
                    }
                    Call(invoke.owner, invoke.method);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gameObject.destroyed || (coroutine.frame < frame && coroutine.due <= time + Epsilon && !coroutine.Step()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (KeyValuePair<double, GameObject> due in destroys.Where(d => d.Key <= time + Epsilon).ToArray())
            {
                destroys.Remove(due);
                DestroyNow(due.Value);
            }
            foreach (Change change in changes)
            {
                if (change.path != null || change.target.inScene)
                {
                    Console.WriteLine((change.path ?? Path(change.target)) + ": " + (change.value ?? "new at " + change.target.transform.position));
                }
            }
            changes.Clear();
        }
    }
}
