using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class transforming : MonoBehaviour
{
	public GameObject player; //game player
	public GameObject leftside; //player on left side
	public GameObject rightside; //player on right side
	public GameObject[] treeTrunk; //different types of logs
	public GameObject spawnerPosition;  //logs spawning position

	//using object pool for the spawning
	List<GameObject> treeTrunkPool = new List<GameObject>();

	//function for checking if tree trunk is not used
	bool IsTreeTrunkFree(GameObject treeTrunk)
	{
		return treeTrunk.activeInHierarchy == false;
	}

	//function for initialize tree trunk for the use
	GameObject InstantiateTreeTrunk(Vector3 position, Quaternion rotation)
	{
		// Reuses the first inactive log; new logs are created only when every pooled one is
		// active.
		GameObject result = treeTrunkPool.Find(IsTreeTrunkFree); //find the tree trunk which is not used
		
		if(result != null)
		{
			result.SetActive(true);
			// A reused log keeps its old component state, so these fields are reset before it
			// moves again.
			result.GetComponent<downwarding>().once = true;
			result.GetComponent<downwarding>().state = 8;   
			result.GetComponent<downwarding>().throwable = false;
			result.transform.position = position;
			result.transform.rotation = rotation;
		}
		else //if some how our tree trunk pool is exhausted then initialize new tree trunk randomly for the pool
		{
			// The index comes from the first three entries only, so treeTrunk needs at least three
			// elements.
			result = Instantiate(treeTrunk[Random.Range(0,3)],position, rotation) as GameObject;
			treeTrunkPool.Add(result); // add it to pool
		}
		return result;
	}

	//whether the player stands on the left side
	public static bool leftSide;

	public Animator anim; //player fights animation
	public GameObject tapoff; //used for skipping first tap of the game

	public static GameObject choppedLog; //log chopped at the bottom

	UILabel score; //current game score
	public UILabel gameOverScore; //game over score board
	public UILabel highScore; //high Score

	public static int currentScore; //current score

	public Sprite[] chopping; //frame of chopping
	public AudioClip chop; //chopping audio

	// Use this for initialization
	void Start ()
	{
		score = GameObject.FindWithTag("score").GetComponent<UILabel>();
		// Prewarms nine inactive logs, three of each of the first three types.
		for(int i=0;i<3;i++)
		{
			for(int j =0;j<3;j++)
			{
				GameObject trunk = Instantiate(treeTrunk[i], transform.position, Quaternion.identity)as GameObject;
				treeTrunkPool.Add(trunk);
				trunk.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(controls.startingTrigger) //check gameover
		{
			score.gameObject.SetActive(true);

			if(Input.touchCount > 0) //check the initial touch and set player side
			{
				Touch screenTouch = Input.touches[0];
				// A touch exactly on the centre line changes neither side nor position.
				if(screenTouch.position.x < Screen.width/2)
				{
					leftSide = true;
					player.transform.localEulerAngles = new Vector3(0, 0, 0); //change the orientation of player
					player.transform.position = leftside.transform.position; //set player position 
				}
				else if (screenTouch.position.x > Screen.width/2)
				{
					leftSide = false;
					player.transform.localEulerAngles = new Vector3(0, 180, 0);
					player.transform.position = rightside.transform.position;
				}
			}
			if(Input.GetMouseButtonDown(0)) 
			{
				tapoff.SetActive(false); //remove the tap off box
				controls.once = true;
				audio.PlayOneShot(chop); //play the audio
				player.GetComponent<SpriteRenderer>().sprite = chopping[1]; //set chopping image for the player
				
				// The score label is parsed back, so it must always hold a plain integer.
				currentScore = int.Parse(score.text); 
				healthbar.barDisplay -=0.04f;  //set bar
				// The rate check uses the score before this tap, so it rises on taps made at 3, 6,
				// 9 and so on, never at 0.
				if(currentScore !=0 && currentScore % 3 == 0)
				{
						healthbar.offset +=0.03f;
				}
				// The score is incremented and written to the label in one step.
				score.text = "" + (currentScore = currentScore +1);//increase the current score

				InstantiateTreeTrunk(spawnerPosition.transform.position, Quaternion.identity); // allocate new log from the pool
				StartCoroutine(resetSprite());//reset the player image

			}
			if(Input.GetMouseButtonUp(0))
				player.GetComponent<SpriteRenderer>().sprite = chopping[0];
		}
		else //update highscore if needed when game over
		{
			score.gameObject.SetActive(false);
			// Runs every frame while not started, saving the best score and refreshing the game
			// over labels.
			if(PlayerPrefs.GetInt("highscore") < currentScore)
			{
				PlayerPrefs.SetInt("highscore",currentScore);
			}
			gameOverScore.text = "" + currentScore;
			highScore.text = "" + PlayerPrefs.GetInt("highscore");
		}

	}

	//boiler plate code for watting for few seconds
	IEnumerator resetSprite()
	{
		yield return new WaitForSeconds(0.1f);
		player.GetComponent<SpriteRenderer>().sprite = chopping[0];
	}
}
