// Stand-in for the Unity engine, which is not rebuilt: time, touch input, the physics step, the
// camera, sound, saved preferences and loaded assets, as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine;

public static class Time
{
    public static float time, deltaTime, timeSinceLevelLoad;
    public static float timeScale = 1;
}

/// <summary>
/// The host sets the touches and axes of a frame.
/// </summary>
public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float value;
        axes.TryGetValue(axisName, out value);
        return value;
    }
}

public struct Touch
{
    public TouchPhase phase;
}

public enum TouchPhase
{
    Began,
    Moved
}

[Flags]
public enum RigidbodyConstraints
{
    None = 0,
    FreezePositionX = 2,
    FreezePositionY = 4,
    FreezeRotationX = 16,
    FreezeRotationY = 32,
    FreezeRotationZ = 64
}

/// <summary>
/// Moves by its velocity each step, except along frozen axes, and falls when useGravity.
/// </summary>
public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public RigidbodyConstraints constraints;
    public bool useGravity = true;

    internal void Step()
    {
        if (useGravity)
            velocity.y -= 9.81f * Time.deltaTime;
        Vector3 move = velocity * Time.deltaTime;
        if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
            move.x = 0;
        if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
            move.y = 0;
        transform.position = transform.position + move;
    }
}

public class Collider : Component
{
}

public class Camera : Behaviour
{
    /// <summary>
    /// The enabled camera whose active object is tagged MainCamera.
    /// </summary>
    public static Camera main
    {
        get { return Host.objects.Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == "MainCamera"); }
    }
}

/// <summary>
/// The sound device is not rebuilt: playing does nothing.
/// </summary>
public class AudioSource : Behaviour
{
    public void Play()
    {
    }
}

public class Sprite : Object
{
}

/// <summary>
/// Kept readable in PlayerPrefs.json in the working folder, written on each change.
/// </summary>
public static class PlayerPrefs
{
    const string path = "PlayerPrefs.json";
    static Dictionary<string, object> prefs = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : new Dictionary<string, object>();

    public static bool HasKey(string key)
    {
        return prefs.ContainsKey(key);
    }

    public static int GetInt(string key)
    {
        return HasKey(key) ? Convert.ToInt32(prefs[key]) : 0;
    }

    public static string GetString(string key)
    {
        return HasKey(key) ? prefs[key].ToString() : "";
    }

    public static void SetInt(string key, int value)
    {
        prefs[key] = value;
        Save();
    }

    public static void SetString(string key, string value)
    {
        prefs[key] = value;
        Save();
    }

    public static void DeleteAll()
    {
        prefs.Clear();
        Save();
    }

    static void Save()
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(prefs, Formatting.Indented));
    }
}

/// <summary>
/// Assets (prefabs) that the host hands in: outside the scene, never woken or updated.
/// </summary>
public static class Resources
{
    public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static GameObject Add(GameObject prefab)
    {
        prefab.asset = true;
        assets[prefab.name] = prefab;
        return prefab;
    }

    public static T Load<T>(string path) where T : Object
    {
        Object asset;
        assets.TryGetValue(path, out asset);
        return asset as T;
    }
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class HideInInspector : Attribute
{
}
