using UnityEngine;

// Exit game with keyboard
public class exit : MonoBehaviour
{
  void Start()
  {
  }

  void Update()
  {
    // Escape quits; Application.Quit does nothing in the editor.
    if(Input.GetKeyDown(KeyCode.Escape))
      Application.Quit(); 
  }
}
