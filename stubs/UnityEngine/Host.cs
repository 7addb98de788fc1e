// A stand-in for the host part of the Unity engine: it holds the scene, sends the scripts their messages frame by
// frame, runs their coroutines and invokes, steps the 2D physics, and lets the caller set the screen, the platform,
// the input and the Resources assets. The example and the tests call it; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Host
    {
        public static string PlayerPrefsPath = "PlayerPrefs.txt";
        public static string LogPath = "Player.log";

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        static int frame;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        // Loading a scene clears the old one, the time and the input, then builds the new one.
        public static void LoadScene(Action build)
        {
            objects.ToList().ForEach(DestroyNow);
            routines.Clear();
            timers.Clear();
            destroys.Clear();
            touching.Clear();
            Resources.assets.Clear();
            now = frame = 0;
            Input.held.Clear();
            Input.down.Clear();
            Input.touch = null;
            build();
        }

        public static void SetScreen(int width, int height) => Screen.SetResolution(width, height, true);
        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;

        // A prefab lies outside the scene: it gets no messages until Instantiate puts a copy into it.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab) Tree(prefab).ToList().ForEach(o => objects.Remove(o));
            Resources.assets[path] = asset;
        }

        public static void PressKey(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void ReleaseKey(KeyCode key) => Input.held.Remove(key);
        public static void PutTouch(Vector2 screenPoint) => Input.touch = screenPoint;
        public static void LiftTouch() => Input.touch = null;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Step();
        }

        // One frame: Start where due, a physics step (FixedUpdate, then the physics), Update, the coroutines and
        // invokes that are due, LateUpdate, then the destroys that are due.
        public static void Step()
        {
            frame++;
            now = frame * (double)Time.fixedDeltaTime;
            Each(null);
            Each("FixedUpdate");
            PhysicsStep();
            Each("Update");
            RunTimers();
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.down.Clear();
        }

        // Every active component of a type in the scene, for the caller to read.
        public static List<T> FindAll<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Add(GameObject o) => objects.Add(o);
        internal static IEnumerable<GameObject> Objects() => objects;

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<MonoBehaviour> Scripts(GameObject root) =>
            Tree(root).Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled);

        internal static IEnumerable<Collider2D> Colliders() => FindAll<Collider2D>().Where(c => c.enabled);

        static void Each(string message) => FindAll<MonoBehaviour>().ForEach(script => Send(script, message));

        // A message goes to active objects and enabled scripts only; Start comes once before the first other one.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (script.destroyed || !script.enabled || !script.gameObject.activeInHierarchy) return;
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start");
            }
            Call(script, message, args);
        }

        // Messages are the scripts' own methods, found by name. An exception is logged and the frame goes on.
        internal static void Call(MonoBehaviour script, string message, params object[] args)
        {
            if (message == null) return;
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                UnityEngine.Debug.Log(e.InnerException);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour script && !script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static void AwakeAll(GameObject root) => Scripts(root).ToList().ForEach(Awake);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = owner };
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time.
        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(c);
                return;
            }
            c.due = c.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
            c.dueFrame = frame + 1;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeatRate) =>
            timers.Add(new Timer { owner = owner, method = method, due = now + time, rate = repeatRate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && t.method == method);

        // Invokes go on while their object is inactive; coroutines stop with it. Both stop when it is destroyed.
        static void RunTimers()
        {
            timers.RemoveAll(t => t.owner.destroyed);
            foreach (var t in timers.Where(t => t.due <= now + 1e-6).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.rate < 0) timers.Remove(t);
                else t.due += t.rate;
                Call(t.owner, t.method);
            }
            routines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
            foreach (var c in routines.Where(c => c.dueFrame <= frame && c.due <= now + 1e-6).ToList())
                if (routines.Contains(c)) Advance(c);
        }

        internal static void DestroyLater(Object obj, float t) => destroys.Add((obj, now + t));

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject root)
            {
                root.transform.SetParentRaw(null);
                foreach (var o in Tree(root).ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else if (obj != null) obj.destroyed = true;
        }

        // Instantiate copies the whole object with its children and its scripts' field values; references to objects
        // inside the original point to their copies.
        internal static GameObject Copy(GameObject original, Vector3? position = null, Quaternion? rotation = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            foreach (var component in map.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object replacement))
                            field.SetValue(component, replacement);
            if (copy.activeInHierarchy) AwakeAll(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParentRaw(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = component.CopyFields();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static float Distance(Component a, Component b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Mathf.Sqrt(d.x * d.x + d.y * d.y);
        }

        static bool HasBody(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() != null) return true;
            return false;
        }

        // Bodies move by force, drag and MovePosition; a solid circle on a body is pushed out of solid colliders
        // that have none. Then the trigger messages: Enter in the first step of an overlap, Stay in every step.
        static void PhysicsStep()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = Colliders().ToList();
            var bodies = colliders.ToDictionary(c => c, HasBody);
            foreach (var body in FindAll<Rigidbody2D>())
            {
                Transform t = body.transform;
                Vector3 v = body.velocity;
                if (!body.isKinematic)
                {
                    v = (v + body.force / body.mass * dt) / (1f + body.drag * dt);
                    t.position = (body.target ?? t.position) + v * dt;
                }
                else if (body.target != null) t.position = body.target.Value;
                foreach (var own in body.gameObject.components.OfType<CircleCollider2D>().Where(c => !c.isTrigger && bodies.ContainsKey(c)))
                    foreach (var other in colliders.Where(c => !c.isTrigger && !bodies[c]))
                    {
                        float overlap = own.worldRadius + other.worldRadius - Distance(own, other);
                        if (overlap <= 0) continue;
                        Vector3 normal = t.position - other.transform.position;
                        normal = new Vector3(normal.x, normal.y).normalized;
                        t.position += normal * overlap;
                        float into = Vector3.Dot(v, normal);
                        if (into < 0) v -= normal * into;
                    }
                body.velocity = v;
                body.force = Vector3.zero;
                body.target = null;
            }

            var overlapping = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[a] || bodies[b]) && Distance(a, b) < a.worldRadius + b.worldRadius)
                        overlapping.Add((a, b));
                }
            var before = touching;
            touching = new HashSet<(Collider2D, Collider2D)>(overlapping);
            foreach (var (a, b) in overlapping)
            {
                if (!before.Contains((a, b)))
                {
                    Message(a, "OnTriggerEnter2D", b);
                    Message(b, "OnTriggerEnter2D", a);
                }
                Message(a, "OnTriggerStay2D", b);
                Message(b, "OnTriggerStay2D", a);
            }
        }

        // Sent to the scripts on the collider's own object, while both colliders are still in the scene.
        static void Message(Collider2D to, string message, Collider2D other)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (other.gameObject.activeInHierarchy && to.gameObject.activeInHierarchy) Send(script, message, other);
        }
    }
}
