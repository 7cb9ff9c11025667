// Stands in for the Unity engine: the members the scripts call, and the Host that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public enum ForceMode2D
{
    Force,
    Impulse
}

public struct Vector2
{
    public float x, y;

    public static Vector2 up => new Vector3(0, 1, 0);
    public static Vector2 operator -(Vector2 a) => -(Vector3)a;
    public static Vector2 operator *(Vector2 a, float d) => (Vector3)a * d;
    public static float Distance(Vector2 a, Vector2 b) => float.Hypot(a.x - b.x, a.y - b.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Quaternion
{
    /// <summary>
    /// Rotation is a single angle in degrees about z, unlike Unity's four-component Quaternion;
    /// identity is angle 0.
    /// </summary>
    public float angle;
    public static Quaternion identity => default;
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s for every frame, and Time.time is the frame count times that, whereas Unity
    /// measures real elapsed time.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => Host.frame * deltaTime;
}

public static class Input
{
    /// <summary>
    /// Returns the stored value at once, without the smoothing Unity applies to keyboard axes; an
    /// unset axis gives 0.
    /// </summary>
    public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => Host.pressed.Contains(buttonName);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class Object
{
    internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<object, object>();
        Copy(original, copies);
        foreach (var c in copies.Values)
        {
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared))
                {
                    f.SetValue(c, Point(f.GetValue(c), copies));
                }
            }
        }
        var copy = (GameObject)copies[original];
        copy.transform.localPosition = position;
        copy.transform.angle = rotation.angle;
        Host.objects.AddRange(copies.Values.OfType<GameObject>());
        return copy;
    }

    private static void Copy(GameObject original, Dictionary<object, object> copies)
    {
        copies[original] = original.MemberwiseClone();
        original.components.ForEach(c => copies[c] = c.MemberwiseClone());
        original.transform.children.ForEach(t => Copy(t.gameObject, copies));
    }

    private static object Point(object value, Dictionary<object, object> copies)
    {
        if (value is IList list)
        {
            var items = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in list)
            {
                items.Add(Point(item, copies));
            }
            return items;
        }
        return value != null && copies.TryGetValue(value, out var copy) ? copy : value;
    }

    /// <summary>
    /// The object is removed at the end of the first Step whose time has reached the deadline;
    /// Unity instead destroys after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => obj.death = Math.Min(obj.death, Time.time + t);

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().LastOrDefault();

    public static T[] FindObjectsOfType<T>() => Host.objects.SelectMany(o => o.components.OfType<T>()).ToArray();

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public SceneManagement.Scene scene => new() { name = Host.scene };
    internal List<Component> components = new();
    internal bool woke, kept;
    internal float death = float.PositiveInfinity;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject FindWithTag(string tag) => Host.objects.LastOrDefault(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.calls.Add((this, methodName, Time.time + time, repeatRate));

    internal void Call(string message, object arg = null)
    {
        for (var t = GetType(); t != null; t = t.BaseType)
        {
            var m = t.GetMethod(message, Declared);
            if (m != null)
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                return;
            }
        }
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public float angle;
    internal Transform parent;
    internal List<Transform> children = new();

    public Vector3 position { get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.rotation.angle); set => localPosition = value; }

    public Quaternion rotation => new Quaternion { angle = parent == null ? angle : parent.rotation.angle + angle };
    public Vector3 up => Turn(Vector2.up, rotation.angle);
    public Vector3 right => Turn(new Vector3(1, 0, 0), rotation.angle);

    public void SetParent(Transform p)
    {
        parent = p;
        p?.children.Add(this);
    }

    internal static Vector3 Turn(Vector3 v, float degrees)
    {
        float r = degrees / Mathf.Rad2Deg, c = MathF.Cos(r), s = MathF.Sin(r);
        return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
}

public class Rigidbody2D : Component
{
    public Vector3 velocity;
    public float drag;

    public float rotation { get => transform.angle; set => transform.angle = value; }

    /// <summary>
    /// Mass is not applied, as if every body had Unity's default mass of 1.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    public void AddRelativeForce(Vector2 relativeForce) => AddForce(Transform.Turn(relativeForce, rotation));
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class CircleCollider2D : Collider2D
{
    public float radius;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public static class Host
{
    public static Dictionary<string, Action> scenes = new();
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> pressed = new();
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour, string, float, float)> calls = new();
    internal static int frame;
    internal static string scene, next_scene;
    private static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();

    public static GameObject Prefab(GameObject original)
    {
        Kill(original);
        return original;
    }

    public static void Step()
    {
        if (next_scene != null)
        {
            scene = null;
            objects.Where(o => !o.kept).ToList().ForEach(Kill);
            scene = next_scene;
            next_scene = null;
            scenes[scene]();
        }
        var fresh = objects.Where(o => !o.woke).ToList();
        fresh.ForEach(o => o.woke = true);
        // Awake runs on the next Step together with Start, not at creation or Instantiate as in
        // Unity.
        fresh.ForEach(o => Send(o, "Awake"));
        fresh.ForEach(o => Send(o, "Start"));
        Send_All("FixedUpdate");
        foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
        {
            rb.transform.localPosition += rb.velocity * Time.deltaTime;
            rb.velocity *= 1 - rb.drag * Time.deltaTime;
        }
        var colliders = Object.FindObjectsOfType<CircleCollider2D>();
        // Overlapping circles only raise enter messages; unlike Unity physics, bodies are not
        // pushed apart and no stay or exit messages are sent. Each pair appears in both orders, so
        // both objects get the message.
        var now = colliders.SelectMany(a => colliders.Where(b => a != b && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
        {
            var trigger = a.isTrigger || b.isTrigger;
            Send(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { gameObject = b.gameObject });
        }
        touching = now;
        Send_All("Update");
        for (int i = 0; i < calls.Count; i++)
        {
            var (b, m, at, rate) = calls[i];
            if (at <= Time.time && objects.Contains(b.gameObject))
            {
                calls[i] = (b, m, at + rate, rate);
                b.Call(m);
            }
        }
        frame++;
        pressed.Clear();
        objects.Where(o => o.death <= Time.time).ToList().ForEach(Kill);
    }

    private static void Send(GameObject o, string message, object arg = null) => o.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(message, arg));
    private static void Send_All(string message) => objects.Where(o => o.woke).ToList().ForEach(o => Send(o, message));

    private static void Kill(GameObject o)
    {
        if (objects.Remove(o))
        {
            o.transform.children.ForEach(t => Kill(t.gameObject));
            if (o.woke)
            {
                Send(o, "OnDestroy");
            }
        }
    }
}
