// The start: does the host's part. Builds scene "main" in code, turns typed commands into taps,
// button presses and keys, runs frames and prints what the screen shows as text.
using System;
using System.Linq;
using UnityEngine;

public static class Example
{
  const string commands = "commands: play, l, r, wait S, restart, rate, esc";

  public static void Main()
  {
    // Build then one frame: the frame runs each behaviour's Start and first Update, so the scale,
    // sprite type and viewport printed below are the values the scripts have set.
    Build();
    PlayerLoop.Frame();
    Transform background = Find("background").transform;
    Camera view = Find("viewport camera").GetComponent<Camera>();
    Console.WriteLine("background scale {0:0.###} x {1:0.###}, ground {2}, viewport rect ({3:0.###}, {4:0.###}, {5:0.###}, {6:0.###}) size {7:0.###}", background.localScale.x, background.localScale.y, Find("ground").GetComponent<UISprite>().type, view.rect.x, view.rect.y, view.rect.width, view.rect.height, view.orthographicSize);
    Console.WriteLine(commands);
    string line;
    // The loop ends when input runs out or when a script has called Application.Quit, for example
    // on the esc command.
    while (!Application.hasQuit && (line = Console.ReadLine()) != null)
      Console.WriteLine(Command(line));
  }

  // Builds scene "main" and registers it for Application.LoadLevel.
  public static void Build()
  {
    // LoadLevel("main") takes effect at the end of a frame: PlayerLoop.Load first clears all scene
    // objects, then calls this same method to build the scene again.
    Application.levels["main"] = Build;
    // With the main camera's orthographic size of 5, one world unit is 800 / (2 * 5) = 80 pixels,
    // so pixel x 120 maps to world x (120 - 240) / 80 = -1.5 and pixel x 360 maps to 1.5.
    Screen.width = 480;
    Screen.height = 800;
    // Tagged MainCamera so that Camera.main finds it, and with it the player loop's mouse picking.
    Make("camera", "MainCamera", 0, 0).AddComponent<Camera>();
    Make("background", null, 0, 0).AddComponent<SpriteRenderer>().gameObject.AddComponent<scaling>();
    Make("ground", null, 0, -4).AddComponent<UITiledSprite>();
    GameObject player = Make("player", "player", 1.5f, -3);
    player.AddComponent<SpriteRenderer>();
    player.AddComponent<Animator>();
    player.transform.localEulerAngles = new Vector3(0, 180, 0);
    GameObject left = Make("left", "leftposition", -1.5f, -3), right = Make("right", "rightposition", 1.5f, -3);
    // The eight log slots trans0 to trans7 run from y -3 up to y 4; Show reads them bottom to top,
    // followed by the spawner at y 5.
    for (int i = 0; i < 8; i++)
      Make("trans" + i, "trans" + i, 0, i - 3);
    Make("transform9", "transform9", 0, -7);
    GameObject spawner = Make("spawner", null, 0, 5);
    GameObject viewport = Make("viewport camera", null, 0, 0);
    viewport.AddComponent<Camera>();
    UIViewport fit = viewport.AddComponent<UIViewport>();
    fit.sourceCamera = Camera.main;
    // Through the main camera the two corners fall at screen pixels (160, 800) and (320, 120),
    // which gives the rect (1/3, 0.15, 1/3, 0.85) that the tests expect.
    fit.topLeft = Make("top left", null, -1, 5).transform;
    fit.bottomRight = Make("bottom right", null, 1, -3.5f).transform;
    foreach (int side in new[] { -1, 1 })
    {
      GameObject area = Make(side < 0 ? "left area" : "right area", null, 1.5f * side, 0);
      // A 3 by 10 box centred at x ±1.5 reaches from the centre line out to x ±3. A press at pixel
      // 240 lands at world x 0, and the player loop's strict overlap test, |0 - 1.5| * 2 = 3 < 3,
      // fails, so that press hits neither area.
      area.AddComponent<Collider2D>().size = new Vector2(3, 10);
      temp t = area.AddComponent<temp>();
      t.mode = side < 0 ? "left" : "right";
      t.left = left;
      t.right = right;
      t.player = player;
      Collider2D edge = Make("remover", null, 6 * side, 0).AddComponent<Collider2D>();
      // The player loop raises OnTriggerEnter2D only for pairs in which at least one collider is a
      // trigger; this strip spans x 5 to 7 on each side.
      edge.isTrigger = true;
      edge.size = new Vector2(2, 20);
      edge.gameObject.AddComponent<remover>();
    }
    GameObject explosion = Make("explosion", null, 0, 0);
    // The explosion is removed from the scene list, so it neither runs nor counts in Show; only
    // copies made by Instantiate join the scene, because the GameObject constructor adds them.
    PlayerLoop.objects.Remove(explosion);
    ParticleSystem boom = explosion.AddComponent<ParticleSystem>();
    GameObject menu = Make("menu", null, 0, 0), over = Make("game over", null, 0, 0), tap = Make("tap", null, 0, 0);
    // The game over panel and the tap hint start hidden.
    over.SetActive(false);
    tap.SetActive(false);
    UILabel score = Make("score", "score", 0, 0).AddComponent<UILabel>(), overScore = Make("game over score", null, 0, 0).AddComponent<UILabel>(), best = Make("best", null, 0, 0).AddComponent<UILabel>();
    score.text = "0";
    GameObject game = Make("game", null, 0, 0);
    controls c = game.AddComponent<controls>();
    c.playPanel = menu;
    c.gameoverPanel = over;
    c.scorePanel = score.gameObject;
    c.tap = tap;
    transforming t9 = game.AddComponent<transforming>();
    t9.player = player;
    t9.leftside = left;
    t9.rightside = right;
    // There are three log prefabs: one untagged, one tagged left and one tagged right. Show prints
    // them as "|", "L" and "R".
    t9.treeTrunk = new[] { Log("log", null, boom), Log("left log", "left", boom), Log("right log", "right", boom) };
    t9.spawnerPosition = spawner;
    t9.anim = player.GetComponent<Animator>();
    t9.tapoff = tap;
    t9.gameOverScore = overScore;
    t9.highScore = best;
    // The sprites are named idle and chop; the tests look for chop on the tap frame and idle on
    // the frame after it.
    t9.chopping = new[] { new Sprite { name = "idle" }, new Sprite { name = "chop" } };
    t9.chop = new AudioClip { name = "chop" };
    healthbar bar = game.AddComponent<healthbar>();
    bar.progressBarEmpty = new Texture2D();
    bar.progressBarFull = new Texture2D();
    bar.gameOverScore = overScore;
    bar.highScore = best;
    game.AddComponent<exit>();
    game.AddComponent<AudioSource>();
  }

