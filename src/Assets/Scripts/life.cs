using UnityEngine;

public class life : MonoBehaviour {
	public GameObject gameover;
	public GameObject PlayerObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		// Contact with an Enemy shows game over and hides the player.
		if (col.gameObject.tag == "Enemy") {
			gameover.SetActive(true);
			PlayerObject.SetActive(false);
			Destroy(gameObject);
				}
		}
}
