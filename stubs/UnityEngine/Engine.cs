// Stand-in for the Unity engine, not the engine: the frame loop, Instantiate's copy and the
// destroys that fall due, for the host's part to call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

        /// <summary>
        /// Runs the given seconds in fixed frames: Start once on each new enabled behaviour, then
        /// Update on each enabled behaviour of an active object, then the destroys that fall due.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                Time.Advance(FrameTime);
                foreach (Behaviour behaviour in Behaviours())
                {
                    if (behaviour.live && !behaviour.started)
                    {
                        behaviour.started = true;
                        GameObject.Call(behaviour, "Start");
                    }
                }
                foreach (Behaviour behaviour in Behaviours())
                {
                    if (behaviour.live && behaviour.started)
                    {
                        GameObject.Call(behaviour, "Update");
                    }
                }
                foreach (KeyValuePair<Object, float> due in doomed.Where(d => d.Value <= Time.time).ToArray())
                {
                    doomed.Remove(due);
                    Kill(due.Key);
                }
            }
        }

        /// <summary>
        /// Ends the scene as a restart of the program would: every object goes, unsaved PlayerPrefs
        /// are forgotten, the clock and the listener start again.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            doomed.Clear();
            PlayerPrefs.Unload();
            Time.Reset();
            AudioListener.volume = 1;
            Input.acceleration = Vector3.zero;
            Application.platform = RuntimePlatform.Android;
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static void Schedule(Object obj, float when)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, when));
        }

        static void Kill(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go)
            {
                go.transform.up?.children.Remove(go.transform);
                go.destroyed = true;
                go.Refresh();
                Forget(go);
            }
            obj.destroyed = true;
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Forget(child.gameObject);
            }
        }

        /// <summary>
        /// Copies an object with its children and its components' fields; references into the
        /// original point at the copy. The copy wakes once it is whole.
        /// </summary>
        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Behaviour from)
                {
                    Behaviour to = (Behaviour)pair.Value;
                    to.on = from.on;
                    for (Type type = from.GetType(); type != typeof(Behaviour); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = field.GetValue(from);
                            field.SetValue(to, value is Object inside && map.TryGetValue(inside, out Object mapped) ? mapped : value);
                        }
                    }
                }
            }
            copy.Refresh();
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.up = parent;
            parent?.children.Add(copy.transform);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.Attach(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }
}
