/*
 * Steps a fireball down through positions tagged trans4 to trans0 on each click, then, at state
 * zero, records the throw side from transforming.leftSide and either ends the game, when the
 * object's tag matches that side, or flings it sideways while spinning. Game over hides the player
 * behind a one-shot particle effect and sets controls.gameover after a short delay.
 */
using System.Collections;
using UnityEngine;

// Attack towards different directions
public class downwarding : MonoBehaviour
{
  /// <summary>
  /// Each click decrements this before moving; at zero, further clicks arm the throw.
  /// </summary>
  public int state = 5;  // State where fireball rest
  private bool direction = true;
  public  bool once = true;
  public  bool throwable = false;
  private bool executed = true;
  private GameObject player;
  public ParticleSystem DestructionEffect;
  public GameObject leftside;
  public GameObject rightside;
  private string throwdirection;
  public bool oneTimeGameover = true;
  private bool throwing = false;

  void Start()
  {
    Time.timeScale = 0.9f;
    player = GameObject.FindGameObjectWithTag("player");
    leftside = GameObject.FindGameObjectWithTag("leftposition");
    rightside = GameObject.FindGameObjectWithTag("rightposition");
  }

  void OnEnable()
  {
    throwing = false;
  }

  void Update()
  {
    // executed lets the first frame through before startingTrigger is set, then is cleared.
    if (controls.startingTrigger || executed)
    {
      if (!controls.startingTrigger)
        executed = false;

      if (Input.GetMouseButtonDown(0))
      {     
        if (state != 0)
        {
          state--;
          StartCoroutine("moveDown");
        }
        else
        {
          if (once)
          {
            direction = transforming.leftSide;
            if (direction)
              throwdirection = "left";
            else
              throwdirection = "right";
            // Registers this object with transforming as the chopped log, only once.
            transforming.choppedLog = gameObject;
            once = false;
            throwable = true;
          }
        }
      }

      if (healthbar.gameover)
        gameOver();

      // When the fireball should be thrown towards left or right
      if (throwable && oneTimeGameover)
      {
        direction = transforming.leftSide;
        if (throwdirection == "left")
        {
          if (tag == "left")
            gameOver();
          else
            throwing = true;
        }
        else
        {
          if (tag == "right")
            gameOver();
          else
            throwing = true;
        }
      }
    }

    // Throwing towards left or right
    if (throwing)
    {
      if (throwdirection == "left")
      {
        // 0.3 units per frame, so speed depends on frame rate; rotation is -750 degrees per
        // second.
        transform.position =  new Vector2(transform.position.x + 0.3f, transform.position.y);
        transform.Rotate(0, 0, -10*75*Time.deltaTime);
      }
      else
      {
        transform.position =  new Vector2(transform.position.x - 0.3f, transform.position.y);
        transform.Rotate(0, 0, -10*75*Time.deltaTime);
      }
    }
  }

  // Method to revert back to original state after gameover
  void gameOver()
  {
    healthbar.gameover = false;
    healthbar.offset = 0.4f;
    controls.startingTrigger = false;
    oneTimeGameover = false;
    destruct(player, DestructionEffect);
    // A timeout leaves the fireball in place; otherwise it jumps to transform9 and turns
    // invisible.
    if(healthbar.timeOut) healthbar.timeOut = false;
    else
    {
      transform.position = GameObject.FindGameObjectWithTag("transform9").transform.position;
      renderer.material.color = changeAlpha(renderer.material.color, 0f);
    }

    StartCoroutine(showGameOver());
  }

  IEnumerator showGameOver()
  {
    yield return new WaitForSeconds(0.1f);
    controls.gameover = true;
    Debug.Log("gameover");
  }

  Color changeAlpha(Color color, float newAlpha)
  {
    healthbar.timeOut = false;
    color.a = 0;
    return color;
  }

  // Moving calculation towards new position
  IEnumerator moveDown()
  {
    yield return new WaitForSeconds(0.1f);
    // A single Lerp after the delay; with t = 80*deltaTime above 1 at ordinary frame rates, such
    // as 1.33 at 60 fps, it clamps and lands on the target.
    transform.position = Vector2.Lerp(transform.position, GameObject.FindWithTag("trans" + state).transform.position, 80*Time.deltaTime);
  }

  public void destruct(GameObject target, ParticleSystem effect)
  {
    ParticleSystem ps = Instantiate(effect) as ParticleSystem;
    ps.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, -2f);
    target.SetActive(false);
    ps.loop = false;
    ps.Play();
    // The clone is destroyed after one effect duration, as looping is off.
    Destroy(ps.gameObject, ps.duration);
  }
}
