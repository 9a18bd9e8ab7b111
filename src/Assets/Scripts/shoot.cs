using UnityEngine;

public class shoot : MonoBehaviour {
	public GameObject bullet ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Spawns one bullet every frame, one unit ahead, at speed 40.
	GameObject ins = Instantiate (bullet);
	ins.transform.position = transform.position + transform.forward ;
	ins.GetComponent<Rigidbody>().velocity = transform.forward * 40;
	}
}
