// Stand-in for the engine's Object: names, Instantiate (a copy of the whole object tree, its
// components' references into the tree pointing into the copy), Destroy, DontDestroyOnLoad and
// FindObjectsOfType (hidden scene objects included). The engine itself is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object made in map.Values)
            {
                if (made is Component && !(made is Transform))
                {
                    RemapFields(made, map);
                }
            }
            Engine.Changed(copy, "new", null);
            Engine.Wake(copy);
            return map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored, whereas Unity applies it to the copy.
            Object copy = Instantiate(original);
            (copy as GameObject ?? ((Component)copy).gameObject).transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject can be destroyed here: a Component fails the cast and throws,
            // whereas Unity removes just that component.
            Engine.destroys.Add(new KeyValuePair<double, GameObject>(Engine.time + t, (GameObject)obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Inactive objects are included here, whereas Unity's FindObjectsOfType leaves them
            // out.
            return Engine.objects.Where(go => go.inScene)
                .SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, including private and unserialized ones,
                // whereas Unity's copy carries over only serialized fields.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Fields that pointed inside the copied tree point inside the copy; lists are copied, as
        // the engine copies what it serializes.
        private static void RemapFields(Object component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    Object target;
                    if (value is Object && map.TryGetValue((Object)value, out target))
                    {
                        field.SetValue(component, target);
                    }
                    else if (value is Object[])
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            Object item = (Object)array.GetValue(i);
                            if (item != null && map.TryGetValue(item, out target))
                            {
                                array.SetValue(target, i);
                            }
                        }
                        field.SetValue(component, array);
                    }
                    else if (value is IList && !(value is Array))
                    {
                        field.SetValue(component, Activator.CreateInstance(value.GetType(), value));
                    }
                }
            }
        }
    }
}
