// Stand-in for the Unity engine (UnityEngine): a plain scene of GameObjects and components that the
// host builds and runs frame by frame through Engine. Only what the scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // A destroyed object compares equal to null and tests false, as in Unity.
    public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, default);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        (GameObject)Clone(original, position, rotation);

    // Copies the whole hierarchy, points references into it at the copies, then wakes the copy.
    static Object Clone(Object original, Vector3? position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var go = (original as GameObject ?? ((Component)original).gameObject).Copy(null, map);
        if (position != null)
        {
            go.transform.localPosition = position.Value;
            go.transform.rotation = rotation;
        }
        foreach (var c in map.Values.OfType<Component>())
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy))
                        f.SetValue(c, copy);
        go.Refresh();
        return map[original];
    }

    internal Object MemberwiseCopy() => (Object)MemberwiseClone();

    // Destroys at the end of the frame.
    public static void Destroy(Object o) => Engine.pending.Add(o);
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        components.Add(new Transform { gameObject = this });
        all.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        activeSelf = value;
        Refresh();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        Refresh();
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method on every enabled behaviour of this object that has it.
    public void SendMessage(string methodName, object value = null)
    {
        // Behaviours lacking the method are skipped silently, whereas Unity's SendMessage by
        // default logs a no-receiver error when none has it.
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            if (b.on) b.Call(methodName, value);
    }

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

    // Runs Awake, OnEnable and OnDisable down the hierarchy where the active state changed.
    internal void Refresh()
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Refresh();
        foreach (var c in transform.children.ToList()) c.gameObject.Refresh();
    }

    internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
    {
        // The copy keeps the original's name, whereas Unity adds (Clone) to the root copy's name.
        var go = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
        map[this] = go;
        map[transform] = go.transform;
        go.transform.parent = parent;
        go.transform.localPosition = transform.localPosition;
        go.transform.rotation = transform.rotation;
        foreach (var c in components.Skip(1))
        {
            var copy = (Component)c.MemberwiseCopy();
            copy.gameObject = go;
            if (copy is MonoBehaviour b) b.awoken = b.started = b.on = false;
            go.components.Add(copy);
            map[c] = copy;
        }
        foreach (var child in transform.children.ToList()) child.gameObject.Copy(go.transform, map);
        return go;
    }

    internal void Kill()
    {
        foreach (var g in Tree().ToList())
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }
        // Refresh sends OnDisable to the dying behaviours, but no OnDestroy follows, unlike Unity.
        Refresh();
        transform.parent?.children.Remove(transform);
        all.RemoveAll(g => g.destroyed);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public new string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal bool awoken, started, on;

    public static void print(object message) => Debug.Log(message);

    internal void Refresh()
    {
        bool want = gameObject.activeInHierarchy;
        if (want == on) return;
        on = want;
        if (want && !awoken)
        {
            awoken = true;
            Call("Awake");
        }
        Call(want ? "OnEnable" : "OnDisable");
    }

    internal void Call(string method, object arg = null)
    {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }
}

public class Transform : Component
{
    Transform parentTransform;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    /// <summary>
    /// One rotation serves as both local and world: localEulerAngles reads it directly, whereas in
    /// Unity rotation is the world rotation.
    /// </summary>
    public Quaternion rotation;

    // Setting the parent keeps the world position.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            var p = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = p;
        }
    }

    public Vector3 position
    {
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }

    /// <summary>
    /// Only adds the offset, while Unity's TransformPoint also applies rotation and scale.
    /// </summary>
    public Vector3 TransformPoint(Vector3 local) => position + local;

    public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    // Faces a direction by turning about Y.
    public Vector3 forward
    {
        get => new Vector3(MathF.Sin(rotation.eulerAngles.y * MathF.PI / 180), 0, MathF.Cos(rotation.eulerAngles.y * MathF.PI / 180));
        set => localEulerAngles = new Vector3(0, MathF.Atan2(value.x, value.z) * 180 / MathF.PI, 0);
    }
}

// The host's handle on the player loop.
public static class Engine
{
    internal static List<Object> pending = new();

    // One frame: Start for new behaviours, FixedUpdate then Update in order, the one physics step,
    // the deferred destroys.
    public static void RunFrame(float deltaTime)
    {
        Input.NextFrame();
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours)
            if (b.on && !b.started)
            {
                b.started = true;
                b.Call("Start");
            }
        // FixedUpdate runs exactly once per frame whatever deltaTime is, while Unity runs it zero
        // or more times at its fixed timestep.
        foreach (var b in behaviours)
            if (b.on) b.Call("FixedUpdate");
        foreach (var b in behaviours)
            if (b.on) b.Call("Update");
        // Trigger messages arrive after Update here; Unity delivers them in the physics step that
        // follows FixedUpdate, before Update.
        Physics.Step(deltaTime);
        var dead = pending.ToList();
        pending.Clear();
        foreach (var o in dead)
        {
            if (o is GameObject g) g.Kill();
            o.destroyed = true;
        }
    }

    // Destroys everything, as loading another scene does.
    public static void UnloadScene()
    {
        pending.Clear();
        foreach (var g in GameObject.all.Where(g => g.transform.parent == null).ToList()) g.Kill();
        Input.held.Clear();
    }
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this run, unlike Unity, which saves them to disk.
    /// </summary>
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
    public static bool HasKey(string key) => ints.ContainsKey(key);
}

public enum KeyCode { Space, Escape, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    // The keys the host holds down.
    public static HashSet<KeyCode> held = new();
    static HashSet<KeyCode> before = new(), down = new();

    internal static void NextFrame()
    {
        down = new HashSet<KeyCode>(held.Except(before));
        before = new HashSet<KeyCode>(held);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown(KeyCode.Space);

    /// <summary>
    /// The value jumps straight to -1, 0 or 1 and opposite keys cancel, whereas Unity's default
    /// keyboard axes ramp toward it; any name but Horizontal reads as Vertical, and GetButtonDown
    /// knows only Jump.
    /// </summary>
    public static float GetAxis(string axis) => axis == "Horizontal"
        ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
        : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);

    static float Axis(KeyCode arrow, KeyCode letter) => GetKey(arrow) || GetKey(letter) ? 1 : 0;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Gizmos
{
    public static void DrawWireSphere(Vector3 center, float radius) { }
}

public class ScriptableObject : Object { }

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
    public int order;
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

public class AudioClip : Object { }

// Stands for the speakers: writes a line naming each clip it plays.
public class AudioSource : Component
{
    public float volume = 1, pitch = 1;
    public AudioClip clip;
    public void Play() => PlayOneShot(clip);
    public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine($"sound: {clip.name}");
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Material : Object
{
    Dictionary<string, float> floats = new();
    HashSet<string> keywords = new();
    public string[] shaderKeywords => keywords.ToArray();
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    public void EnableKeyword(string keyword) => keywords.Add(keyword);
    public void DisableKeyword(string keyword) => keywords.Remove(keyword);
}

public class CanvasGroup : Component
{
    public float alpha = 1;
}
