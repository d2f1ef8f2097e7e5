// Plain stand-in for the Unity engine's objects, components and behaviours: only the members that
// src/ calls and the example needs to build a scene. Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public string name;

    // Copies the object with all its components into the scene; given a component, returns the
    // copy's component of that type.
    public static Object Instantiate(Object original)
    {
      GameObject g = original as GameObject ?? ((Component)original).gameObject;
      GameObject copy = new GameObject(g.name) { tag = g.tag, active = g.active };
      copy.components.Clear();
      foreach (Component c in g.components)
      {
        Component k = (Component)c.MemberwiseClone();
        k.gameObject = copy;
        if (k is MonoBehaviour) ((MonoBehaviour)k).started = false;
        copy.components.Add(k);
      }
      copy.transform = copy.GetComponent<Transform>();
      return original is GameObject ? copy : copy.components[g.components.IndexOf((Component)original)];
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      GameObject copy = (GameObject)Instantiate(original);
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      return copy;
    }

    /// <summary>
    /// Only a GameObject can be destroyed in this stub: passing a component makes the cast throw,
    /// unlike Unity, which removes just that component.
    /// </summary>
    public static void Destroy(Object obj, float t)
    {
      PlayerLoop.doomed[(GameObject)obj] = PlayerLoop.clock + t;
    }
  }

  public class GameObject : Object
  {
    public string tag;
    public bool active = true;
    public List<Component> components = new List<Component>();
    public Transform transform;

    public GameObject(string name)
    {
      this.name = name;
      transform = AddComponent<Transform>();
      PlayerLoop.objects.Add(this);
    }

    public bool activeInHierarchy { get { return active; } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }

    public T AddComponent<T>() where T : Component, new()
    {
      // No Awake or OnEnable runs in this stub, unlike Unity, which calls them when a component is
      // added to an active object.
      T c = new T { gameObject = this };
      components.Add(c);
      return c;
    }

    public T GetComponent<T>() where T : Component
    {
      return components.OfType<T>().FirstOrDefault();
    }

    // Deactivation ends the object's coroutines; activation calls OnEnable.
    public void SetActive(bool value)
    {
      // No OnDisable is sent in this stub, unlike Unity, which calls it when an object is
      // deactivated.
      if (!value)
        PlayerLoop.coroutines.RemoveAll(c => c.owner.gameObject == this);
      bool enabling = value && !active;
      active = value;
      if (enabling)
        SendMessage("OnEnable");
    }

    public void SendMessage(string methodName, params object[] args)
    {
      foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
        PlayerLoop.Send(b, methodName, args);
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
      return PlayerLoop.objects.Find(o => o.active && o.tag == tag);
    }

    public static GameObject FindWithTag(string tag)
    {
      return FindGameObjectWithTag(tag);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject;

    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }
    public Camera camera { get { return GetComponent<Camera>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    public T GetComponent<T>() where T : Component
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component
  {
    public bool started;

    // Runs the coroutine to its first yield; the player loop resumes it when its wait is over.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      Coroutine c = new Coroutine { owner = this, routine = routine };
      PlayerLoop.coroutines.Add(c);
      PlayerLoop.Step(c);
      return c;
    }

    public Coroutine StartCoroutine(string methodName)
    {
      return StartCoroutine((IEnumerator)PlayerLoop.Send(this, methodName));
    }
  }

  public class Coroutine
  {
    public MonoBehaviour owner;
    public IEnumerator routine;
    public float until;
  }

  public class WaitForSeconds
  {
    public float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  public class Transform : Component
  {
    public Vector3 position, localEulerAngles;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Quaternion rotation
    {
      get { return new Quaternion { eulerAngles = localEulerAngles }; }
      set { localEulerAngles = value.eulerAngles; }
    }

    public void Rotate(float x, float y, float z)
    {
      localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
    }
  }
}
