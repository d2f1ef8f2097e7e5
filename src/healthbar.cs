using UnityEngine;

public class healthbar : MonoBehaviour
{
	/// <summary>
	/// Shared fill fraction of the bar, clamped to 0..1; reaching 1 ends the game, so taps push it
	/// down.
	/// </summary>
	public static float barDisplay; //current progress

	/// <summary>
	/// Screen sizes are read when the component is created, so later resolution changes do not move
	/// the bar.
	/// </summary>
	Vector2 pos = new Vector2(Screen.width/2.2f - (Screen.height/5f/1.5f), Screen.height/5); //position of thie bar equally positioned on all devices
	Vector2 size = new Vector2(Screen.width/2,Screen.height*0.07f); //size of the bar

	/// <summary>
	/// Growth rate of the bar per step; taps raise it, so the drain speeds up as the score grows.
	/// </summary>
	public static float offset = 0.4f; //offset of the bar depends for taking key presses

	public Texture2D progressBarEmpty; //empty bar card
	public Texture2D progressBarFull; //full bar card

	public float tempalltimer;
	public float timer; //used to increase the current bar progress
	public static bool gameover; //controlled the flow of the game
	public UILabel gameOverScore; //the game label which display score
	public UILabel highScore; //the game label display high score

	public static bool timeOut; //check bar act
	// Use this for initialization
	void Start ()
	{
		barDisplay = 0.5f; //starting value 
	}

	//we decrease the timer by using current offset
	void Update()
	{
		if (gameover)
		{
			// Clearing this stops the bar from advancing again while game over stays set.
			controls.once = false;   //used for deciding wether player will play
			if(PlayerPrefs.GetInt("highscore") < transforming.currentScore) //update highscore if needed
			{
				PlayerPrefs.SetInt("highscore",transforming.currentScore);
			}
			Debug.Log("" + gameOverScore.text);
			gameOverScore.text = "" + transforming.currentScore;
			highScore.text = "" + PlayerPrefs.GetInt("highscore");
		}
		if(controls.once && controls.startingTrigger)
		{
			// Growth is applied only after more than 0.1 s has accumulated, using that frame's
			// delta, so the rate depends on frame timing.
			timer+=Time.deltaTime;
			if (timer > 0.1f) 
			{
				timer = 0f;
				barDisplay = barDisplay + Time.deltaTime* offset;
			}

			// Taps subtract directly from the shared value, which can push it below zero before
			// this clamp.
			if(barDisplay < 0)  //see if bar goes inside negative then reset
			{
				barDisplay = 0;
			}
			
			// A full bar ends the game; it is pinned to 1 so the drawn fill never exceeds the
			// empty card.
			if(barDisplay >= 1) //see if bar goes full then game over
			{	
				gameover = true;
				barDisplay = 1;
				timeOut = true;
			}
		}
	}
	//to design bars on ui
	void OnGUI()
	{
		if(controls.startingTrigger)
		{
			GUI.BeginGroup(new Rect(pos.x, pos.y, size.x, size.y)); //to begin life of the bar

			GUI.DrawTexture(new Rect(0,0 , size.x, size.y), progressBarEmpty, ScaleMode.StretchToFill); //to draw empty bar

			// The inner group clips the full texture to the filled fraction; with 0.5 on a 400 px
			// bar only 200 px show.
			GUI.BeginGroup(new Rect(0,0,size.x * barDisplay, size.y)); //to draw full bar accordingly
			GUI.DrawTexture(new Rect(0,0,size.x,size.y),progressBarFull,ScaleMode.StretchToFill);
			GUI.EndGroup(); // to end the current life and current gui of bars

			GUI.EndGroup(); // to end the current life and current gui of bars
		}


	}

	// to rate us using link and yearning application rate
	void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.timberwood");
	}
}
