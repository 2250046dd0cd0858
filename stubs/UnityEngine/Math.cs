// Stand-in for the Unity engine, which is not rebuilt: the vector, rotation, colour and number
// helpers that the game's scripts call.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }
}

/// <summary>
/// A rotation kept as its angles in degrees, turned about Z, then X, then Y.
/// </summary>
public struct Quaternion
{
    Vector3 angles;

    public static Quaternion Euler(float x, float y, float z)
    {
        Quaternion rotation = new Quaternion();
        rotation.angles = new Vector3(x, y, z);
        return rotation;
    }

    public Vector3 eulerAngles
    {
        // The angles come back exactly as given, so Euler(10, -90, 0) reads back y = -90; Unity
        // works them out from the stored rotation and gives 0 to 360, here 270.
        get { return angles; }
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        float z = rotation.angles.z * MathF.PI / 180, x = rotation.angles.x * MathF.PI / 180, y = rotation.angles.y * MathF.PI / 180;
        v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
        v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
        return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max)
    {
        return value < min ? min : value > max ? max : value;
    }

    public static int Clamp(int value, int min, int max)
    {
        return value < min ? min : value > max ? max : value;
    }

    /// <summary>
    /// Moves toward target as a critically damped spring over Time.deltaTime, solved exactly.
    /// </summary>
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        // Unity raises smoothTime to at least 0.0001 and stops the result from passing target;
        // this stub divides by smoothTime as given and lets the result overshoot.
        float omega = 2 / smoothTime, change = current - target, t = Time.deltaTime;
        float decay = MathF.Exp(-omega * t), push = currentVelocity + omega * change;
        currentVelocity = (currentVelocity - omega * push * t) * decay;
        return target + (change + push * t) * decay;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }

    public static Vector3 onUnitSphere
    {
        get
        {
            float z = (float)random.NextDouble() * 2 - 1, turn = (float)random.NextDouble() * 2 * MathF.PI, r = MathF.Sqrt(1 - z * z);
            return new Vector3(r * MathF.Cos(turn), r * MathF.Sin(turn), z);
        }
    }
}
