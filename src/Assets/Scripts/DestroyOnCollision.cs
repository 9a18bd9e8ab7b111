using UnityEngine;

public class DestroyOnCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Removes this object on its first collision with anything, whatever the tag.
	/// </summary>
	void OnCollisionEnter(Collision col){
		Destroy(gameObject);
	}
}
