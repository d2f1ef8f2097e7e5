using UnityEngine;

public class remover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Alpha is reset to opaque before the object is disabled, so a pooled log starts visible
		// when reused.
		Color color = col.renderer.material.color;
		color.a = 1.0f;
		col.gameObject.renderer.material.color = color;
		col.gameObject.SetActive(false);
	}
}
