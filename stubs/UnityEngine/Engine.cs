// Stand-in for the Unity engine (UnityEngine): the player loop that the host (player/) drives. It
// loads a scene, awakens it, runs frames with their fixed steps, coroutines and contacts, and takes
// the host's input for one frame. Not a Unity type; the host's side of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static bool awake;
        static double time, fixedTime;
        static int frame;
        public static bool quit;

        /// <summary>Starts a new scene: the last one's objects are destroyed. The host then builds the new one and calls Awaken.</summary>
        public static void Load()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            touching.Clear();
            awake = quit = false;
            time = fixedTime = 0;
            Random.Reset();
        }

        /// <summary>Makes a built object and its children a prefab: a template that only Instantiate uses.</summary>
        public static void Prefab(GameObject root)
        {
            root.live = false;
            objects.Remove(root);
            foreach (var child in root.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Awakens the built scene's active objects in the order they were built.</summary>
        public static void Awaken()
        {
            awake = true;
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) Wake(c);
        }

        public static void Touch(float x, float y) => Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });

        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void Focus()
        {
            foreach (var b in Live<MonoBehaviour>()) Send(b, "OnApplicationFocus", true);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * Application.targetFrameRate); n > 0 && !quit; n--) Frame();
        }

        /// <summary>One frame: fixed steps with their contacts, Update, then the coroutines that are due.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            for (; fixedTime + FixedStep <= time + 1e-6; fixedTime += FixedStep)
            {
                foreach (var b in Live<MonoBehaviour>()) Tick(b, "FixedUpdate");
                Step();
            }
            foreach (var b in Live<MonoBehaviour>()) Tick(b, "Update");
            foreach (var r in routines.ToArray())
                if (!r.stopped && frame > r.frame && time + 1e-6 >= r.wake) Advance(r);
            routines.RemoveAll(r => r.stopped);
            Input.touches.Clear();
            Input.keys.Clear();
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static IEnumerable<T> Live<T>() =>
            objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>().ToArray());

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a message method found by name, on a live object.</summary>
        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            Method(b.GetType(), message)?.Invoke(b, arg == null ? null : new[] { arg });
        }

        /// <summary>FixedUpdate or Update, for enabled behaviours; Start comes before the first of them.</summary>
        static void Tick(MonoBehaviour b, string message)
        {
            if (!b.enabled) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            Send(b, message);
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || !(c is MonoBehaviour b)) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Activated(GameObject go, bool active)
        {
            if (!go.live) return;
            if (!active)
            {
                foreach (var r in routines)
                    if (Below(r.owner.gameObject, go)) r.stopped = true;
            }
            else if (awake && go.activeInHierarchy)
                foreach (var o in objects.ToArray().Where(o => o.activeInHierarchy && Below(o, go)))
                    foreach (var c in o.components.ToArray()) Wake(c);
        }

        static bool Below(GameObject o, GameObject root)
        {
            for (var t = o.transform; t != null; t = t.parent)
                if (t.gameObject == root) return true;
            return false;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines)
                if (r.owner == owner) r.stopped = true;
        }

        /// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much game time.</summary>
        static void Advance(Coroutine r)
        {
            if (!r.routine.MoveNext())
            {
                r.stopped = true;
                return;
            }
            r.frame = frame;
            r.wake = r.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        /// <summary>Clones an object with its children and components; a field that points into the original points into the clone.</summary>
        internal static GameObject Clone(GameObject original, Action<GameObject> place)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original.transform, null, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
            place?.Invoke(clone);
            Activated(clone, true);
            return clone;
        }

        static GameObject Copy(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.gameObject.name) { tag = t.gameObject.tag, activeSelf = t.gameObject.activeSelf };
            go.transform.parent = parent;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            map[t.gameObject] = go;
            map[t] = go.transform;
            foreach (var c in t.gameObject.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in t.children.ToArray()) Copy(child, go.transform, map);
            return go;
        }

        /// <summary>Moves each body by its velocity, then tells the circles that began to overlap in this step.</summary>
        static void Step()
        {
            foreach (var body in Live<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * FixedStep);
            var circles = Live<CircleCollider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < circles.Length; i++)
                for (int j = i + 1; j < circles.Length; j++)
                {
                    var a = circles[i];
                    var b = circles[j];
                    if (a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) begun.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in begun)
            {
                Contact(a, b);
                Contact(b, a);
            }
        }

        static void Contact(Collider2D self, Collider2D other)
        {
            object arg = other;
            if (!self.isTrigger && !other.isTrigger)
            {
                var normal = ((Vector2)self.transform.position - (Vector2)other.transform.position).normalized;
                arg = new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } };
            }
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(b, arg is Collision2D ? "OnCollisionEnter2D" : "OnTriggerEnter2D", arg);
        }
    }
}
