// The engine stand-in's run time (used by host/ and tests/): scene builders, frame loop, lifecycle messages, coroutines, Invoke, destroys, Instantiate, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;

        public static int frame, sceneLoads;
        public static bool quitRequested;
        // The project's script execution order: scripts of a type with a lower number get Start and the updates
        // first; others are 0, in creation order.
        public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string activeScene = "";

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour owner, MethodInfo method, double due)> invokes = new List<(MonoBehaviour, MethodInfo, double)>();
        static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<(Type, string), (MethodInfo, bool)> messageCache = new Dictionary<(Type, string), (MethodInfo, bool)>();
        static List<Component> deferred;
        static string pendingScene;

        // Every live GameObject of the scene and DontDestroyOnLoad (active or not; not prefabs), in creation order.
        public static IEnumerable<GameObject> AllObjects => objects.FindAll(go => !go.destroyed && !go.inPrefab);

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        // A prefab root: kept out of the scene as an asset (its scripts get no messages, FindObjectsOfType
        // skips it, scene loads keep it) for Instantiate to copy. Parent children to it before adding
        // their components.
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        public static void LoadFirstScene(string name) { LoadNow(name); }

        internal static void RequestLoad(string name) { pendingScene = name; }

        public static void Step()
        {
            frame++;
            // Each Step adds exactly frameTime (1/60 s) scaled by timeScale, where Unity measures
            // the real length of the frame; unscaled time likewise gains exactly 1/60 s.
            Time.now += frameTime * Time.timeScale;
            Time.unscaledNow += frameTime;
            RunStarts();
            // The catch-up loop has no cap such as Unity's maximumDeltaTime. With a fixedDeltaTime
            // of 0.02, for example, six Steps reach 0.1 s and run five fixed steps, the first Step
            // none.
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-9)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics2D.FixedStep();
                    ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                }
                finally { Time.inFixedStep = false; }
            }
            RunStarts();
            CallAll("Update");
            ResumeCoroutines(Coroutine.Wait.Frame);
            RunInvokes();
            CallAll("LateUpdate");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
            InputDevice.EndFrame();
        }

        // A new launch in this process: every object goes without its scripts being called.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            deferred = null;
            pendingScene = null;
            activeScene = "";
            frame = 0;
            quitRequested = false;
            Time.Reset();
            Random.Reseed();
            InputDevice.Reset();
            Rewired.ReInput.Reset();
            Application.Reset();
            Screen.Reset();
            Physics2D.Reset();
        }

        static void LoadNow(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentValue == null && !go.dontDestroyOnLoad && !go.isPrefab) DestroyNow(go);
            Compact();
            activeScene = name;
            sceneLoads++;
            // As a scene file loads: every object is made first, then Awake, then OnEnable.
            deferred = new List<Component>();
            Object.sceneLoading = true;
            try { build(); }
            finally
            {
                Object.sceneLoading = false;
                List<Component> made = deferred;
                deferred = null;
                Wake(made);
            }
        }

        // ---- lifecycle ----

        internal static void Created(List<Component> made)
        {
            if (deferred != null) deferred.AddRange(made);
            else Wake(made);
        }

        static void Wake(List<Component> list)
        {
            foreach (Component c in list)
                if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy && !mb.gameObject.inPrefab)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            foreach (Component c in list)
                if (c is MonoBehaviour mb) Refresh(mb);
        }

        // Sends OnEnable or OnDisable when a script's enabled-and-active state changed.
        internal static void Refresh(MonoBehaviour mb)
        {
            bool want = mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
            if (want == mb.enableSent) return;
            mb.enableSent = want;
            Send(mb, want ? "OnEnable" : "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            List<Component> subtree = new List<Component>(go.GetComponentsInChildren<MonoBehaviour>(true));
            if (now) Created(subtree);
            else
            {
                foreach (Component c in subtree) Refresh((MonoBehaviour)c);
                foreach (Coroutine co in coroutines)
                    if (!co.owner.gameObject.activeInHierarchy) co.done = true;
            }
        }

        static MonoBehaviour[] Ordered()
        {
            MonoBehaviour[] all = behaviours.ToArray();
            // OrderBy is stable, so scripts with equal numbers stay in creation order; Unity
            // promises no order among them.
            return executionOrder.Count == 0 ? all : all.OrderBy(mb => executionOrder.TryGetValue(mb.GetType(), out int o) ? o : 0).ToArray();
        }

        // Scripts made by a Start get theirs in the same pass, before the physics step can message them.
        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in Ordered())
                    if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Ordered())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        // Calls a message on a script's own method (private too, searched up the class chain), with or
        // without its one argument; a method that returns IEnumerator runs as a coroutine.
        internal static void Send(Object target, string message, object arg = null)
        {
            Type type = target.GetType();
            if (!messageCache.TryGetValue((type, message), out var entry))
            {
                MethodInfo withoutArg = FindMethod(type, message, 0);
                entry = messageCache[(type, message)] = (withoutArg ?? FindMethod(type, message, 1), withoutArg == null);
            }
            (MethodInfo m, bool hasArg) = entry;
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, hasArg ? new[] { arg } : null);
                // Any message whose method returns IEnumerator becomes a coroutine here, Awake and
                // Update included; Unity runs Start and certain event messages as coroutines but
                // not Awake or Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methodCache.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methodCache[(type, name, parameterCount)] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.steppedFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                foreach (Coroutine waiter in co.waiters.ToArray())
                    if (!waiter.done && !waiter.owner.destroyed) Advance(waiter);
                return;
            }
            object y = co.routine.Current;
            co.wait = Coroutine.Wait.Frame;
            switch (y)
            {
                case WaitForSeconds w:
                    co.wait = Coroutine.Wait.Seconds;
                    co.until = Time.now + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.wait = Coroutine.Wait.EndOfFrame;
                    break;
                case WaitForFixedUpdate _:
                    co.wait = Coroutine.Wait.FixedUpdate;
                    break;
                case CustomYieldInstruction custom:
                    if (custom.keepWaiting) { co.wait = Coroutine.Wait.Custom; co.waitingOn = custom; }
                    break;
                case AsyncOperation op:
                    co.wait = Coroutine.Wait.Async;
                    co.waitingOn = op;
                    break;
                case IEnumerator nested:
                    WaitFor(co, StartCoroutine(co.owner, nested));
                    break;
                case Coroutine other:
                    WaitFor(co, other);
                    break;
            }
        }

        static void WaitFor(Coroutine co, Coroutine other)
        {
            if (other.done) return;
            co.wait = Coroutine.Wait.Child;
            other.waiters.Add(co);
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                bool ready;
                bool nextFrame = phase == Coroutine.Wait.Frame && co.steppedFrame < frame;
                switch (co.wait)
                {
                    case Coroutine.Wait.Frame: ready = nextFrame; break;
                    case Coroutine.Wait.Seconds: ready = nextFrame && Time.now >= co.until - 1e-9; break;
                    case Coroutine.Wait.Custom: ready = nextFrame && !((CustomYieldInstruction)co.waitingOn).keepWaiting; break;
                    case Coroutine.Wait.Async: ready = nextFrame && ((AsyncOperation)co.waitingOn).isDone; break;
                    case Coroutine.Wait.Child: ready = false; break;
                    default: ready = phase == co.wait; break;
                }
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = FindMethod(owner.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add((owner, m, Time.now + time));
        }

        static void RunInvokes()
        {
            var due = invokes.FindAll(call => Time.now >= call.due - 1e-9);
            invokes = invokes.FindAll(call => Time.now < call.due - 1e-9);
            foreach (var call in due)
            {
                if (call.owner.destroyed) continue;
                try { call.method.Invoke(call.owner, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            destroys.Add((obj, Time.now + t));
        }

        static void RunDestroys()
        {
            var due = destroys.FindAll(d => Time.now >= d.due - 1e-9);
            destroys = destroys.FindAll(d => Time.now < d.due - 1e-9);
            foreach (var d in due) DestroyNow(d.obj);
            Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            destroys.RemoveAll(d => d.obj.destroyed);
            invokes.RemoveAll(call => call.owner.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    MonoBehaviour[] scripts = go.GetComponentsInChildren<MonoBehaviour>(true);
                    foreach (MonoBehaviour mb in scripts)
                        if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
                    foreach (MonoBehaviour mb in scripts)
                        if (mb.awoken) Send(mb, "OnDestroy");
                    foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                    {
                        t.gameObject.destroyed = true;
                        foreach (Component c in t.gameObject.components) c.destroyed = true;
                    }
                    go.transform.parentValue?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour script)
                    {
                        if (script.enableSent) { script.enableSent = false; Send(script, "OnDisable"); }
                        if (script.awoken) Send(script, "OnDestroy");
                    }
                    c.destroyed = true;
                    c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
                    break;
                case ScriptableObject so:
                    Send(so, "OnDisable");
                    Send(so, "OnDestroy");
                    so.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(srcRoot, null))
            {
                Object copy = original.ShallowCopy();
                Serialization.Copy(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) ScriptableObject.Init(so);
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component src, Component dst)> pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(srcRoot, map, pairs);
            foreach (var p in pairs) Serialization.Copy(p.src, p.dst, map);
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.transform, st = srcRoot.transform;
            // Placed where asked, or where the original is in the world.
            rt.position = position ?? st.position;
            rt.rotation = rotation ?? st.rotation;
            List<Component> made = new List<Component>();
            foreach (var p in pairs) made.Add(p.dst);
            Created(made);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfValue = src.activeSelfValue;
            if (src.transform is RectTransform) RectTransform.Replace(go);
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.parentValue = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        // ---- quit ----

        internal static void Quit()
        {
            // Nothing exits here: OnApplicationQuit goes at once to awake scripts on active
            // objects and quitRequested is left for the caller to check, while Unity's player
            // closes after sending it.
            quitRequested = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
        }
    }
}
