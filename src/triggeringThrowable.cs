using UnityEngine;

public class triggeringThrowable : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Intentionally empty; touching this trigger has no effect.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{

	}
}
