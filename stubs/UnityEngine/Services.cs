// Plain stand-in for the Unity engine's input, saved preferences and application: the host (the
// example) sets the input for a frame; the player loop clears it after the frame. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public enum KeyCode { None, Escape }

  public struct Touch
  {
    public Vector2 position;
  }

  public static class Input
  {
    public static Touch[] touches = new Touch[0];
    public static Vector3 mousePosition;
    public static bool mouseDown, mouseUp;
    public static KeyCode keyDown;

    public static int touchCount { get { return touches.Length; } }
    public static bool GetMouseButtonDown(int button) { return mouseDown; }
    public static bool GetMouseButtonUp(int button) { return mouseUp; }
    public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
  }

  // Keeps key=value lines in playerprefs.txt in the current folder.
  public static class PlayerPrefs
  {
    const string path = "playerprefs.txt";

    public static int GetInt(string key)
    {
      string line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
      return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
    }

    public static void SetInt(string key, int value)
    {
      File.WriteAllLines(path, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
    }

    static string[] Lines() { return File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }
  }

  public static class Application
  {
    public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
    public static string loadingLevel;
    public static bool hasQuit;

    // Takes effect at the end of the frame.
    public static void LoadLevel(string name) { loadingLevel = name; }
    public static void Quit() { hasQuit = true; }
    public static void OpenURL(string url) { Console.WriteLine(url); }
  }
}
