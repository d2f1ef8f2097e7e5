// Plain stand-in for the Unity engine's value types and static services that src/ calls. Not the engine.
using System;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
      t = Math.Clamp(t, 0f, 1f);
      return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }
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
  }

  // Holds the rotation as Euler angles.
  public struct Quaternion
  {
    public static readonly Quaternion identity;
    public Vector3 eulerAngles;
  }

  public struct Rect
  {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
    public static bool operator !=(Rect a, Rect b) { return !(a == b); }
    public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
    public override int GetHashCode() { return (x, y, width, height).GetHashCode(); }
  }

  public struct Color
  {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }
  }

  public static class Random
  {
    static System.Random random = new System.Random();

    public static int Range(int min, int max) { return random.Next(min, max); }
  }

  public static class Time
  {
    /// <summary>
    /// deltaTime is a writable field set by PlayerLoop.Frame in this stub, unlike Unity, where it
    /// is read-only.
    /// </summary>
    public static float deltaTime, timeScale = 1f;
  }

  public static class Screen
  {
    /// <summary>
    /// Both values stay 0 in this stub until the host sets them, unlike Unity, which reports the
    /// real screen size.
    /// </summary>
    public static int width, height;
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
  }
}