  static GameObject Make(string name, string tag, float x, float y)
  {
    GameObject g = new GameObject(name) { tag = tag };
    g.transform.position = new Vector3(x, y, 0);
    return g;
  }

  // A log prefab, kept out of the scene.
  static GameObject Log(string name, string tag, ParticleSystem boom)
  {
    GameObject g = Make(name, tag, 0, 0);
    // The prefab is removed from the scene list, so it gets no messages and Show never sees it;
    // only copies of it appear in the tree.
    PlayerLoop.objects.Remove(g);
    g.AddComponent<SpriteRenderer>();
    g.AddComponent<Collider2D>();
    downwarding d = g.AddComponent<downwarding>();
    d.state = 8;
    d.DestructionEffect = boom;
    return g;
  }

  public static GameObject Find(string name)
  {
    return PlayerLoop.objects.Find(o => o.name == name);
  }

  // A touch and a mouse press at that point on the screen's middle row, released the next frame.
  public static void Press(float x)
  {
    // Pixel row 400 is world y 0, inside both tap areas. Both touch and mouse input are set, so
    // touch-driven and mouse-driven scripts each see the press.
    Input.touches = new[] { new Touch { position = new Vector2(x, 400) } };
    Input.mousePosition = new Vector3(x, 400, 0);
    Input.mouseDown = true;
    PlayerLoop.Frame();
    // The player loop clears mouseDown at the end of the frame, but touches must be emptied here.
    // mouseUp holds for the next frame that runs.
    Input.touches = new Touch[0];
    Input.mouseUp = true;
  }

