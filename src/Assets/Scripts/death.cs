/*
 * Gives an enemy a hit count from the saved upgrade level and removes one for each Bullet
 * collision, playing a particle effect. At zero it adds one to the score text, stores a new high
 * score, plays a sound and destroys itself and that bullet.
 */
using UnityEngine;
using UnityEngine.UI;
public class death : MonoBehaviour {
	public GameObject text;
	public GameObject sound;
	public GameObject fx;
	private int health = 8;
	// Use this for initialization
	void Start () {
		// Levels 2, 3, 4 and 5 give 7, 5, 4 and 2 hits; any other level, including the default 0,
		// keeps 8.
		if (PlayerPrefs.GetInt ("level") == 2)

			health = 7;

		if (PlayerPrefs.GetInt ("level") == 3)

			health = 5;

		if (PlayerPrefs.GetInt ("level") == 4)

			health = 4;
	
	if (PlayerPrefs.GetInt ("level") == 5)

			health = 2;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void  OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "Bullet") {
			
			Vector3 pos1 = fx.transform.position;
			pos1.Set(transform.position.x, transform.position.y, transform.position.z);
			fx.GetComponent<ParticleSystem>().Play();
			Debug.Log("xx");
			health-- ;
			if (health == 0) {
								int score= int.Parse(text.GetComponent<Text>().text)+1;
								text.GetComponent<Text>().text = score.ToString ();
				if(score> PlayerPrefs.GetInt("score")){
				PlayerPrefs.SetInt("score",score);
				PlayerPrefs.Save();
				}
				sound.GetComponent<AudioSource> ().Play ();
								Destroy (gameObject);

								Destroy (col.gameObject);
						}
				}
		}
}
