using UnityEngine;

public class shoot : MonoBehaviour {
	public GameObject bullet ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	GameObject ins = Instantiate (bullet);
	ins.transform.position = transform.position + transform.forward ;
	Rigidbody rigidbody = ins.GetComponent<Rigidbody>();
	rigidbody.velocity = transform.forward * 40;
	}
}
