/*
 * Drives the game through Example's commands and the stubbed player loop, and checks the scene,
 * the labels, the bar and the saved best score after each step. The scripts keep state in static
 * fields that survive a scene reload, and the best score lives in a file. So the constructor
 * resets those statics and the prefs, reloads scene "main" and runs one frame before each test.
 * Parallel runs are turned off, because the tests share these statics, the player loop's object
 * list and the prefs file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does: scene "main", one frame, the menu shown.
public class GameTests
{
  public GameTests()
  {
    // PlayerLoop.Load does not touch static fields. Without this reset, a game over or score left
    // by an earlier test would carry into the next one.
    controls.startingTrigger = controls.gameover = controls.reloaded = controls.once = false;
    healthbar.gameover = healthbar.timeOut = transforming.leftSide = false;
    healthbar.offset = 0.4f;
    transforming.currentScore = 0;
    Time.timeScale = 1;
    Application.hasQuit = false;
    // The stubbed PlayerPrefs writes this to playerprefs.txt in the current folder.
    PlayerPrefs.SetInt("highscore", 0);
    Application.levels["main"] = Example.Build;
    PlayerLoop.Load("main");
    PlayerLoop.Frame();
  }

  static GameObject Find(string name) { return Example.Find(name); }
  static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }
  static Vector3 At(string name) { return Find(name).transform.position; }

  static List<downwarding> Logs()
  {
    return PlayerLoop.objects.Select(o => o.GetComponent<downwarding>()).Where(d => d != null).ToList();
  }

  static void Taps(string side, int count)
  {
    for (int i = 0; i < count; i++)
      Example.Command(side);
  }

  [Fact]
  public void Play_HidesTheMenuAndShowsTheHintTheScoreAndAHalfBar()
  {
    Example.Command("play");
    Assert.False(Find("menu").active);
    Assert.True(Find("tap").active && Find("score").active);
    Assert.Equal("0", Label("score"));
    // The bar starts half full.
    Assert.Equal(0.5f, GUI.drawn[1].Value.width / GUI.drawn[0].Value.width, 3);
  }

  [Fact]
  public void Chop_MovesAndTurnsThePlayerScoresAndSpawnsALog()
  {
    Example.Command("play");
    Example.Press(360);
    Transform player = Find("player").transform;
    Assert.Equal(At("right"), player.position);
    Assert.Equal(180, player.localEulerAngles.y);
    Assert.Equal("chop", Find("player").GetComponent<SpriteRenderer>().sprite.name);
    Assert.Equal("chop", Find("game").GetComponent<AudioSource>().played.name);
    Assert.Equal("1", Label("score"));
    // The bar falls from 0.5 to 0.46 on the first chop.
    Assert.Equal(0.46f, healthbar.barDisplay, 3);
    Assert.False(Find("tap").active);
    // Exactly one active log exists, and it sits at the spawner.
    Assert.Equal(At("spawner"), Logs().Single(d => d.gameObject.active).transform.position);
    PlayerLoop.Frame();
    Assert.Equal("idle", Find("player").GetComponent<SpriteRenderer>().sprite.name);
    Example.Command("l");
    Assert.Equal(At("left"), player.position);
    Assert.Equal(0, player.localEulerAngles.y);
  }

  [Fact]
  public void Tree_MovesLogsDownThrowsTheBottomOneAndThePoolGivesItOutAgainReset()
  {
    Example.Command("play");
    // Each tap moves the logs down one slot. After two taps the first log is at trans7 and the
    // second at the spawner; after nine it is at trans0, and the tenth tap throws it right and
    // turned.
    Taps("l", 2);
    List<downwarding> logs = Logs();
    Assert.Equal(At("trans7"), logs[0].transform.position);
    Assert.Equal(At("spawner"), logs[1].transform.position);
    Taps("l", 7);
    Assert.Equal(At("trans0"), logs[0].transform.position);
    Example.Command("l");
    Assert.True(logs[0].transform.position.x > 3 && logs[0].transform.localEulerAngles.z < 0);
    // With all nine pooled logs in use, a new one is made from one of the first three prefabs.
    Assert.Equal(10, Logs().Count);
    Assert.Contains(Logs().Last().gameObject.name, new[] { "log", "left log", "right log" });
    // With its alpha at 0, the thrown log is switched off within 0.1 s, and its alpha is back to 1
    // when it is pooled.
    logs[0].renderer.material.color = new Color(1, 1, 1, 0);
    Example.Run(0.1f);
    Assert.False(logs[0].gameObject.active);
    Assert.Equal(1, logs[0].renderer.material.color.a);
    Example.Command("l");
    Assert.True(logs[0].gameObject.active);
    Assert.Equal(8, logs[0].state);
    Assert.False(logs[0].throwable);
    Assert.Equal(At("spawner"), logs[0].transform.position);
  }

  [Fact]
  public void Branch_OnThePlayersSideEndsTheGame()
  {
    Example.Command("play");
    Taps("l", 12);
    // This relies on the fourth log made being tagged left. The fatal tap is the 13th, so the
    // score and the best score read 13.
    downwarding killer = Logs()[3];
    Assert.Equal("left", killer.tag);
    Example.Press(120);
    Assert.False(Find("player").active);
    Assert.Contains(PlayerLoop.objects, o => o.GetComponent<ParticleSystem>() != null);
    Assert.Equal(At("transform9"), killer.transform.position);
    Assert.Equal(0, killer.renderer.material.color.a);
    // The game over panel is not shown on the tap frame; it appears within the next 0.2 s.
    Assert.False(Find("game over").active);
    Example.Run(0.2f);
    Assert.True(Find("game over").active);
    Assert.Equal("13", Label("game over score"));
    Assert.Equal("13", Label("best"));
  }

  [Fact]
  public void TimeBar_FillsAfterTheFirstTapAndEndsTheGameWhenFull()
  {
    Example.Command("play");
    // Before the first chop the bar does not move: it is still 0.5 after 1.2 s.
    Example.Command("wait 1");
    Assert.Equal(0.5f, healthbar.barDisplay);
    Example.Command("l");
    // Left alone for 11.2 s after a chop, the bar fills to 1 and ends the game, while the newest
    // log stays visible at the spawner.
    Example.Command("wait 11");
    Assert.Equal(1, healthbar.barDisplay);
    Assert.False(Find("player").active);
    Assert.True(Find("game over").active);
    Assert.Equal(At("spawner"), Logs()[0].transform.position);
    Assert.Equal(1, Logs()[0].renderer.material.color.a);
  }

  [Fact]
  public void BestScore_IsKeptAndALowerScoreLeavesIt()
  {
    // A saved best of 20 is above the 13 this run reaches, so both the label and the file keep 20.
    PlayerPrefs.SetInt("highscore", 20);
    Example.Command("play");
    Taps("l", 13);
    Assert.Equal("13", Label("game over score"));
    Assert.Equal("20", Label("best"));
    Assert.Equal(20, PlayerPrefs.GetInt("highscore"));
  }

  [Fact]
  public void Restart_ReloadsTheSceneAndPlaysWithoutTheMenu()
  {
    Example.Command("play");
    Example.Command("l");
    // Forcing the bar full ends the game within the 0.2 s that "wait 0" runs.
    healthbar.barDisplay = 1;
    Example.Command("wait 0");
    Assert.True(Find("game over").active);
    // The rebuilt scene comes up without the menu or the game over panel, ready for taps, with the
    // score reset to 0.
    Example.Command("restart");
    Assert.False(Find("menu").active || Find("game over").active);
    Assert.True(Find("tap").active);
    Assert.Equal("0", Label("score"));
    Example.Command("r");
    Assert.Equal("1", Label("score"));
  }

  [Fact]
  public void RateUs_OpensTheStoreAddress()
  {
    StringWriter output = new StringWriter();
    // Application.OpenURL in the stub prints the address, so capturing standard output catches it.
    Console.SetOut(output);
    Example.Command("rate");
    Assert.Equal("https://play.google.com/store/apps/details?id=com.example.timberwood", output.ToString().Trim());
  }

  [Fact]
  public void Escape_Quits()
  {
    Example.Command("esc");
    Assert.True(Application.hasQuit);
  }

  [Fact]
  public void TapBeforePlay_DoesNothing()
  {
    Example.Command("l");
    Assert.True(Find("menu").active);
    Assert.Equal(0, transforming.currentScore);
    Assert.Null(Find("game").GetComponent<AudioSource>().played);
    Assert.DoesNotContain(Logs(), d => d.gameObject.active);
    // No game has started, so OnGUI has drawn nothing.
    Assert.Empty(GUI.drawn);
  }

  [Fact]
  public void TapOnTheCentreLine_ChangesNoSide()
  {
    Example.Command("play");
    foreach (string side in new[] { "l", "r" })
    {
      Example.Command(side);
      // Pixel 240 is world x 0, on the shared edge of both tap areas. The strict overlap test
      // misses both, so the side and position from the previous tap stay.
      Example.Press(240);
      Assert.Equal(side == "l", transforming.leftSide);
      Assert.Equal(At(side == "l" ? "left" : "right"), At("player"));
    }
  }

  [Fact]
  public void Bar_StaysWithinZeroAndOne()
  {
    Example.Command("play");
    healthbar.barDisplay = 0.02f;
    // One chop lowers the bar by 0.04, so 0.02 would drop to -0.02; it is clamped to 0.
    Example.Press(120);
    Assert.Equal(0, healthbar.barDisplay);
    healthbar.barDisplay = 1.5f;
    // A single frame clamps 1.5 down to 1.
    PlayerLoop.Frame();
    Assert.Equal(1, healthbar.barDisplay);
  }

  [Fact]
  public void Rate_RisesOnTheTapsAtScoresThreeSixAndNine()
  {
    Example.Command("play");
    // The offset is read after each of ten taps. It starts at 0.4 and rises by 0.03 after every
    // third tap.
    double[] offsets = Enumerable.Range(0, 10).Select(i => { Example.Command("l"); return Math.Round(healthbar.offset, 2); }).ToArray();
    Assert.Equal(new[] { 0.4, 0.4, 0.4, 0.43, 0.43, 0.43, 0.46, 0.46, 0.46, 0.49 }, offsets);
  }

  [Fact]
  public void SideAreas_AMousePressMovesThePlayerToThatSide()
  {
    foreach (float x in new[] { 120f, 360f })
    {
      // This is a mouse press only, with no touches and without Example.Press: the player loop
      // sends OnMouseDown to the tap area under the point, and the frame clears mouseDown.
      Input.mousePosition = new Vector3(x, 400, 0);
      Input.mouseDown = true;
      PlayerLoop.Frame();
      Assert.Equal(At(x < 240 ? "left" : "right"), At("player"));
    }
  }

  [Fact]
  public void Scaling_StretchesTheBackgroundByTheScreenRatio()
  {
    Vector3 scale = Find("background").transform.localScale;
    // The ratio 0.06 / 0.1 = 0.6 equals the screen's 480 / 800.
    Assert.Equal(0.06f, scale.x, 4);
    Assert.Equal(0.1f, scale.y, 4);
  }

  [Fact]
  public void Viewport_FitsTheAreaBetweenTheCornersEachFrame()
  {
    Camera view = Find("viewport camera").GetComponent<Camera>();
    Assert.Equal(new[] { 1 / 3f, 0.15f, 1 / 3f, 0.85f, 0.85f }, new[] { view.rect.x, view.rect.y, view.rect.width, view.rect.height, view.orthographicSize }, (a, b) => Math.Abs(a - b) < 1e-4);
    // Moving the corner to x -2 puts it at screen pixel -160 + 240 = 80. That gives x = 80 / 480 =
    // 1/6 and width = (320 - 80) / 480 = 0.5.
    Find("top left").transform.position = new Vector3(-2, 5, 0);
    PlayerLoop.Frame();
    Assert.Equal(1 / 6f, view.rect.x, 4);
    Assert.Equal(0.5f, view.rect.width, 4);
  }
}
