// Stand-in for the Unity engine's loop, physics and scene loading (the engine can't be had here).
// Boot loads the first scene; Run lets game time pass in fixed steps of 0.02 s, scaled by
// Time.timeScale. Each step: Start for new scripts, then FixedUpdate and physics (both stand still
// at a time scale of 0), Update, due Invokes and coroutines, and last the Destroy and LoadScene calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float rate;
            internal float due;

            internal Call(MonoBehaviour owner, string method, float delay, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.rate = rate;
                due = Time.time + delay;
            }
        }

        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            internal readonly IEnumerator body;
            internal float until;
            internal long step;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> fresh = new List<Component>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double clock;
        static long steps;
        internal static string sceneToLoad;

        public static string scene { get; private set; }

        // Ends whatever ran before and loads the first scene, as a new start of the program.
        public static void Boot()
        {
            foreach (GameObject o in objects.ToList())
                Kill(o);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            clock = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.Reload();
            Load("Splash");
        }

        public static void Run(float seconds)
        {
            for (long n = (long)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--)
                Tick();
        }

        static void Tick()
        {
            steps++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.deltaTime > 0)
            {
                SendAll("FixedUpdate");
                Physics();
            }
            SendAll("Update");
            Time.time = (float)(clock += Time.deltaTime);

            foreach (Call c in invokes.ToList())
            {
                if (!c.owner)
                    invokes.Remove(c);
                else if (c.due <= Time.time && c.owner.gameObject.activeInHierarchy && invokes.Contains(c))
                {
                    if (c.rate < 0)
                        invokes.Remove(c);
                    c.due += c.rate;
                    Send(c.owner, c.method);
                }
            }
            // A routine keeps running while its object is inactive, unlike Unity, which stops a
            // coroutine when its GameObject is deactivated.
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner)
                    routines.Remove(r);
                else if (r.step < steps && r.until <= Time.time)
                    Resume(r);
            }
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        // Runs a coroutine to its next yield: null waits a step, WaitForSeconds waits in game time.
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext())
                return;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.step = steps;
            routines.Add(r);
        }

        // Live, active objects of the loaded scenes; prefabs are not among them.
        internal static IEnumerable<GameObject> Live() { return objects.Where(o => o.activeInHierarchy); }

        // The components of a kind on live, active objects.
        internal static List<T> Live<T>() { return Live().SelectMany(o => o.components.OfType<T>()).ToList(); }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started))
                Send(b, message);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a script passes straight out of Run here, unlike Unity, which logs
            // it and goes on with the other scripts and steps.
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void SendTo(GameObject o, string message, object arg)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, arg);
        }

        // Rigidbodies move by their velocity; colliders that start to overlap are told, with triggers
        // on either side, or, between solid colliders, when one of them has a Rigidbody.
        static void Physics()
        {
            // Bodies move by their velocity alone here, with no gravity, unlike a Unity Rigidbody,
            // which falls under gravity by default.
            foreach (Rigidbody body in Live<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;

            List<Collider> colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    // Trigger messages go out here even when neither object has a Rigidbody,
                    // unlike Unity, which sends them only when at least one of the two has one.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendTo(a.gameObject, "OnTriggerEnter", b);
                        SendTo(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())
                    {
                        SendTo(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        SendTo(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y
                && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        // Ends every object not kept by DontDestroyOnLoad, then builds the scene.
        static void Load(string name)
        {
            sceneToLoad = null;
            foreach (GameObject o in objects.Where(o => o.transform.parent is null && !o.kept).ToList())
                Kill(o);
            scene = name;
            Console.WriteLine("scene " + name);
            Scenes.Build(name);
            Wake();
        }

        internal static void Kill(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.children.ForEach(c => Kill(c.gameObject));
        }

        // Awake for the components made since the last call, once their fields are set.
        internal static void Wake()
        {
            List<Component> made = fresh.ToList();
            fresh.Clear();
            // Awake reaches components on inactive objects too, unlike Unity, which holds it back
            // until the object is first made active.
            foreach (MonoBehaviour b in made.OfType<MonoBehaviour>().Where(b => objects.Contains(b.gameObject)))
                Send(b, "Awake");
        }

        // Copies an object with its children and components; fields that lead inside the original
        // lead to the copy's own parts.
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original.transform, map);
            foreach (KeyValuePair<Object, Object> p in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = p.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
                            continue;
                        object v = f.GetValue(p.Key);
                        // Values that are not engine objects, such as lists and arrays, are shared
                        // with the original here, unlike Unity's Instantiate, which gives the copy
                        // its own serialized lists and arrays.
                        f.SetValue(p.Value, v is Object u && map.TryGetValue(u, out Object own) ? own : v);
                    }
                }
            }
            Wake();
            return copy;
        }

        static GameObject Clone(Transform t, Dictionary<Object, Object> map)
        {
            GameObject o = t.gameObject, c = new GameObject(o.name) { tag = o.tag };
            c.SetActive(o.activeSelf);
            c.transform.localPosition = t.localPosition;
            c.transform.localRotation = t.localRotation;
            map[o] = c;
            map[t] = c.transform;
            foreach (Component part in o.components.Where(x => !(x is Transform)))
                map[part] = c.Add((Component)Activator.CreateInstance(part.GetType()));
            foreach (Transform child in t.children)
                Clone(child, map).transform.parent = c.transform;
            return c;
        }
    }
}
