// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour with its messages, plus Engine, the host side of a run (scene reset, frame loop,
// finger, physics contacts). Not Unity: a plain replacement so the game's scripts run on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        string mName;

        public virtual string name { get { return mName; } set { mName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the object's hierarchy with its components' fields; references into the copied
        /// hierarchy point at the copies. The copy keeps its local pose under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObjects(source, map);
            foreach (var pair in map.ToArray()) {
                if (pair.Key is Component c && !(c is Transform)) {
                    // Copies every instance field, private and unserialized ones included, while
                    // Unity copies only serialized fields into a clone. The fields of Component,
                    // Behaviour and MonoBehaviour are skipped, so the awake and start flags stay
                    // fresh.
                    for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
                        }
                    }
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy) Engine.Activated(copy, true);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<object, object> map) {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (var child in source.transform.children.ToArray()) {
                CopyObjects(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map) {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is Array array) {
                var made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) made.SetValue(Remap(array.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                var made = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) made.Add(Remap(item, map));
                return made;
            }
            return value;
        }

        /// <summary>
        /// Destruction takes effect at once and the object leaves its parent straight away. Unity
        /// defers it to the end of the frame and sends OnDisable and OnDestroy, which this stub
        /// never does.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject go) {
                foreach (var c in go.GetComponentsInChildren<Component>()) {
                    c.destroyed = true;
                    c.gameObject.destroyed = true;
                }
                go.transform.SetParent(null, false);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Does nothing here. In Unity it keeps the object through a scene load, but Engine.Reset
        /// marks every object destroyed regardless.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object {
            // Inactive objects are searched too, while Unity's FindObjectOfType skips them by
            // default.
            return Engine.objects.Where(go => !go.destroyed).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; }
        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        internal void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.behaviours.Add(m);
        }

        /// <summary>
        /// Adds the component and first what its [RequireComponent] names; a running, active object
        /// gets Awake and OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                foreach (var needed in r.types.Where(t => GetComponent(t) == null)) AddComponent(needed);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.Activated(this, true);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() {
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activated(this, !was);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Read-only here, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, onEnabled;
    }

    /// <summary>
    /// Position, rotation about z and scale, local to the parent.
    /// </summary>
    public class Transform : Component {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return mParent; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Matches only a direct child's exact name, while Unity's Transform.Find also accepts a
        /// path such as "a/b".
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays) {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            mParent?.children.Remove(this);
            mParent = parent;
            parent?.children.Add(this);
            // Only position and rotation are kept, while Unity's SetParent with worldPositionStays
            // also adjusts localScale.
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
            }
            if (was != gameObject.activeInHierarchy) Engine.Activated(gameObject, !was);
        }

        float Angle { get { return localRotation.eulerAngles.z + (mParent == null ? 0 : mParent.Angle); } }
        public Quaternion rotation {
            get { return Quaternion.Euler(0, 0, Angle); }
            set { localRotation = Quaternion.Euler(0, 0, value.eulerAngles.z - (mParent == null ? 0 : mParent.Angle)); }
        }
        public Vector3 localEulerAngles {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        /// <summary>
        /// xAngle and yAngle are ignored, and rotation is kept about z only, unlike Unity, which
        /// rotates about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) {
            localRotation = Quaternion.Euler(0, 0, localRotation.eulerAngles.z + zAngle);
        }

        public Vector3 position {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 point) {
            Vector3 p = localRotation * Vector3.Scale(point, localScale) + localPosition;
            return mParent == null ? p : mParent.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 point) {
            if (mParent != null) point = mParent.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    /// <summary>
    /// Empty here, while Unity's RectTransform adds anchors, pivot and size. Objects always get a
    /// plain Transform, never this one.
    /// </summary>
    public class RectTransform : Transform { }

    /// <summary>
    /// The host's side: what the engine does around the scripts.
    /// </summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading = true;

        /// <summary>
        /// Destroys every object and starts a new scene: its objects wake on the first frame.
        /// PlayerPrefs are read again from their file, or emptied when they have none.
        /// </summary>
        public static void Reset() {
            foreach (var go in objects) go.destroyed = true;
            foreach (var m in behaviours) m.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.unscaledDeltaTime = 0;
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.Load();
            loading = true;
        }

        /// <summary>
        /// One frame: Awake/OnEnable where pending, Start before a script's first Update, Update.
        /// A finger that began or moved is held as stationary for the next frame; one that ended lifts.
        /// </summary>
        public static void Frame(float seconds) {
            loading = false;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var m in behaviours.ToArray()) {
                if (!m.destroyed && m.gameObject.activeInHierarchy) Wake(m);
            }
            foreach (var m in behaviours.ToArray()) {
                if (Runs(m) && !m.started) {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            foreach (var m in behaviours.ToArray()) {
                if (Runs(m) && m.started) Send(m, "Update");
            }
            Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
        }

        /// <summary>
        /// Sets the finger for the next frame; the mouse position follows it.
        /// </summary>
        public static void Touch(TouchPhase phase, float x, float y) {
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
            Input.mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// The physics reports two objects touching (or parting): both get the trigger message.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool begins) {
            string message = begins ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            // Sent whether or not either collider is a trigger, while Unity sends trigger messages
            // only when a trigger is involved. The argument is null when the other object has no
            // Collider2D.
            foreach (var m in a.GetComponents<MonoBehaviour>().Where(Runs)) Send(m, message, b.GetComponent<Collider2D>());
            foreach (var m in b.GetComponents<MonoBehaviour>().Where(Runs)) Send(m, message, a.GetComponent<Collider2D>());
        }

        public static IEnumerable<GameObject> Roots {
            get { return objects.Where(go => !go.destroyed && go.transform.parent == null); }
        }

        public static string PrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.path = value; } }
        public static IReadOnlyDictionary<string, int> Prefs { get { return PlayerPrefs.values; } }

        internal static void Activated(GameObject go, bool active) {
            if (loading) return;
            foreach (var m in go.GetComponentsInChildren<MonoBehaviour>()) {
                if (m.destroyed) continue;
                if (active && m.gameObject.activeInHierarchy) {
                    Wake(m);
                } else if (!active && m.onEnabled) {
                    m.onEnabled = false;
                    Send(m, "OnDisable");
                }
            }
        }

        static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        static void Wake(MonoBehaviour m) {
            if (!m.awoken) {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (!m.onEnabled && Runs(m)) {
                m.onEnabled = true;
                Send(m, "OnEnable");
            }
        }

        /// <summary>
        /// Calls the message by name along the class chain, private ones included. An exception is
        /// logged and the frame goes on, as in Unity.
        /// </summary>
        static void Send(MonoBehaviour m, string name, params object[] args) {
            var key = (m.GetType(), name);
            if (!messages.TryGetValue(key, out var method)) {
                for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            try {
                method?.Invoke(m, args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
