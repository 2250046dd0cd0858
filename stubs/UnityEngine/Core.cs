// Stand-in for the Unity engine, which is not rebuilt: objects, components, the transform tree and
// the player loop, with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

/// <summary>
/// A destroyed object, or a missing one, tests false.
/// </summary>
public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj)
    {
        return obj != null && !obj.destroyed;
    }

    public static GameObject Instantiate(GameObject original)
    {
        return Instantiate(original, original.transform.position, original.transform.rotation);
    }

    /// <summary>
    /// Copies the hierarchy and each component's fields; a reference into the hierarchy points
    /// to its copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, copies);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (KeyValuePair<Object, Object> pair in copies)
        {
            for (Type type = pair.Key.GetType(); !(pair.Key is GameObject || pair.Key is Transform) && type != typeof(Component); type = type.BaseType)
            {
                // This stub copies private fields too, unless they are marked NonSerialized. Unity
                // copies only serialized fields, which are public ones and those marked
                // SerializeField.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        field.SetValue(pair.Value, Map(field.GetValue(pair.Key), copies));
                }
            }
        }
        Host.Wake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        GameObject copy = new GameObject(original.name);
        copy.tag = original.tag;
        copy.activeSelf = original.activeSelf;
        copies[original] = copy;
        copies[original.transform] = copy.transform;
        foreach (Component component in original.components.GetRange(1, original.components.Count - 1))
        {
            Component made = (Component)Activator.CreateInstance(component.GetType());
            made.gameObject = copy;
            copy.components.Add(made);
            copies[component] = made;
        }
        foreach (Transform child in original.transform)
        {
            Transform made = Copy(child.gameObject, copies).transform;
            made.position = child.position;
            made.rotation = child.rotation;
            made.parentTransform = copy.transform;
            copy.transform.children.Add(made);
        }
        return copy;
    }

    static object Map(object value, Dictionary<Object, Object> copies)
    {
        Array array = value as Array;
        if (value is Object && copies.ContainsKey((Object)value))
            return copies[(Object)value];
        // A copied UnityEvent starts with no listeners in this stub. Unity keeps the persistent
        // listeners set in the inspector and drops only those added by code.
        if (value is UnityEvent)
            return new UnityEvent();
        if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            return value;
        Array mapped = (Array)array.Clone();
        for (int i = 0; i < array.Length; i++)
            mapped.SetValue(Map(array.GetValue(i), copies), i);
        return mapped;
    }

    // Takes effect at the end of the frame.
    public static void Destroy(GameObject obj)
    {
        Host.destroying.Add(obj);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new Transform();
    internal bool asset;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform.gameObject = this;
        components.Add(transform);
        Host.objects.Add(this);
    }

    public bool activeSelf { get; internal set; } = true;

    /// <summary>
    /// Active with all its parents, and in the scene rather than an asset.
    /// </summary>
    public bool activeInHierarchy
    {
        get { return activeSelf && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !asset); }
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
        Host.Wake(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        Host.Wake(this);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Calls the method of that name, private ones too, on each component of this object.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        // In this stub, a method name that no component has is skipped silently. Unity's
        // SendMessage, by default, logs an error when no receiver is found.
        foreach (Component component in components.ToArray())
            Host.Send(component, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public string tag
    {
        get { return gameObject.tag; }
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

/// <summary>
/// Keeps a world position and rotation; children do not follow a moving parent.
/// </summary>
public class Transform : Component, IEnumerable
{
    public Vector3 position;
    public Quaternion rotation;
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    public Vector3 eulerAngles
    {
        get { return rotation.eulerAngles; }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set { SetParent(value, true); }
    }

    /// <summary>
    /// worldPositionStays is ignored here, and the world position always stays. Unity moves the
    /// object when the argument is false, so that its local position is kept.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (parentTransform != null)
            parentTransform.children.Remove(this);
        parentTransform = parent;
        if (parent != null)
            parent.children.Add(this);
        Host.Wake(gameObject);
    }

    public Transform Find(string name)
    {
        // This stub matches only the name of a direct child. Unity's Find also takes a path such
        // as "a/b" through grandchildren.
        return children.Find(child => child.gameObject.name == name);
    }

    public Transform FindChild(string name)
    {
        return Find(name);
    }

    public IEnumerator GetEnumerator()
    {
        return children.GetEnumerator();
    }
}

public class Behaviour : Component
{
    bool isEnabled = true;
    [NonSerialized]
    internal bool awake, on, started;

    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            isEnabled = value;
            Host.Wake(gameObject);
        }
    }
}

public class MonoBehaviour : Behaviour
{
}

/// <summary>
/// The player loop that the example drives: a scene is built, loaded, then run a frame at a time.
/// </summary>
public static class Host
{
    public const float frameTime = 0.02f;
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<GameObject> destroying = new List<GameObject>();
    static bool loaded;

    /// <summary>
    /// Destroys what the last scene held, before a new one is built.
    /// </summary>
    public static void Clear()
    {
        foreach (GameObject obj in objects.ToArray())
            Remove(obj);
        Resources.assets.Clear();
        destroying.Clear();
        loaded = false;
    }

    public static void Load()
    {
        loaded = true;
        Time.timeSinceLevelLoad = 0;
        foreach (GameObject obj in objects.Where(obj => obj.transform.parent == null).ToArray())
            Wake(obj);
    }

    public static void Frame()
    {
        Time.deltaTime = frameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.timeSinceLevelLoad += Time.deltaTime;
        Call("Update");
        foreach (Rigidbody body in objects.Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<Rigidbody>()).ToArray())
        {
            if (body != null)
                body.Step();
        }
        Call("LateUpdate");
        Call("OnGUI");
        foreach (GameObject obj in destroying)
        {
            Remove(obj);
            obj.transform.parent = null;
        }
        destroying.Clear();
    }

    static void Remove(GameObject obj)
    {
        obj.destroyed = true;
        objects.Remove(obj);
        foreach (Component component in obj.components)
            component.destroyed = true;
        foreach (Transform child in obj.transform)
            Remove(child.gameObject);
    }

    /// <summary>
    /// Sends Awake to scripts first active in the loaded scene, and OnEnable or OnDisable to
    /// awake ones whose state changed, through the object's children.
    /// </summary>
    internal static void Wake(GameObject obj)
    {
        if (!loaded || obj.destroyed)
            return;
        foreach (Behaviour script in obj.components.OfType<Behaviour>().ToArray())
        {
            if (!script.awake && obj.activeInHierarchy)
            {
                script.awake = true;
                Send(script, "Awake", null);
            }
            bool live = script.awake && script.enabled && obj.activeInHierarchy;
            if (live != script.on)
            {
                script.on = live;
                Send(script, live ? "OnEnable" : "OnDisable", null);
            }
        }
        foreach (Transform child in obj.transform.children.ToArray())
            Wake(child.gameObject);
    }

    /// <summary>
    /// Sends the message to every enabled script in the scene, after its Start the first time.
    /// </summary>
    static void Call(string message)
    {
        foreach (Behaviour script in objects.ToArray().SelectMany(obj => obj.components.OfType<Behaviour>().ToArray()))
        {
            if (script.on && !script.started)
            {
                script.started = true;
                Send(script, "Start", null);
            }
            if (script.on)
                Send(script, message, null);
        }
    }

    internal static void Send(Component component, string message, object value)
    {
        MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
    }
}
