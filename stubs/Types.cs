// A plain stand-in for the Unity engine, not the engine: poses, time, sound and physics parts.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 numerics => new N.Vector3(x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numerics + b.numerics);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.numerics * d);
}

public struct Quaternion
{
    internal N.Quaternion numerics;
    internal Quaternion(N.Quaternion q) => numerics = q;

    // Degrees, turned about z, then x, then y, as the engine does.
    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
}

// Local to the parent.
public class Transform : Component
{
    Transform parentTransform;
    N.Vector3 localPosition;
    N.Quaternion localRotation = N.Quaternion.Identity;

    N.Vector3 world => parentTransform == null ? localPosition
        : parentTransform.world + N.Vector3.Transform(localPosition, parentTransform.worldRotation);
    N.Quaternion worldRotation => parentTransform == null ? localRotation : parentTransform.worldRotation * localRotation;

    public Vector3 position
    {
        get => new Vector3(world);
        set => localPosition = parentTransform == null ? value.numerics
            : N.Vector3.Transform(value.numerics - parentTransform.world, N.Quaternion.Inverse(parentTransform.worldRotation));
    }

    public Quaternion rotation
    {
        get => new Quaternion(worldRotation);
        set => localRotation = parentTransform == null ? value.numerics
            : N.Quaternion.Inverse(parentTransform.worldRotation) * value.numerics;
    }

    // Degrees in [0, 360).
    public Vector3 eulerAngles
    {
        get
        {
            var q = worldRotation;
            float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
            float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }
    }

    static float Degrees(float radians) => (radians / Mathf.Deg2Rad % 360 + 360) % 360;

    public Transform parent
    {
        get => parentTransform;
        set => SetParent(value);
    }

    // Keeps the world pose.
    public void SetParent(Transform newParent)
    {
        var keptPosition = position;
        var keptRotation = rotation;
        parentTransform = newParent;
        position = keptPosition;
        rotation = keptRotation;
    }

    // Along the object's own axes.
    public void Translate(float x, float y, float z) =>
        localPosition += N.Vector3.Transform(new N.Vector3(x, y, z), localRotation);

    // About an axis of the object's own.
    public void Rotate(Vector3 axis, float angle) =>
        localRotation *= N.Quaternion.CreateFromAxisAngle(axis.numerics, angle * Mathf.Deg2Rad);
}

public static class Mathf
{
    internal const float Deg2Rad = MathF.PI / 180;
    public static float Sin(float f) => MathF.Sin(f);
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Random
{
    /// <summary>
    /// This stub never returns max, since NextSingle stays below 1. Unity's float Random.Range
    /// includes max.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("error: " + message);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// In this stub Quit raises quitting at once, inside the call. Unity ends the player, and it
    /// ignores Quit in the Editor.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class Collision { public GameObject gameObject; }

public class Collider : Component { }

public class Rigidbody : Component
{
    bool kinematic;
    /// <summary>
    /// Velocity in this stub is a single vertical speed in units per second, reduced by 9.81 each
    /// second in Engine.Frame. Unity's Rigidbody.velocity is a Vector3.
    /// </summary>
    internal float velocity;

    public bool isKinematic
    {
        get => kinematic;
        set => (kinematic, velocity) = (value, value ? 0 : velocity);
    }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => Console.WriteLine($"sound {gameObject.name}: {clip.name}");
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}
