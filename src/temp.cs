using UnityEngine;

public class temp : MonoBehaviour {
	public string mode;

	public GameObject left, right;

	public GameObject player;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnMouseDown()
	{
		// Any mode other than exactly "left" moves the player to the right position.
		if(mode == "left")
			player.transform.position= left.transform.position;
		else
			player.transform.position = right.transform.position;

	}
}
