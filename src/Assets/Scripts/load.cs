/*
 * Draws a full-screen fade texture over everything with an alpha that moves toward 0 or 1. Start
 * clears pause state so the fade can run. ResetAndLoadFirst does the same before loading the First
 * scene.
 */
using UnityEngine;
using System.Collections;

public class load : MonoBehaviour {

	public Texture2D fadeout;
	public float speed=0.8f;
	int drawdepth=-1000;
	float alpha=1.0f;
	int fadeDirection = -1 ;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		FadeIn ();
	}
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Runs on each GUI event, so alpha shifts by speed per second of scaled time. At 0.8, a fade
	/// from 1 to 0 takes 1.25 seconds, and it stalls while timeScale is 0.
	/// </summary>
	void OnGUI(){
		alpha += fadeDirection * speed * Time.deltaTime ; 
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (GUI.color.r , GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawdepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeout);
	
	}
	
	public float BeginFade(int fade){
		fadeDirection = fade;
		return speed;
	}
	
	void OnLevelWasLoaded(){
		// Direction -1 lowers alpha, so the overlay becomes transparent after each load.
		BeginFade (-1);
	}
	
	public IEnumerator FadeIn () {
		float fadeTime = BeginFade(1);
		yield return new WaitForSeconds (fadeTime);

	}

	public void ResetAndLoadFirst(){
		Time.timeScale = 1;
				AudioListener.pause = false;
				Application.LoadLevel ("First");
		}

}
