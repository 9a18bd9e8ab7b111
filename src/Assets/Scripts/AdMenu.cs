/*
 * Plays a Unity Ads rewarded video and, when it is watched to the end, adds 10 to the coin total
 * kept in PlayerPrefs. The other public methods each load one scene by name: Main, UPgrade, First
 * or About.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class AdMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	
	}

	public void reward() {
	
	}


	public void ShowRewardedAd()
	{
		string zoneId = "rewardedVideo";
		if (string.IsNullOrEmpty(zoneId))
			zoneId = null;

		 
		 ShowOptions options = new ShowOptions();
		 options.resultCallback = HandleShowResult;
		 
		 Advertisement.Show(zoneId, options);
	}
	
	 private void HandleShowResult (ShowResult result)
	 {
		 switch(result)
		 {
		 case ShowResult.Finished:
			 Debug.Log ("The ad was successfully shown.");
			 // A missing coins key reads as 0, so the first finished ad leaves 10 coins. A skipped
			 // or failed ad changes nothing.
			 PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+10);
			 break;
		 case ShowResult.Skipped:
			 Debug.Log ("The ad was skipped before reaching the end.");
			 break;
		 case ShowResult.Failed:
			 Debug.LogError ("The ad failed to be shown.");
			 break;
		 }
	 }
	public void GoToMain(){
				Application.LoadLevel ("Main");
		}
	public void upgrades(){
				Application.LoadLevel ("UPgrade");
		}
	public void OpenFirstScene(){
				Application.LoadLevel ("First");
		}
	public void About(){
				Application.LoadLevel ("About");
		}	
}
