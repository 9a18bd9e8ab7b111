using UnityEngine;
using UnityEngine.UI;
public class win : MonoBehaviour {
	public GameObject text ; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Bullet") {
			// A bullet adds 1 to the shown score and 1 saved coin. The text must parse as an
			// integer.
			text.GetComponent<Text>().text = (int.Parse(text.GetComponent<Text>().text)+1).ToString();
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+1);
			PlayerPrefs.Save();
			Destroy(other.gameObject);
			Destroy(gameObject);
				}
	}
}
