// Stand-in for the Unity engine's player loop, not Unity's code: the loaded scene, messages found by name,
// coroutines in scaled game time, copies of prefabs, destruction at the end of the frame and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static int frame;
        internal static bool building;
        internal static bool quit;
        internal static int sceneIndex;
        internal static int? pendingScene;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static IEnumerable<GameObject> Objects()
        {
            var all = new List<GameObject>();
            foreach (var root in roots.ToList()) Collect(root.transform, all);
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (var child in t.children) Collect(child, all);
        }

        internal static IEnumerable<Component> Components() { return Objects().SelectMany(go => go.components).ToList(); }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static void Send(MonoBehaviour behaviour, string name, object argument = null)
        {
            // With an argument, only a one-parameter method is found, so a collision or trigger
            // handler declared without parameters is never called here, unlike Unity, which also
            // calls it.
            var method = FindMethod(behaviour.GetType(), name, argument == null ? 0 : 1);
            if (method == null) return;
            try { method.Invoke(behaviour, argument == null ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            var at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
        }

        // Awake when the object first becomes active; OnEnable and OnDisable as it turns on and off.
        internal static void SyncComponent(Component component)
        {
            if (building || component.destroyed || !(component is MonoBehaviour mb)) return;
            bool activeObject = mb.gameObject.activeInHierarchy;
            if (activeObject && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool on = activeObject && mb.enabled && !mb.destroyed;
            if (on && !mb.live)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void Sync(GameObject go)
        {
            foreach (var component in go.components.ToList()) SyncComponent(component);
            foreach (var child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                co.done = true;
                return;
            }
            co.resumeFrame = frame + 1;
            co.resumeTime = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds - 1e-6 : double.MinValue;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, map);
            foreach (var component in map.Values.OfType<Component>()) Remap(component, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.inScene = true;
            roots.Add(copy);
            Sync(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = go;
                if (clone is MonoBehaviour mb) mb.awoken = mb.live = mb.started = false;
                go.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.AttachTo(go.transform);
            return go;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var t = component.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(Flags | BindingFlags.DeclaredOnly))
                {
                    // Only a field holding one Object is redirected to its copy; references inside
                    // arrays or lists still point at the original, whereas Unity's Instantiate
                    // remaps those too.
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy)) field.SetValue(component, copy);
                }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go.transform, all);
                foreach (var mb in all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Disable(mb);
                foreach (var o in all)
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component component)
            {
                // No OnDestroy message is sent on destruction here, only OnDisable, unlike Unity,
                // which calls OnDestroy on each destroyed behaviour that has awoken.
                if (component is MonoBehaviour mb) Disable(mb);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Send(mb, "OnDisable");
        }

        internal static void LoadNow(int index)
        {
            foreach (var go in roots.Where(r => !r.keep).ToList()) DestroyNow(go);
            coroutines.RemoveAll(c => c.owner.destroyed);
            destroys.RemoveAll(d => d.obj.destroyed);
            Physics.touching.Clear();
            sceneIndex = index;
            building = true;
            try { if (scenes.TryGetValue(index, out var scene)) scene.build(); else Debug.Log("no scene " + index + " in this build"); }
            finally { building = false; }
            foreach (var root in roots.ToList()) Sync(root);
        }

        // Unity's order: Start of new behaviours, the physics step with its messages, Update, coroutines, destruction.
        internal static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Components().OfType<MonoBehaviour>().ToList();
            foreach (var mb in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            // Components tick once per frame with the scaled frame time, and neither FixedUpdate
            // nor LateUpdate is sent, unlike Unity, which steps physics on a fixed timestep zero
            // or more times per frame.
            foreach (var component in Components().Where(c => c.gameObject.activeInHierarchy && !c.destroyed && (!(c is Behaviour b) || b.enabled)))
                component.Tick(Time.deltaTime);
            Physics.Contacts();
            foreach (var mb in behaviours.Where(b => b.started && b.isActiveAndEnabled)) Send(mb, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed) co.done = true;
                // A coroutine on an inactive object only pauses here and resumes once the object
                // is active again, unlike Unity, which stops it when the object is deactivated.
                if (!co.done && co.owner.gameObject.activeInHierarchy && frame >= co.resumeFrame && Time.time >= co.resumeTime) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            keysDown.Clear();
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }
            if (pendingScene is int next)
            {
                pendingScene = null;
                LoadNow(next);
            }
        }
    }
}
