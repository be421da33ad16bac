// Stand-in for the Unity engine: the scene, the frame loop, messages, coroutines, invokes,
// instantiation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FixedStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(Object target, double at)> pendingDestroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int serials;

        internal static double time;
        internal static double fixedTime;
        internal static double levelLoadTime;
        internal static int frameCount;
        internal static bool inFixedStep;
        internal static float frameDelta;

        class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static int Register(GameObject go)
        {
            objects.Add(go);
            return ++serials;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.ToArray().Where(o => o.inScene);

        internal static IEnumerable<Component> Components() =>
            SceneObjects().SelectMany(o => o.components.ToArray()).Where(c => !c.destroyed);

        internal static IEnumerable<MonoBehaviour> Behaviours() => Components().OfType<MonoBehaviour>();

        internal static IEnumerable<Component> InHierarchy(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
                if (!c.destroyed) yield return c;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (Component c in InHierarchy(child.gameObject))
                    yield return c;
        }

        static IEnumerable<GameObject> ObjectsIn(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in ObjectsIn(child.gameObject))
                    yield return go;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go, false);
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            pendingDestroys.Clear();
            time = fixedTime = levelLoadTime = 0;
            frameCount = 0;
            frameDelta = 0;
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>
        /// Calls the named message if the behaviour has it; an exception in it reaches the caller.
        /// </summary>
        internal static bool Send(MonoBehaviour mb, string message, object argument = null)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { argument } : null;
            // Unity logs an exception thrown by a message and goes on calling the other
            // behaviours. Here the exception leaves the frame loop, so later behaviours miss that
            // frame.
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void SendToObject(GameObject go, string message, object argument)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, argument);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabledSelf && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Serializer.Fill(mb);
                if (c.go.inScene && c.go.activeInHierarchy) Wake(mb);
            }
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject go in ObjectsIn(root).ToArray())
            {
                if (!ActiveUnder(go, root)) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (nowActive) Wake(mb);
                    else if (mb.enabledSelf && mb.awoken) Disable(mb);
                }
            }
        }

        static bool ActiveUnder(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; t != root.transform; t = t.parent)
                if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool nowEnabled)
        {
            // Turning enabled off here also drops the behaviour's coroutines through Disable.
            // Unity keeps running a disabled behaviour's coroutines and stops them only when its
            // object goes inactive.
            if (nowEnabled) Wake(mb);
            else if (mb.awoken) Disable(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            Send(mb, "OnDisable");
            coroutines.RemoveAll(co => co.owner == mb);
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabledSelf && mb.go.inScene && mb.go.activeInHierarchy;

        // ---- the frame ----

        internal static void Frame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in Behaviours().ToArray())
            {
                if (mb.started || !mb.awoken || !Live(mb)) continue;
                mb.started = true;
                Send(mb, "Start");
            }

            // Every fixed step owed since the last frame is run, however many there are. Unity
            // caps this catch-up with its maximum allowed timestep.
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                inFixedStep = true;
                try
                {
                    foreach (MonoBehaviour mb in Behaviours().ToArray())
                        if (mb.started && Live(mb)) Send(mb, "FixedUpdate");
                    Physics2D.Step(FixedStep);
                }
                finally
                {
                    inFixedStep = false;
                }
            }

            frameDelta = deltaTime;
            Input.SendMouseEvents();
            foreach (MonoBehaviour mb in Behaviours().ToArray())
                if (mb.started && Live(mb)) Send(mb, "Update");

            RunCoroutines();
            RunInvokes();

            foreach (MonoBehaviour mb in Behaviours().ToArray())
                if (mb.started && Live(mb)) Send(mb, "OnGUI");

            RunDestroys();
            SceneManagement.SceneManager.FinishLoad();
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            co.yieldedInFrame = frameCount;
            // Only WaitForSeconds delays a coroutine. Any other yielded value, including a nested
            // coroutine or WaitForEndOfFrame, resumes on the next frame, whereas Unity waits for a
            // yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.yieldedInFrame >= frameCount || time + 1e-6 < co.resumeAt) continue;
                if (!coroutines.Contains(co)) continue;
                Advance(co);
            }
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invocations.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });

        internal static void CancelInvokes(MonoBehaviour owner) => invocations.RemoveAll(i => i.owner == owner);

        static void RunInvokes()
        {
            foreach (Invocation call in invocations.ToArray())
            {
                if (call.owner.destroyed) invocations.Remove(call);
                if (!invocations.Contains(call) || time + 1e-6 < call.due) continue;
                call.due = Math.Max(call.due + call.rate, time);
                if (!Send(call.owner, call.method))
                    Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object target, float delay)
        {
            if (ReferenceEquals(target, null) || target.destroyed) return;
            pendingDestroys.Add((target, time + delay));
        }

        static void RunDestroys()
        {
            foreach (var pending in pendingDestroys.ToArray())
            {
                if (pending.at > time + 1e-6) continue;
                pendingDestroys.Remove(pending);
                if (pending.target.destroyed) continue;
                if (pending.target is GameObject go) DestroyNow(go, true);
                else if (pending.target is Component c && !(c is Transform)) DestroyComponent(c, true);
            }
        }

        internal static void DestroyNow(GameObject go, bool messages)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject, messages);
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform)) DestroyComponent(c, messages);
            go.transform.parentValue?.children.Remove(go.transform);
            go.transform.parentValue = null;
            go.transform.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c, bool messages)
        {
            if (c is MonoBehaviour mb && messages && mb.awoken && mb.go.inScene)
            {
                if (mb.enabledSelf && mb.go.activeInHierarchy) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.go.components.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
            invocations.RemoveAll(i => i.owner == c);
        }

        /// <summary>
        /// Destroys every scene object not kept by DontDestroyOnLoad.
        /// </summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects().ToArray())
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go, true);
            levelLoadTime = time;
        }

        // ---- instantiation ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) Serializer.CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy)
                foreach (Component c in InHierarchy(copy).ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
            return map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActiveQuiet(source.activeSelf);
            copy.transform.localPositionValue = source.transform.localPositionValue;
            copy.transform.localRotationValue = source.transform.localRotationValue;
            copy.transform.localScaleValue = source.transform.localScaleValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                if (c is Behaviour b) ((Behaviour)made).enabledSelf = b.enabledSelf;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyObject(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }
    }
}
