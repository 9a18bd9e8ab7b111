using UnityEngine;
using UnityEngine.UI;
public class top : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Shows the saved best score; this is 0 when none has been saved.
	gameObject.GetComponent<Text>().text = "Top score = "+PlayerPrefs.GetInt("score").ToString() ;
	}
}
