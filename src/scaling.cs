using UnityEngine;

public class scaling : MonoBehaviour 
{
	Transform myTrans;
	float widthHeightRatio;	// It is the ratio of width and height, to make gameobject
	public Vector2 scaleOnRatio1 = new Vector2(0.1f,0.1f);	//  Sprite's size according to the ration can be set form the inspector
	
	// Use this for initialization
	void Start () 
	{
		// Transform is cached once here, so SetScale relies on Start having run first.
		myTrans = transform;	// Save transform's random access memory by getting it once and the referencing it
		SetScale();		// Setting the calling
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void SetScale()		// Setting the game object according to resolution's ratio
	{
		widthHeightRatio = (float)Screen.width/Screen.height;		// Ratio is the ratio of width and the height of the device
		// Only x is multiplied by the aspect ratio; at 16:9 the default 0.1 becomes about 0.178
		// while y stays 0.1.
		myTrans.localScale = new Vector3 (scaleOnRatio1.x * widthHeightRatio, scaleOnRatio1.y, 1f);
	}
}
