/*
 * Turns the object toward the spot where the first touch lands on a horizontal plane through it.
 * While touching, it fires an audible bullet on every fifth counted frame.
 */
using UnityEngine;
public class click : MonoBehaviour {
	private float camRayLength = 100f;   
	private float th;
	private int floorMask;
	public GameObject bullet;
	private int touchedFrames ;
	private float baseAngle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Plane playerPlane = new Plane (Vector3.up, transform.position);
		
		if (Input.touchCount > 0) 
		{
			Ray camRay = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
			float hitDist = 0.0f;
			
			// A ray parallel to the plane misses, so that frame neither turns nor counts toward
			// firing.
			if (playerPlane.Raycast (camRay, out hitDist)) 
			{
				Vector3 targetPoint = camRay.GetPoint (hitDist);
				Quaternion targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 5f * Time.deltaTime);
				// touchedFrames starts at 0 and is never reset, so the first hit frame fires, then
				// frames 5, 10 and so on across all touches. Each bullet starts 1.2 units ahead at
				// speed 30.
				if(touchedFrames%5==0)
				{
				GetComponent<AudioSource>().Play();
					GameObject ins = Instantiate (bullet);
					ins.transform.position = transform.position + transform.forward* 1.2f;
					ins.transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 10f*Time.deltaTime);
					ins.GetComponent<Rigidbody>().velocity = transform.forward * 30;
				}
				touchedFrames++;
			}
		}

		
}
				void Turning()
		{
		}
}
