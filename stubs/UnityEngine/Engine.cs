// Stand-in for the Unity engine's player loop; the one stand-in-only class, for the host and the tests.
// It resets the scene, runs frames of a fixed step (Start, Update, Invoke, coroutines, Destroy, layout)
// and presses keys. Written from the game's calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The time of a frame; a test may run the frames at another rate.
        /// </summary>
        public static float FrameStep = 0.01f;

        internal static double time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Call> invokes = new List<Call>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static List<Call> coroutines = new List<Call>();
        static List<Object> destroyQueue = new List<Object>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static Dictionary<string, MethodInfo> lifecycle = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// An Invoke by name, or a coroutine waiting to resume.
        /// </summary>
        internal class Call
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public IEnumerator routine;
            public double due;

            public Call(MonoBehaviour owner, MethodInfo method, IEnumerator routine, double due)
            {
                this.owner = owner;
                this.method = method;
                this.routine = routine;
                this.due = due;
            }
        }

        /// <summary>
        /// Destroys the whole scene and sets the clock back to 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                DestroyTree(go);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pressed.Clear();
            keysDown.Clear();
            time = 0;
        }

        public static List<GameObject> RootObjects()
        {
            return objects.Where(go => !go.destroyed && go.transform.parent == null).ToList();
        }

        /// <summary>
        /// The key counts as pressed (Input.GetKeyDown) in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>
        /// A click counts only on an active, enabled Button.
        /// </summary>
        public static bool Click(Button button)
        {
            if (button == null || !button.enabled || !button.gameObject.activeInHierarchy)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            time += FrameStep;
            keysDown = pressed;
            pressed = new HashSet<KeyCode>();
            List<MonoBehaviour> behaviours = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && IsLive(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && IsLive(mb))
                {
                    Send(mb, "Update");
                }
            }
            foreach (Call call in invokes.Where(c => c.due <= time + 1e-6).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.owner != null)
                {
                    Guard(() => call.method.Invoke(call.owner, null));
                }
            }
            foreach (Call call in coroutines.Where(c => c.due <= time + 1e-6).ToList())
            {
                coroutines.Remove(call);
                Resume(call);
            }
            Flush();
            Layout();
            keysDown.Clear();
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Exceptions are caught and printed to standard output, unlike Unity, which
                // reports them in its own log; either way the frame goes on.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("[Exception] " + inner);
            }
        }

        static void Send(MonoBehaviour mb, string name)
        {
            string key = mb.GetType().FullName + "." + name;
            MethodInfo method;
            if (!lifecycle.TryGetValue(key, out method))
            {
                method = FindMethod(mb.GetType(), name);
                lifecycle[key] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(mb, null));
            }
        }

        /// <summary>
        /// The most derived method of that name without parameters, private ones too.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }

        /// <summary>
        /// Awake for every behaviour that is now active in the hierarchy for the first time.
        /// </summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; WaitForSeconds resumes after that time, anything else next frame.
        /// </summary>
        internal static void Resume(Call call)
        {
            bool more = false;
            if (call.owner != null)
            {
                Guard(() => more = call.routine.MoveNext());
            }
            if (more)
            {
                // A yielded nested coroutine or IEnumerator is not awaited here: the routine just
                // resumes next frame, unlike Unity, which waits for it to finish.
                WaitForSeconds wait = call.routine.Current as WaitForSeconds;
                call.due = time + (wait != null ? wait.seconds : 0);
                coroutines.Add(call);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj != null)
            {
                destroyQueue.Add(obj);
            }
        }

        static void Flush()
        {
            List<Object> queue = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (Object obj in queue)
            {
                GameObject go = obj as GameObject;
                Component component = obj as Component;
                if (obj.destroyed)
                {
                    continue;
                }
                if (go != null)
                {
                    DestroyTree(go);
                    if (go.transform.m_parent != null)
                    {
                        go.transform.m_parent.children.Remove(go.transform);
                    }
                }
                else if (component != null)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    obj.destroyed = true;
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            // No OnDestroy is sent to the destroyed behaviours, unlike Unity, which calls it on
            // each.
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                DestroyTree(child.gameObject);
            }
        }

        /// <summary>
        /// End of frame: a HorizontalLayoutGroup puts its active children side by side by width, centred;
        /// a GridLayoutGroup with a constraintCount puts its active children in rows of that many cells,
        /// one cellSize apart, centred and going down from its top;
        /// a RectTransform anchored at x 0 or 1 sits on its parent's left or right edge.
        /// </summary>
        static void Layout()
        {
            foreach (GameObject go in objects)
            {
                GridLayoutGroup grid = go.GetComponent<GridLayoutGroup>();
                if (grid == null || grid.constraintCount <= 0 || !grid.enabled || !go.activeInHierarchy)
                {
                    continue;
                }
                // Only constraintCount and cellSize count here; Unity's spacing, padding, start
                // corner, alignment and constraint mode are ignored. With 3 columns of 100-wide
                // cells, they sit at x -100, 0, 100.
                List<Transform> cells = go.transform.children.Where(t => t.gameObject.activeSelf).ToList();
                int columns = Math.Min(grid.constraintCount, cells.Count);
                float top = ((RectTransform)go.transform).sizeDelta.y / 2;
                for (int i = 0; i < cells.Count; i++)
                {
                    cells[i].localPosition = new Vector3((i % columns - (columns - 1) / 2f) * grid.cellSize.x, top - (i / columns + 0.5f) * grid.cellSize.y, cells[i].localPosition.z);
                }
            }
            foreach (GameObject go in objects)
            {
                HorizontalLayoutGroup group = go.GetComponent<HorizontalLayoutGroup>();
                if (group == null || !group.enabled || !go.activeInHierarchy)
                {
                    continue;
                }
                List<RectTransform> items = go.transform.children.Where(t => t.gameObject.activeSelf).Cast<RectTransform>().ToList();
                // Unity's spacing and padding are ignored; widths come only from sizeDelta, so
                // widths 100 and 50 give x -25 and 50.
                float x = -items.Sum(t => t.sizeDelta.x) / 2;
                foreach (RectTransform item in items)
                {
                    item.localPosition = new Vector3(x + item.sizeDelta.x / 2, item.localPosition.y, item.localPosition.z);
                    x += item.sizeDelta.x;
                }
            }
            foreach (GameObject go in objects)
            {
                RectTransform rt = (RectTransform)go.transform;
                RectTransform parent = rt.parent as RectTransform;
                if (parent != null && rt.anchorMin.x == rt.anchorMax.x && (rt.anchorMin.x == 0 || rt.anchorMin.x == 1))
                {
                    // An edge anchor puts the centre on the parent's edge whatever the
                    // anchoredPosition or pivot, so in an 800-wide parent anchor 1 gives x 400;
                    // Unity would add the anchored offset.
                    rt.localPosition = new Vector3((rt.anchorMin.x - 0.5f) * parent.sizeDelta.x, rt.localPosition.y, rt.localPosition.z);
                }
            }
        }

        /// <summary>
        /// Instantiate: copies the GameObject tree; references inside the copied tree point into the copy.
        /// </summary>
        internal static Object Clone(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be copied here; Unity's Instantiate also takes a component and
            // returns the copied component.
            GameObject copy = CloneTree((GameObject)original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                Remap(c, map);
            }
            AwakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = (GameObject)source.ShallowCopy();
            map[source] = go;
            go.components = new List<Component>();
            foreach (Component c in source.components)
            {
                // The shallow copy shares lists, arrays and other non-Object references with the
                // original, where Unity copies serialized fields; Remap also leaves Objects inside
                // lists pointing at the original.
                Component copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null)
                {
                    mb.awoken = false;
                    mb.started = false;
                }
            }
            go.transform = (Transform)map[source.transform];
            go.transform.m_parent = parent;
            go.transform.children = new List<Transform>();
            if (parent != null)
            {
                parent.children.Add(go.transform);
            }
            objects.Add(go);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(c);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped))
                    {
                        field.SetValue(c, mapped);
                    }
                }
            }
        }
    }
}
