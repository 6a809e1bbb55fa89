// Plain stand-in for the UnityEngine members that the mod uses; not Unity itself.
namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 zero => new(0, 0);
    public static Vector2 up => new(0, 1);
    public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
    /// <summary>
    /// Prints full precision; Unity rounds each component to a few decimals.
    /// </summary>
    public override string ToString() => $"({x}, {y})";
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Max(0, System.Math.Min(1, t));
}

public class MonoBehaviour;
