/*
 * Shows and sells upgrades. Each frame it sets the button sprite and price label from the saved
 * level. upgarde spends saved coins to raise the level by one step and saves PlayerPrefs after
 * each purchase. death reads the same level key to set enemy hit counts.
 */
using UnityEngine;
using UnityEngine.UI;
public class up : MonoBehaviour {
	public Sprite Level2Sprite , Level3Sprite , Level4Sprite ,Level5Sprite ;
	public GameObject text ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Levels outside 2 to 5 leave the sprite and label as set in the scene.
		if (PlayerPrefs.GetInt ("level") == 2) {
				
						GetComponent<Image>().sprite = Level2Sprite;
						text.GetComponent<Text> ().text = "Upgarde 250 ";
				}

		if (PlayerPrefs.GetInt ("level") == 3) {
			
			GetComponent<Image>().sprite = Level3Sprite;
			text.GetComponent<Text> ().text = "Upgarde 500 ";
		}

		if (PlayerPrefs.GetInt ("level") == 4) {
			
			GetComponent<Image>().sprite = Level4Sprite;
			text.GetComponent<Text> ().text = "Upgarde 1000 ";
		}
		if (PlayerPrefs.GetInt ("level") == 5) {
			
			GetComponent<Image>().sprite = Level5Sprite;
			text.GetComponent<Text> ().text = "No More Upgardes";
		}

	}

	public void upgarde(){
		// Checks run from the highest level down, so one call raises the level at most one step.
		// For example, level 3 with 2000 coins becomes level 4 with 1500 coins; the level 4 check
		// has already run, so the next upgrade waits for another call.
		if ((PlayerPrefs.GetInt("level") == 4) && (PlayerPrefs.GetInt("coins") >= 1000)) {
						PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 1000);
						GetComponent<Image> ().sprite = Level5Sprite;
						PlayerPrefs.SetInt ("level", 5);
						PlayerPrefs.Save ();
				}

		if ((PlayerPrefs.GetInt("level") == 3) && (PlayerPrefs.GetInt("coins") >= 500)) {
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-500);
			GetComponent<Image>().sprite = Level4Sprite;
			PlayerPrefs.SetInt("level",4);
			PlayerPrefs.Save();
		}
		if ((PlayerPrefs.GetInt("level") == 2)&&(PlayerPrefs.GetInt("coins") >= 250)) {
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-250);
			GetComponent<Image> ().sprite = Level3Sprite;
			PlayerPrefs.SetInt("level",3);
			PlayerPrefs.Save();
		}
		// A level below 1, such as 0 when no level key is stored, costs 100 and goes straight to
		// 2. Level 1 matches no check.
		if (( PlayerPrefs.GetInt("level") < 1) && (PlayerPrefs.GetInt("coins") >= 100)) {
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-100);
			GetComponent<Image>().sprite = Level2Sprite;
			PlayerPrefs.SetInt("level",2);
			PlayerPrefs.Save();
		}



		}
}
