using UnityEngine;
using UnityEngine.UI;
public class score : MonoBehaviour {
	public GameObject scores;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
						// Mirrors the other text each frame with a "Score: " prefix.
						GetComponent<Text> ().text ="Score: "+scores.GetComponent<Text> ().text ;
	}
}
