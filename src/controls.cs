/*
 * Drives the menu, tap and game-over panels from static flags shared with other scripts; play sets
 * startingTrigger to begin input, and reload clears the flags and reloads the main scene.
 */
using UnityEngine;

// Menu and play buttons
public class controls : MonoBehaviour
{
  public static bool startingTrigger = false;
  public GameObject playPanel; 
  public GameObject gameoverPanel;
  public GameObject scorePanel;
  public static bool gameover; 
  public static bool reloaded;
  public static bool exitgame;
  public static bool once;
  public GameObject tap;

  void Start()
  {
    if (reloaded)
    {
      playPanel.SetActive(false);
      play();
    } 
  }

  void Update()
  {
    if (gameover)
      gameoverPanel.SetActive(true);
  }
 
  void play()
  {
    startingTrigger = true;    
    playPanel.SetActive(false);
    tap.SetActive(true);
  }

  // Method called to restart the level after gameover
  void reload()
  {
    tap.SetActive(false);    
    once = false;
    gameover = false;
    gameoverPanel.SetActive(false);
    Application.LoadLevel("main");
    // Statics survive the scene load, so the next Start skips the menu.
    reloaded = true;
  }
}