  public static void Run(float seconds)
  {
    // The duration is rounded to whole 1/60 s frames. For example, "wait 1" plus the extra 0.2 s
    // gives Math.Round(72) = 72 frames.
    for (int i = 0; i < Math.Round(seconds * 60); i++)
      PlayerLoop.Frame();
  }

  // Carries out one command, runs the frames for 0.2 s more and tells what the screen shows.
  public static string Command(string line)
  {
    // An empty or blank line yields no words, so FirstOrDefault returns null and the default case
    // answers with the command list.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float seconds = 0;
    switch (words.FirstOrDefault())
    {
      case "play": Find("game").SendMessage("play"); break;
      case "restart": Find("game").SendMessage("reload"); break;
      case "rate": Find("game").SendMessage("RateUs"); break;
      case "l": Press(120); break;
      case "r": Press(360); break;
      // The key is read by the first frame that Run executes and cleared at the end of that frame.
      case "esc": Input.keyDown = KeyCode.Escape; break;
      // "wait" without exactly one number falls through to the default case. TryParse puts the
      // number into seconds.
      case "wait" when words.Length == 2 && float.TryParse(words[1], out seconds): break;
      default: return commands;
    }
    // Every accepted command runs 12 more frames. A tap therefore spans 13 frames: one in Press
    // and 12 here.
    Run(seconds + 0.2f);
    return Show();
  }

  static string Show()
  {
    GameObject game = Find("game"), player = Find("player");
    string text = "score " + (Find("score").active ? Find("score").GetComponent<UILabel>().text : "hidden");
    if (GUI.drawn.Count > 0)
      text += " | bar " + (GUI.drawn[1].Value.width / GUI.drawn[0].Value.width).ToString("0.00");
    text += " | player " + (player.active ? (player.transform.position.x < 0 ? "left " : "right ") + player.transform.localEulerAngles.y : "gone");
    if (PlayerLoop.objects.Any(o => o.GetComponent<ParticleSystem>() != null))
      text += " | explosion";
    text += " | tree ";
    var logs = PlayerLoop.objects.Where(o => o.active && o.GetComponent<downwarding>() != null).ToList();
    for (int i = 0; i < 9; i++)
    {
      Vector3 slot = Find(i < 8 ? "trans" + i : "spawner").transform.position;
      // A log matches a slot only on exact x and y. Each match is removed from the list, so a log
      // between slots is not matched and is reported below instead.
      GameObject log = logs.Find(o => o.transform.position.x == slot.x && o.transform.position.y == slot.y);
      logs.Remove(log);
      text += log == null ? "." : log.tag == "left" ? "L" : log.tag == "right" ? "R" : "|";
    }
    foreach (GameObject log in logs)
      text += string.Format(" | log at ({0:0.0}, {1:0.0}) turned {2:0} {3}", log.transform.position.x, log.transform.position.y, log.transform.localEulerAngles.z, log.renderer.material.color.a == 0 ? "invisible" : "flying");
    foreach (string panel in new[] { "menu", "tap", "game over" })
      if (Find(panel).active)
        text += " | " + panel;
    if (Find("game over").active)
      text += " " + Find("game over score").GetComponent<UILabel>().text + ", best " + Find("best").GetComponent<UILabel>().text;
    AudioSource sound = game.GetComponent<AudioSource>();
    if (sound.played != null)
      text += " | sound " + sound.played.name;
    // Clearing the clip means each sound is reported once, after the command that played it.
    sound.played = null;
    return text;
  }
}
