// A stand-in for the Unity engine with only the members the game's scripts call, and Engine for the host
// (example/) to hold the scene and run frames. No physics, rendering or sound: contacts come from the host,
// a body moves only by MovePosition, and a played sound is printed.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only the object's own components are copied, field by field, so references in them still
    /// point where the original's did; Unity also clones child objects and redirects such
    /// references to the copies.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        var copies = original.components.Where(c => c is not Transform).Select(c => clone.Add(c.Copy())).ToList();
        foreach (var c in copies) Engine.Call(c, "Awake");
        return clone;
    }

    public static void Destroy(GameObject obj, float t = 0)
    {
        if (obj != null) Engine.destroys.Add((obj, Engine.DueFrame(t)));
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
        Engine.scene.Add(this);
    }

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = Add(new T());
        Engine.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A method that no component has is skipped silently here, while Unity's SendMessage by
    /// default logs an error for a missing receiver.
    /// </summary>
    public void SendMessage(string method, object value = null)
    {
        foreach (var c in components.ToArray()) Engine.Call(c, method, value);
    }

    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
    /// <summary>
    /// A tag that is not defined gives null here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(g => g.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(g => g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    internal bool started;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual Component Copy()
    {
        var copy = (Component)MemberwiseClone();
        copy.started = false;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    public static void print(object message) => Console.WriteLine(message);
}

/// <summary>
/// Velocity and gravityScale are only stored here: no physics step moves the body, as Unity's
/// would.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool freezeRotation;
    public float gravityScale = 1;
    internal Vector2? target;
    public Vector2 position => transform.position;
    public void MovePosition(Vector2 position) => target = position;
}

public class Collider2D : Component
{
    public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Animator : Component
{
    // The controller: a bool parameter set to true enters the state it names.
    public Dictionary<string, string> controller = new();
    public Dictionary<string, object> parameters = new();
    string state = "";

    public void SetBool(string name, bool value)
    {
        parameters[name] = value;
        if (value && controller.TryGetValue(name, out var next)) state = next;
    }

    public void SetFloat(string name, float value) => parameters[name] = value;
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new(state);

    internal override Component Copy()
    {
        var copy = (Animator)base.Copy();
        copy.parameters = new(parameters);
        return copy;
    }
}

public record struct AnimatorStateInfo(string state)
{
    public bool IsName(string name) => name == state;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    /// <summary>
    /// Prints a line instead of playing the clip.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound {clip.name} at {position}");
}

public static class Application
{
    // The levels in the build, by name: each builds its scene.
    public static Dictionary<string, Action> levels = new();

    public static void LoadLevel(string name)
    {
        Engine.scene.Clear();
        levels[name]();
    }
}

public enum KeyCode { Space, Q, X }

public static class Input
{
    // Keys and buttons pressed in this frame, and the axes held.
    public static HashSet<string> pressed = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    public static bool GetButtonDown(string button) => pressed.Contains(button);
    public static float GetAxisRaw(string axis) => axes.GetValueOrDefault(axis);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here, while Unity's deltaTime varies from frame to frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => Engine.frame * deltaTime;
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public struct Quaternion { }

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new(0, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Engine
{
    public static List<GameObject> scene = new();
    internal static int frame;
    internal static List<(GameObject obj, int due)> destroys = new();
    static List<(MonoBehaviour owner, IEnumerator routine, int due)> coroutines = new();

    // The first frame at least that many seconds from now.
    internal static int DueFrame(float seconds) => frame + (int)Math.Ceiling(seconds / Time.deltaTime - 0.001);

    // Messages are found by name, private or public; like Unity's console, an exception is printed.
    internal static void Call(Component c, string method, object value = null)
    {
        var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try { m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : [value], null); }
        catch (Exception e) { Console.WriteLine(e.Message); }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, DueFrame((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    static IEnumerable<Component> Components() => scene.ToArray().SelectMany(g => g.components.ToArray());

    static void Send(string method)
    {
        foreach (var c in Components()) if (c.started) Call(c, method);
    }

    // One frame in Unity's order.
    public static void Frame()
    {
        foreach (var c in Components()) if (!c.started) { c.started = true; Call(c, "Start"); }
        // FixedUpdate runs exactly once each frame here; Unity may run it zero or several times in
        // a frame.
        Send("FixedUpdate");
        foreach (var body in Components().OfType<Rigidbody2D>())
            if (body.target is Vector2 p) { body.transform.position = new(p.x, p.y, body.transform.position.z); body.target = null; }
        Send("Update");
        var ready = coroutines.FindAll(c => c.due <= frame);
        coroutines.RemoveAll(c => c.due <= frame);
        foreach (var (owner, routine, _) in ready) if (scene.Contains(owner.gameObject)) Resume(owner, routine);
        Send("LateUpdate");
        scene.RemoveAll(g => destroys.Exists(d => d.obj == g && d.due <= frame));
        destroys.RemoveAll(d => d.due <= frame);
        Input.pressed.Clear();
        frame++;
    }
}
