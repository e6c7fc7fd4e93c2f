// A plain stand-in for the Unity engine, not Unity: the members the game's scripts call, run by Unity's rules in frames
// of 0.02 s (Engine.RunFrame). Nothing is drawn or heard; colliders are boxes that never block.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
    {
        float scale = MathF.Min(1, maxLength / MathF.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z));
        return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Quaternion { public static Quaternion identity; }

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        // Rotation and parent are ignored here, whereas Unity applies both to the copy.
        var copy = new GameObject(original.name) { components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList() };
        var own = original.components.Zip(copy.components).ToDictionary(p => (object)p.First, p => (object)p.Second);
        own[original] = copy;
        foreach (var c in copy.components)
            foreach (var field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.GetValue(c) is object value && own.TryGetValue(value, out var mine))
                    field.SetValue(c, mine);
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// Removal is immediate here; Unity destroys the object only after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.scene.Remove(obj);

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string name;
    public bool activeSelf = true;
    internal bool kept;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// localPosition is the same field as position here, while Unity makes it relative to the
    /// parent.
    /// </summary>
    public Vector3 localPosition { get => position; set => position = value; }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
}

public abstract class Collider2D : Component
{
    internal abstract Vector2 Size { get; }

    public bool IsTouching(Collider2D other) => Engine.Live(gameObject) && Engine.Live(other.gameObject)
        && MathF.Abs(transform.position.x - other.transform.position.x) * 2 < Size.x + other.Size.x
        && MathF.Abs(transform.position.y - other.transform.position.y) * 2 < Size.y + other.Size.y;
}

public class BoxCollider2D : Collider2D { public Vector2 size; internal override Vector2 Size => size; }

public class CapsuleCollider2D : Collider2D { public Vector2 size; internal override Vector2 Size => size; }

public class CircleCollider2D : Collider2D { public float radius; internal override Vector2 Size => new Vector2(radius * 2, radius * 2); }

public class SpriteRenderer : Component { public bool enabled = true, flipX; }

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
}

public class Animator : Component { public string trigger; public void SetTrigger(string name) => trigger = name; }

public static class Input
{
    internal static string held = "", before = "";
    /// <summary>
    /// Held keys are found by substring here, so holding "credits" also holds d and s; Unity
    /// compares one exact key name.
    /// </summary>
    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKeyDown(string name) => GetKey(name) && !before.Contains(name);
    /// <summary>
    /// axisName is ignored, and the value jumps straight to -1, 0 or 1 from a and d, whereas Unity
    /// reads the named axis and smooths keyboard input.
    /// </summary>
    public static float GetAxis(string axisName) => (GetKey("d") ? 1 : 0) - (GetKey("a") ? 1 : 0);
}

public static class Time
{
    public const float deltaTime = 0.02f;
    public static int frameCount;
}

public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

// For the host: the running scene, its frames, and the scene a script asked for.
public static class Engine
{
    public static List<GameObject> scene = new List<GameObject>();
    public static string loadedScene;
    static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new();
    static HashSet<(Collider2D, Collider2D)> overlaps = new();

    internal static bool Live(GameObject g) => g.activeSelf && scene.Contains(g);

    static List<T> Running<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

    static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
    {
        foreach (var script in scripts.Where(s => Live(s.gameObject)))
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.frameCount + (int)MathF.Round(((WaitForSeconds)routine.Current).seconds / Time.deltaTime)));
    }

    public static void RunFrame(string keys)
    {
        Input.before = Input.held;
        Input.held = keys;
        var fresh = Running<MonoBehaviour>().Where(s => !s.started).ToList();
        fresh.ForEach(s => s.started = true);
        Send(fresh, "Awake");
        Send(fresh, "Start");
        Send(Running<MonoBehaviour>(), "FixedUpdate");
        foreach (var body in Running<Rigidbody2D>())
        {
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.transform.position.x += body.velocity.x * Time.deltaTime;
            body.transform.position.y += body.velocity.y * Time.deltaTime;
        }
        var colliders = Running<Collider2D>();
        var now = colliders.SelectMany(a => colliders.Where(b => a.gameObject != b.gameObject && a.IsTouching(b)).Select(b => (a, b))).ToHashSet();
        foreach (var (collider, other) in now.Except(overlaps))
            Send(collider.gameObject.components.OfType<MonoBehaviour>(), "OnTriggerEnter2D", other);
        overlaps = now;
        Send(Running<MonoBehaviour>(), "Update");
        var due = routines.Where(r => r.frame <= Time.frameCount).ToList();
        routines.RemoveAll(due.Contains);
        foreach (var (owner, routine, _) in due.Where(r => Live(r.owner.gameObject)))
            Resume(owner, routine);
        Time.frameCount++;
    }

    public static void Reset() { scene.Clear(); Input.held = ""; loadedScene = null; }
}
