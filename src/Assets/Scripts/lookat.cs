using UnityEngine;

public class lookat : MonoBehaviour {

	public GameObject main ;

	// Use this for initialization
	void Start () {
		// Faces main once at start; later movement is not followed.
		gameObject.transform.LookAt(main.transform);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
