// Stand-in for the Unity engine's player loop and scene (not the real engine): the host program builds
// the scene with it, steps frames, and starts a fresh play session.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static bool started;
        internal static int frameCount;
        // The length of a frame; 0 (the default) makes it one physics step. A shorter frame may run no
        // physics step, as a rendered frame in Unity may.
        public static float frameTime;
        static double clock, physicsClock;
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Routine> coroutines = new List<Routine>();
        static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public string name; public float resumeAt; public int afterFrame; }

        public static IEnumerable<GameObject> SceneRoots => roots.Where(r => !r.isPrefab).ToArray();

        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        // Active objects of the scene, depth first.
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in roots) Walk(r, list);
            return list;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy) return;
            list.Add(go);
            foreach (Transform c in go.transform.children) Walk(c.gameObject, list);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!started || !go.activeInHierarchy) return;
            List<GameObject> list = new List<GameObject>();
            Walk(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.components.ToArray()) Awake(c);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                // Awake is sent with no OnEnable after it in this stub, unlike Unity, which sends
                // OnEnable to an enabled behaviour right after Awake.
                Send(mb, "Awake");
            }
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(AllInstance).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        // Calls a message as Unity does: an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException); }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, message);
        }

        public static void Frame()
        {
            if (!started)
            {
                started = true;
                foreach (GameObject r in roots.ToArray()) AwakeTree(r);
            }
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            Time.deltaTime = Time.fixedDeltaTime;
            for (; physicsClock < clock + FrameTime - 1e-6; physicsClock += Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = FrameTime;
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            // Animators tick after LateUpdate in this stub; Unity runs its animation update, with
            // OnStateUpdate, after coroutines and before LateUpdate.
            foreach (GameObject go in SceneObjects())
                foreach (Animator a in go.GetComponents<Animator>())
                {
                    try { if (a.enabled) a.Tick(Time.deltaTime); }
                    catch (Exception e) { Debug.Log("Exception in an animator of " + go.name + ": " + e); }
                }
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-4f).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            frameCount++;
            clock += FrameTime;
            Time.time = (float)clock;
        }

        internal static float FrameTime => frameTime > 0 ? frameTime : Time.fixedDeltaTime;

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Send(inv.owner, inv.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            Routine r = new Routine { owner = owner, routine = routine, name = name };
            coroutines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
            if (!more)
            {
                coroutines.Remove(r);
                return;
            }
            r.afterFrame = frameCount;
            // Only WaitForSeconds sets a wait; any other yielded value, a Coroutine included,
            // resumes on the next frame in this stub, while Unity waits for a yielded coroutine to
            // finish.
            r.resumeAt = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static void RunCoroutines()
        {
            foreach (Routine r in coroutines.ToArray())
            {
                if (!coroutines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { coroutines.Remove(r); continue; }
                if (r.afterFrame < frameCount && r.resumeAt <= Time.time + 1e-4f) Step(r);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.time + delay));
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here in this stub, unlike Unity, which sends
        /// OnDestroy to each destroyed behaviour.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // A Transform takes its whole GameObject with it in this stub; Unity refuses to
                // destroy a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) Forget(c);
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // Instantiate: the whole hierarchy with every field of every component, references inside it
        // pointed at the copies, the root named "<name>(Clone)".
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            // Every instance field is copied, serialized or not, and field initializers never run
            // on the copies, unlike Unity's Instantiate, which copies only serialized fields.
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component)
                    for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(AllInstance))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.transform.parentTransform = null;
            RelinkChildren(copy);
            foreach (object c in map.Values)
                if (c is MonoBehaviour mb) mb.awoken = mb.started = false;
            copy.name = source.name + "(Clone)";
            roots.Add(copy);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AwakeTree(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            typeof(GameObject).GetField("components", AllInstance).SetValue(copy, new List<Component>());
            map[source] = copy;
            copy.name = source.name;
            copy.tag = source.tag;
            copy.layer = source.layer;
            typeof(GameObject).GetField("active", AllInstance).SetValue(copy, source.activeSelf);
            foreach (Component c in source.components)
            {
                Component cc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                map[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)map[source.transform];
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map);
            return copy;
        }

        static void RelinkChildren(GameObject go)
        {
            foreach (Transform child in go.transform.children)
            {
                child.parentTransform = go.transform;
                RelinkChildren(child.gameObject);
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object c) ? c : o;
            if (value is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in list) n.Add(Remap(x, map));
                return n;
            }
            return value;
        }

        // Unity's domain reload for a fresh play session: the scene is dropped and the statics of the
        // game's assembly and of these stand-ins go back to their defaults.
        public static void NewPlaySession(Assembly game)
        {
            foreach (Assembly asm in new[] { game, typeof(Host).Assembly })
                foreach (Type t in asm.GetTypes())
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Readonly statics keep their values, collections are emptied through
                        // Clear, and other statics drop to zero or null, since static initializers
                        // are not run again as they are on Unity's domain reload.
                        if (f.IsLiteral || f.IsInitOnly || t.ContainsGenericParameters) continue;
                        object v = f.GetValue(null);
                        MethodInfo clear = v is Array ? null : v?.GetType().GetMethod("Clear", Type.EmptyTypes);
                        if (clear != null) clear.Invoke(v, null);
                        else f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
            Time.fixedDeltaTime = Time.deltaTime = 0.02f;
            Screen.SetResolution(800, 600, false);
            Random.InitState(0);
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Application.platform = RuntimePlatform.LinuxPlayer;
            PhotonNetwork.connected = PhotonNetwork.isMasterClient = true;
        }

        // Sets a field, searched up through the base classes, as the inspector serializes it.
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, AllInstance);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
