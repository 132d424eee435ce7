// Stand-in for Unity's services and engine parts that the scripts call: Time, Screen, Input, Camera,
// PlayerPrefs (a file), Debug, Application, WWW, the 2D physics queries over box colliders (no
// dynamics: bodies do not move by themselves), and plain holders (renderers, bodies, joints, audio,
// animator) that keep what the scripts set. Not Unity: a plain replacement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
        /// <summary>
        /// Always 0.02, which is Unity's default. In Unity this value can also be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Screen {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get; internal set; }
    }

    /// <summary>
    /// Kept in memory, and written to the file at path (set by the host) on every change.
    /// </summary>
    public static class PlayerPrefs {
        internal static string path;
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) {
            values[key] = value;
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + " " + p.Value));
        }
        internal static void Load() {
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains(' '))) {
                int split = line.LastIndexOf(' ');
                values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application {
        /// <summary>
        /// Prints the URL with an "[open] " prefix instead of opening it, as Unity would. The tests
        /// match on that prefix.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
    }

    public class WWW {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    /// <summary>
    /// An orthographic camera; the main one is tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main {
            get { return Engine.objects.Where(go => !go.destroyed && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Vector2 point;
        public float fraction;
    }

    /// <summary>
    /// Queries against the active BoxCollider2Ds on the mask's layers.
    /// </summary>
    public static class Physics2D {
        static IEnumerable<BoxCollider2D> Boxes(int layerMask) {
            return Engine.objects.Where(go => !go.destroyed && (layerMask & 1 << go.layer) != 0 && go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<BoxCollider2D>()).Where(b => b.enabled);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
            foreach (var box in Boxes(layerMask)) {
                Vector2 p = box.ToLocal(point);
                float dx = MathF.Max(MathF.Abs(p.x) - box.size.x / 2, 0), dy = MathF.Max(MathF.Abs(p.y) - box.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius) return box;
            }
            return null;
        }

        /// <summary>
        /// The first collider along the segment, with the point where it enters it (the start when
        /// the start is inside).
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
            var best = new RaycastHit2D { fraction = 2 };
            foreach (var box in Boxes(layerMask)) {
                Vector2 s = box.ToLocal(start), d = box.ToLocal(end) - s;
                float t0 = 0, t1 = 1;
                if (Slab(s.x, d.x, box.size.x / 2, ref t0, ref t1) && Slab(s.y, d.y, box.size.y / 2, ref t0, ref t1) && t0 < best.fraction) {
                    best = new RaycastHit2D { collider = box, point = start + (end - start) * t0, fraction = t0 };
                }
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }

        static bool Slab(float s, float d, float half, ref float t0, ref float t1) {
            if (MathF.Abs(d) < 1e-7f) return MathF.Abs(s) <= half;
            float a = (-half - s) / d, b = (half - s) / d;
            t0 = MathF.Max(t0, MathF.Min(a, b));
            t1 = MathF.Min(t1, MathF.Max(a, b));
            return t0 <= t1;
        }
    }

    public class PhysicsMaterial2D : Object { }

    public class Collider2D : Behaviour {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The transform's scale is ignored, so size is in world units. Unity scales a box
        /// collider's size by the transform.
        /// </summary>
        internal Vector2 ToLocal(Vector2 point) { return Quaternion.Inverse(transform.rotation) * ((Vector3)point - transform.position); }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public struct JointMotor2D {
        public float motorSpeed, maxMotorTorque;
    }

    public class WheelJoint2D : Behaviour {
        public JointMotor2D motor { get; set; }
    }

    public class Renderer : Component {
        public int sortingOrder;
    }

    public class LineRenderer : Renderer {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public int numCornerVertices;
        public int numPositions {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    /// <summary>
    /// A blank picture: only its bounds, which the host sets.
    /// </summary>
    public class Sprite : Object {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer {
        public Color color = Color.white;
        public Sprite sprite;
        public Bounds bounds {
            get { return sprite == null ? new Bounds(transform.position, Vector3.zero) : new Bounds(transform.position + sprite.bounds.center, sprite.bounds.size); }
        }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour {
        public AnimatorUpdateMode updateMode;
        public string state { get; private set; }
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; lastOneShot = null; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0> {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems {
    /// <summary>
    /// Casts no UI rays: no pointer is ever over a UI object.
    /// </summary>
    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get; private set; }
        void OnEnable() { current = this; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
    }
    public class Text : Graphic {
        public string text = "";
    }
    public class Image : Graphic {
        public Sprite sprite;
    }
    public class Button : Behaviour { }
    public class VerticalLayoutGroup : Behaviour { }
    public class ContentSizeFitter : Behaviour { }
    public class ToggleGroup : Behaviour { }
}
