// Stand-in for the Unity engine, not the engine: objects, components, messages, coroutines, the
// frame, input and camera, as far as the game's scripts and the console host call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; } = "";

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Removal here is immediate, while Unity destroys at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only whole objects are destroyed here: that is all the scripts ask for.
            if (obj is GameObject go)
                foreach (GameObject g in go.WithChildren()) g.Remove();
        }

        /// <summary>
        /// Only this object is marked, so its children are still destroyed on the next load; Unity
        /// keeps a kept root's whole hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        internal bool keptOnLoad;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>Finds an active object by name, as the host's commands name them.</summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                if (transform != null) components.Remove(transform);
                components.Insert(0, t);
                transform = t;
                return c;
            }
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour b) b.Enable();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Deactivating only stops coroutines here; Unity also sends OnDisable to each behaviour
        /// that goes inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (GameObject g in WithChildren())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!value) b.StopAllCoroutines();
                    else if (g.activeInHierarchy) b.Enable();
        }

        /// <summary>Calls the method of that name on every behaviour of the object, if it is active.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour has is skipped in silence; Unity's SendMessage with
            // its default options logs an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                if (activeInHierarchy) b.Call(methodName, value);
        }

        internal List<GameObject> WithChildren() =>
            all.Where(g => ReferenceEquals(g.transform.parent, transform)).SelectMany(g => g.WithChildren()).Prepend(this).ToList();

        internal void Remove()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; set; }

        public Vector3 position
        {
            // Only the parent's position is added, without its rotation or scale, which Unity's
            // transform also applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class RectTransform : Transform
    {
        // Anchors and pivot are taken at the parent's centre, so this is the local position.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        internal bool awake, started;

        internal void Enable()
        {
            if (!awake) { awake = true; Call("Awake"); }
            Call("OnEnable");
        }

        internal void Call(string message, object value = null)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo m))
                methods[(GetType(), message)] = m = GetType().GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || destroyed) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Coroutine.running.Where(c => c.owner == this)) c.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new();
        internal MonoBehaviour owner;
        internal bool stopped;
        IEnumerator routine;
        object waitingFor;
        int frame;
        double until;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            c.Advance();
            return c;
        }

        void Advance()
        {
            if (!routine.MoveNext()) { stopped = true; return; }
            waitingFor = routine.Current;
            frame = Time.frameCount;
            if (waitingFor is WaitForSeconds w) until = Time.now + w.seconds;
        }

        /// <summary>
        /// Any other yielded value, a Coroutine included, waits one frame; in Unity, yielding a
        /// started Coroutine waits until that coroutine has finished.
        /// </summary>
        bool Due => waitingFor switch
        {
            WaitForSeconds => Time.now >= until - 1e-6,
            WaitUntil w => w.predicate(),
            _ => Time.frameCount > frame,
        };

        internal static void RunDue()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.stopped && c.Due) c.Advance();
            running.RemoveAll(c => c.stopped);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public static class Time
    {
        internal static double now;
        public static int frameCount { get; internal set; }
        public static float time => (float)now;
        /// <summary>
        /// Every frame lasts FrameStep here, so deltaTime never changes; in Unity it varies from
        /// frame to frame in Update.
        /// </summary>
        public static float deltaTime => Engine.FrameStep;
    }

    public static class Input
    {
        internal static bool pressedThisFrame, releasedThisFrame;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is seen here; Unity reports the other mouse buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
    }

    public class Camera : Component
    {
        // A fixed orthographic view: 100 screen pixels a world unit on a 1920 x 1080 screen.
        const float PixelsPerUnit = 100, Width = 1920, Height = 1080;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position +
            new Vector3((position.x - Width / 2) / PixelsPerUnit, (position.y - Height / 2) / PixelsPerUnit, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Width / 2, d.y * PixelsPerUnit + Height / 2, d.z);
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        // There is no browser here: the URL is printed.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Abs(float f) => Math.Abs(f);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Bounds
    {
        public Vector3 extents { get; set; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new(1, 1, 1);
        public static Color yellow => new(1, 0.92156863f, 0.015686275f);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    /// <summary>
    /// The host's side of the engine: it advances frames and passes the player's pointer and button.
    /// Not part of Unity's API.
    /// </summary>
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        static GameObject hovered, pressed;

        /// <summary>Destroys every object, kept ones too, and sets the clock and the pointer back.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray()) g.Remove();
            Coroutine.running.Clear();
            Physics2D.contacts.Clear();
            Time.now = Time.frameCount = 0;
            Input.mousePosition = Vector3.zero;
            hovered = pressed = null;
        }

        /// <summary>Moves the pointer to a screen point.</summary>
        public static void PointAt(Vector3 screenPoint) => Input.mousePosition = screenPoint;

        /// <summary>Presses the left button; the next frame sees it.</summary>
        public static void Press() => Input.pressedThisFrame = true;

        /// <summary>Releases the left button; the next frame sees it.</summary>
        public static void Release() => Input.releasedThisFrame = true;

        /// <summary>One frame: Start, FixedUpdate, the physics step, mouse events, Update, coroutines.</summary>
        public static void Frame()
        {
            Time.now += FrameStep;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start");
            }
            // FixedUpdate runs exactly once per frame here; Unity runs it as many times as the
            // fixed timestep fits into the elapsed time, zero included.
            foreach (MonoBehaviour b in Behaviours()) b.Call("FixedUpdate");
            Physics2D.Step();
            MouseEvents();
            foreach (MonoBehaviour b in Behaviours()) b.Call("Update");
            Coroutine.RunDue();
            Input.pressedThisFrame = Input.releasedThisFrame = false;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => GameObject.all.ToArray()
            .Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        /// <summary>
        /// Only OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseUp are sent; Unity also sends
        /// OnMouseOver, OnMouseDrag and OnMouseUpAsButton.
        /// </summary>
        static void MouseEvents()
        {
            Camera camera = Camera.main;
            Vector2 point = camera == null ? Vector2.zero : camera.ScreenToWorldPoint(Input.mousePosition);
            // The collider under the pointer nearest to the camera, which looks along +z.
            GameObject under = camera == null ? null : Physics2D.Colliders().Where(c => c.Contains(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault()?.gameObject;
            if (under != hovered)
            {
                hovered?.SendMessage("OnMouseExit");
                under?.SendMessage("OnMouseEnter");
                hovered = under;
            }
            if (Input.pressedThisFrame)
            {
                pressed = hovered;
                pressed?.SendMessage("OnMouseDown");
            }
            if (Input.releasedThisFrame)
            {
                pressed?.SendMessage("OnMouseUp");
                pressed = null;
            }
        }
    }
}
