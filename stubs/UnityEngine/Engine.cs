// Stand-in for the Unity engine's player loop: own code. It runs the component lifecycle (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke,
// deferred Destroy, Instantiate (deep copy with references remapped) and scene loading by index.
// The host program drives it through UnityStandIn.EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every registered GameObject, MonoBehaviour, coroutine, pending Invoke and pending
    /// Destroy in shared static lists, and Frame walks them in a fixed order each tick: Start,
    /// fixed steps, Update, coroutines, invokes, animators, LateUpdate, destroys, then any
    /// requested level load. BeginDefer and EndDefer hold back Awake and OnEnable while a scene is
    /// built or a prefab is cloned, so that every object exists before any of them wakes.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeItem> invokes = new List<InvokeItem>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static int deferDepth;
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, int> sceneNames = new Dictionary<string, int>();
        internal static int loadedLevel;
        internal static int pendingLoad = -1;
        static bool anyLoaded;
        internal static event Action<int> LevelLoaded;
        internal static readonly List<string> errors = new List<string>();
        internal static readonly List<Animator> animators = new List<Animator>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            foreach (Component c in behaviours) c.destroyed = true;
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            deferred.Clear(); deferDepth = 0; scenes.Clear(); sceneNames.Clear(); loadedLevel = 0; pendingLoad = -1; anyLoaded = false;
            LevelLoaded = null; errors.Clear(); animators.Clear();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !g.IsAsset).ToArray();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(Component c)
        {
            if (c is Animator) animators.Add((Animator)c);
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy && !c.go.IsAsset) WakeOrDefer(mb);
        }

        static void WakeOrDefer(MonoBehaviour mb)
        {
            if (deferDepth > 0) deferred.Add(mb); else WakeBehaviour(mb);
        }

        static void WakeBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy || mb.go.IsAsset) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledCalled && mb.go.activeInHierarchy && !mb.destroyed)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Wake(GameObject g)
        {
            if (g.IsAsset) return;
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) WakeOrDefer((MonoBehaviour)c);
        }

        internal static void Sleep(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                routines.RemoveAll(r => r.owner == mb && Stop(r));
                if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.go.activeInHierarchy) return;
            if (mb.enabled && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.enabled && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void BeginDefer() { deferDepth++; }
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                MonoBehaviour[] list = deferred.ToArray();
                deferred.Clear();
                foreach (MonoBehaviour mb in list) WakeBehaviour(mb);
            }
        }

        static MethodInfo FindMethod(Type t, string name, int argc)
        {
            string key = t.FullName + ":" + name + ":" + argc;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethod);
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name, as the engine does; an IEnumerator result is started as a coroutine.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return null;
            object result = null;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
            if (result is IEnumerator && target is MonoBehaviour)
                StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            return result;
        }

        internal static void LogException(Exception e)
        {
            errors.Add(e.ToString());
            if (!Debug.quiet) Console.Error.WriteLine("Exception: " + e);
        }

        // ---- frame loop ----
        static double fixedAcc;

        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Live())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            fixedAcc += Time.deltaTime;
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Time.inFixed = false;
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunRoutines();
            RunInvokes();
            foreach (Animator a in animators.ToArray()) if (!a.destroyed && a.isActiveAndEnabled && !a.go.IsAsset) a.Evaluate();
            animators.RemoveAll(a => a.destroyed);
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            RunDestroys();
            if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; LoadNow(l); }
            Input.EndFrame();
            behaviours.RemoveAll(b => b.destroyed);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && !b.go.IsAsset);
        }

        // ---- coroutines ----
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator root;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal double resumeAt;
            internal int yieldFrame;
            internal bool done;
            internal Coroutine handle;
        }

        static bool Stop(Routine r) { r.done = true; return true; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, root = routine };
            r.handle = new Coroutine { routine = r };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                if (r.stack.Count == 0) { r.done = true; break; }
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); r.done = true; break; }
                if (r.done) break;
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                r.wait = y;
                r.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) r.resumeAt = Time.timeD + ((WaitForSeconds)y).m_Seconds;
                break;
            }
            if (r.done) routines.Remove(r);
        }

        static bool Ready(Routine r)
        {
            object w = r.wait;
            if (Time.frameCount <= r.yieldFrame) return false;
            if (w is WaitForSeconds) return Time.timeD >= r.resumeAt - 1e-5;
            if (w is Coroutine) return ((Coroutine)w).routine == null || ((Coroutine)w).routine.done;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { r.done = true; routines.Remove(r); continue; }
                if (Ready(r)) Advance(r);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator which)
        {
            foreach (Routine r in routines.ToArray())
                if (r.owner == owner && ReferenceEquals(r.root, which)) { r.done = true; routines.Remove(r); }
        }

        // ---- Invoke ----
        sealed class InvokeItem { internal MonoBehaviour owner; internal string method; internal double due; }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeItem { owner = owner, method = method, due = Time.timeD + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }
        static void RunInvokes()
        {
            foreach (InvokeItem i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.timeD < i.due - 1e-5 || !i.owner.go.activeInHierarchy) continue;
                invokes.Remove(i);
                // Call finds no method for a name the behaviour does not declare and returns
                // without a message, whereas Unity logs an error that the invoked method couldn't
                // be called.
                Call(i.owner, i.method);
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (Time.timeD < d.Value - 1e-5) continue;
                destroys.Remove(d);
                if (d.Key) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in go.tr.SelfAndDescendants().Reverse().ToArray())
                {
                    foreach (Component c in t.go.components.ToArray()) DestroyComponent(c, active && t.go.activeInHierarchy);
                    t.go.destroyed = true;
                }
                if (go.tr.parentTr != null) go.tr.parentTr.children.Remove(go.tr);
                objects.RemoveAll(g => g.destroyed);
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp, comp.go.activeInHierarchy);
                comp.go.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                routines.RemoveAll(r => r.owner == mb && Stop(r));
                invokes.RemoveAll(i => i.owner == mb);
                if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- Scenes ----
        internal static void LoadNow(int level)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.IsAsset && g.tr.parentTr == null && !g.persistent) DestroyNow(g);
            loadedLevel = level;
            Action build;
            BeginDefer();
            try { if (scenes.TryGetValue(level, out build)) build(); }
            finally { EndDefer(); }
            // Unity sends OnLevelWasLoaded after a load, not for the first scene the player opens.
            bool first = !anyLoaded;
            anyLoaded = true;
            if (!first)
                foreach (MonoBehaviour mb in Live().ToArray())
                    if (mb.awoken && mb.go.activeInHierarchy) Call(mb, "OnLevelWasLoaded", level);
            if (LevelLoaded != null) LevelLoaded(level);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.go;
            if (srcGo == null)
            {
                // This is a shallow copy, so reference-typed fields such as lists or arrays stay
                // shared between original and clone, unlike Unity, whose serialized copy gives the
                // clone its own.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            BeginDefer();
            GameObject result;
            try
            {
                result = CloneGo(srcGo, map, pairs);
                result.name = srcGo.name + "(Clone)";
                if (parent != null) result.tr.SetParent(parent, false);
                if (pos.HasValue) result.tr.position = pos.Value;
                if (rot.HasValue) result.tr.rotation = rot.Value;
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                foreach (var p in pairs) Added2(p.Value);
            }
            finally { EndDefer(); }
            if (original is GameObject) return result;
            return (Object)map[original];
        }

        static void Added2(Component c)
        {
            if (c is Animator) animators.Add((Animator)c);
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy) WakeOrDefer(mb);
        }

        static GameObject CloneGo(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = src.tr is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            g.tag = src.tag; g.layer = src.layer; g.activeFlag = src.activeFlag;
            g.tr.localPosition = src.tr.localPosition; g.tr.localRotation = src.tr.localRotation; g.tr.localScale = src.tr.localScale;
            // Besides the local position, rotation and scale, only sizeDelta is taken from a
            // RectTransform, whereas Unity's clone also keeps the source's anchors, pivot and
            // other rect settings.
            if (src.tr is RectTransform) { var a = (RectTransform)src.tr; var b = (RectTransform)g.tr; b.sizeDelta = a.sizeDelta; }
            map[src] = g; map[src.tr] = g.tr;
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.tr.children)
            {
                GameObject cg = CloneGo(child.go, map, pairs);
                cg.tr.parentTr = g.tr;
                g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !Serialized(f)) continue;
                    object v = f.GetValue(src);
                    if (!engineType && v != null && !f.FieldType.IsValueType && !Copyable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(v, map, engineType));
                }
            }
            var b = src as Behaviour;
            if (b != null) typeof(Behaviour).GetField("enabledFlag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dst, b.enabled);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static bool Copyable(Type t)
        {
            if (t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Copyable(t.GetElementType()) || t.GetElementType().IsValueType;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { Type e = t.GetGenericArguments()[0]; return e.IsValueType || Copyable(e); }
            if (t.Assembly == engineAssembly) return !typeof(Delegate).IsAssignableFrom(t);
            // A generic Dictionary, or another .NET type marked serializable, passes this test and
            // is copied into the clone, whereas Unity's serializer skips dictionaries and leaves
            // the clone's field at its initial value.
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface;
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool engineType)
        {
            if (v == null) return null;
            var o = v as Object;
            if (o != null) { object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, engineType), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CopyValue(e, map, engineType));
                return n;
            }
            if (v is IDictionary && t.IsGenericType)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) n[e.Key] = CopyValue(e.Value, map, engineType);
                return n;
            }
            // Reference-typed values whose class lives in this engine assembly, other than events,
            // end up shared by original and clone; Unity copies serialized engine classes such as
            // AnimationCurve, so its clone has its own.
            if (t.Assembly == engineAssembly && !t.IsValueType && !(v is UnityEngine.Events.UnityEventBase)) return v;
            // The clone gets a new, empty event with no listeners at all, whereas Unity carries
            // serialized (persistent) listeners over and drops only those added at run time.
            if (v is UnityEngine.Events.UnityEventBase) return Activator.CreateInstance(t);
            object copy = t.IsValueType ? v : FormatterServices.GetUninitializedObject(t);
            for (Type x = t; x != null && x != typeof(object) && x != typeof(ValueType); x = x.BaseType)
                foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, engineType));
            return copy;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    /// <summary>
    /// Has no members here, so yielding one resumes the coroutine on the next frame like any plain
    /// value, whereas Unity waits until the operation reports isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }
}
