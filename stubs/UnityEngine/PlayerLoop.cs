// Plain stand-in for the Unity engine's player loop: the scene's objects and one frame of 1/60 s
// that calls the scripts' messages in the engine's order. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class PlayerLoop
  {
    public static List<GameObject> objects = new List<GameObject>();
    public static List<Coroutine> coroutines = new List<Coroutine>();
    public static Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
    public static float clock;
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public static void Frame()
    {
      // Every frame lasts a fixed timeScale / 60 s in this stub, unlike Unity, where deltaTime
      // follows the real frame time.
      Time.deltaTime = Time.timeScale / 60f;
      clock += Time.deltaTime;
      foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
      {
        b.started = true;
        Send(b, "Start");
      }
      if (Input.mouseDown)
      {
        Camera cam = Camera.main;
        float unit = Screen.height / (2 * cam.orthographicSize);
        Vector3 point = new Vector3(cam.transform.position.x + (Input.mousePosition.x - Screen.width / 2f) / unit, cam.transform.position.y + (Input.mousePosition.y - Screen.height / 2f) / unit, 0);
        foreach (Collider2D c in Colliders().Where(c => Touches(c, point, new Vector2(0, 0))).ToList())
          c.gameObject.SendMessage("OnMouseDown");
      }
      Call("Update");
      foreach (Coroutine c in coroutines.ToList())
        if (c.until <= clock && coroutines.Contains(c))
          Step(c);
      Call("LateUpdate");
      List<Collider2D> cs = Colliders().ToList();
      HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
      // Only OnTriggerEnter2D is raised in this stub, and no Rigidbody2D is needed, unlike Unity,
      // which also sends stay and exit messages and needs a Rigidbody2D on one of the pair.
      for (int i = 0; i < cs.Count; i++)
        for (int j = i + 1; j < cs.Count; j++)
          if ((cs[i].isTrigger || cs[j].isTrigger) && Touches(cs[i], cs[j].transform.position, cs[j].size) && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j])))
          {
            cs[i].gameObject.SendMessage("OnTriggerEnter2D", cs[j]);
            cs[j].gameObject.SendMessage("OnTriggerEnter2D", cs[i]);
          }
      touching = now;
      GUI.drawn.Clear();
      Call("OnGUI");
      foreach (GameObject g in doomed.Keys.Where(g => doomed[g] <= clock).ToList())
      {
        g.SetActive(false);
        objects.Remove(g);
        doomed.Remove(g);
      }
      string level = Application.loadingLevel;
      Application.loadingLevel = null;
      if (level != null)
        Load(level);
      Input.mouseDown = Input.mouseUp = false;
      Input.keyDown = KeyCode.None;
    }

    // Destroys every scene object and has the builder registered under that name make the scene anew.
    public static void Load(string level)
    {
      objects.ForEach(g => g.active = false);
      objects.Clear();
      coroutines.Clear();
      doomed.Clear();
      touching.Clear();
      Application.levels[level]();
    }

    public static object Send(MonoBehaviour b, string methodName, params object[] args)
    {
      MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      // An exception from a script escapes and stops the rest of the frame in this stub, unlike
      // Unity, which logs it and goes on with the other scripts.
      return m == null ? null : m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static void Step(Coroutine c)
    {
      if (!c.routine.MoveNext())
        coroutines.Remove(c);
      else if (c.routine.Current is WaitForSeconds)
        c.until = clock + ((WaitForSeconds)c.routine.Current).seconds;
    }

    static IEnumerable<MonoBehaviour> Behaviours()
    {
      return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>());
    }

    static IEnumerable<Collider2D> Colliders()
    {
      return objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider2D>());
    }

    static void Call(string message)
    {
      foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
        if (b.gameObject.active)
          Send(b, message);
    }

    // Whether a box of the given size round the point overlaps the collider's box.
    static bool Touches(Collider2D c, Vector3 point, Vector2 size)
    {
      Vector3 p = c.transform.position;
      return Math.Abs(point.x - p.x) * 2 < size.x + c.size.x && Math.Abs(point.y - p.y) * 2 < size.y + c.size.y;
    }
  }
}
