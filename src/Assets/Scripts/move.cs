/*
 * Aims the object at track each frame and moves it there at a speed that rises with the number
 * shown in the score text.
 */
using UnityEngine;
using UnityEngine.UI;
public class move : MonoBehaviour {
	public GameObject score ; 
	public GameObject track ;
	private float movespeed = .3f;
	// Use this for initialization
	void Start () {
		transform.LookAt(track.transform);
	
	}
	
	// Update is called once per frame
	void Update () {
	transform.LookAt(track.transform);
		// Tiers are tested in ascending order, so the highest reached wins; for example, a score
		// of 45 gives 0.7. Below 10 the speed stays 0.3, and it never drops because the field
		// keeps its last value.
		if(int.Parse(score.GetComponent<Text> ().text) >= 10 )
			movespeed =.4f; 
		if(int.Parse(score.GetComponent<Text> ().text) >= 20 )
			movespeed =.5f;
		if(int.Parse(score.GetComponent<Text> ().text) >= 30 )
			movespeed =.6f;
		if(int.Parse(score.GetComponent<Text> ().text) >= 40 )
			movespeed =.7f;
		if(int.Parse(score.GetComponent<Text> ().text) >= 55 )
				movespeed =.8f;
		if(int.Parse(score.GetComponent<Text> ().text) >= 70 )
				movespeed =.9f;
		float step = movespeed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, track.transform.position , step);
	}
}
