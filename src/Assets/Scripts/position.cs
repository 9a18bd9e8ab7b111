/*
 * At start, places the object 5 units in front of the main camera, under the screen's bottom-left
 * corner.
 */
using UnityEngine;

public class position : MonoBehaviour {
	private float x, y ;
	private float offset ;
	private float theRatio ;
	private float marginFactor ;
	// Use this for initialization
	void Start () {
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0,0,5));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FindingRatio () {
		x = Screen.width;
		y = Screen.height;
		// Width over height; for example, 1920 by 1080 gives about 1.78.
		theRatio = x / y;
	}

	void Reposition () {
		Vector3 temp = gameObject.transform.position;
		temp.Set ((offset - theRatio)*marginFactor,transform.position.y,transform.position.z);
	}
}
