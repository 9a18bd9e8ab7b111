/*
 * Toggles the pause screen from a UI call. Pausing freezes scaled time and all audio; the next
 * call restores both.
 */
using UnityEngine;

public class pause : MonoBehaviour {
	public bool paused ; 
	public GameObject PauseScreen;
	// Use this for initialization
	void Start () {
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void pausing(){
		
		if (paused) {
						PauseScreen.SetActive(false);
						paused = false;
				} else {
						PauseScreen.SetActive(true);
						paused = true;
				}

		
		if (paused) {
			Time.timeScale = 0;
			AudioListener.pause = true; 
		} else if (paused == false) {
			Time.timeScale = 1;
			AudioListener.pause = false; 
		} 
	}

}
