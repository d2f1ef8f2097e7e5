// Plain stand-in for the Unity engine's cameras, renderers, sound, particles, colliders, art and
// immediate GUI: it keeps what the scripts set, so the example can show it. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Camera : Component
  {
    public Rect rect = new Rect(0, 0, 1, 1);
    public float orthographicSize = 5;

    public static Camera main
    {
      get
      {
        GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
        return g == null ? null : g.GetComponent<Camera>();
      }
    }

    // Orthographic: the camera's position at the centre of the screen.
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
      float unit = Screen.height / (2 * orthographicSize);
      return new Vector3((p.x - transform.position.x) * unit + Screen.width / 2f, (p.y - transform.position.y) * unit + Screen.height / 2f, 0);
    }
  }

  public struct Material
  {
    public Color color;
  }

  public class Renderer : Component
  {
    public Material material = new Material { color = new Color(1, 1, 1, 1) };
  }

  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
  }

  public class Sprite : Object { }
  public class Texture2D : Object { }
  public class AudioClip : Object { }
  public class Animator : Component { }

  public class AudioSource : Component
  {
    public AudioClip played;

    public void PlayOneShot(AudioClip clip) { played = clip; }
  }

  public class ParticleSystem : Component
  {
    public bool loop = true;
    public float duration = 1;

    public void Play() { }
  }

  // A box of the given size round its object's position.
  public class Collider2D : Component
  {
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
  }

  public enum ScaleMode { StretchToFill }

  // Keeps the part of each drawn texture that lies inside the open groups, in screen pixels.
  public static class GUI
  {
    public static List<KeyValuePair<Texture2D, Rect>> drawn = new List<KeyValuePair<Texture2D, Rect>>();
    static Stack<Rect[]> groups = new Stack<Rect[]>();

    public static void BeginGroup(Rect r) { groups.Push(Place(r)); }
    public static void EndGroup() { groups.Pop(); }
    public static void DrawTexture(Rect r, Texture2D texture, ScaleMode mode) { drawn.Add(new KeyValuePair<Texture2D, Rect>(texture, Place(r)[1])); }

    // The rect on the screen, and the part of it inside the open groups.
    static Rect[] Place(Rect r)
    {
      Rect[] outer = groups.Count > 0 ? groups.Peek() : new[] { new Rect(), new Rect(0, 0, Screen.width, Screen.height) };
      Rect a = new Rect(outer[0].x + r.x, outer[0].y + r.y, r.width, r.height), clip = outer[1];
      float x = Math.Max(a.x, clip.x), y = Math.Max(a.y, clip.y);
      return new[] { a, new Rect(x, y, Math.Max(0, Math.Min(a.x + a.width, clip.x + clip.width) - x), Math.Max(0, Math.Min(a.y + a.height, clip.y + clip.height) - y)) };
    }
  }

  public class ExecuteInEditMode : Attribute { }
  public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
  public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
