/*
 * Counts the Coin-tagged objects each frame. While there are not exactly 2, it schedules spawnCoin
 * after 20 seconds. That clones a random existing coin at a random pos marker, then cancels every
 * pending invoke on this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpawnCoins : MonoBehaviour {
	public GameObject[] enemies;
	public GameObject[] pos;
	public GameObject look;
	public GameObject score;//score object
	public int amount;
	private Vector3 spawnPoint;
	private int number;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		enemies = GameObject.FindGameObjectsWithTag("Coin");
		amount = enemies.Length;
		if(amount != 2)
			InvokeRepeating("spawnCoin",20.0f,10.0f);
		
	}
	
	void spawnCoin () {
		int coinPos = Random.Range(0, pos.Length);
		spawnPoint = pos[coinPos].transform.position;
		int coinIndex = Random.Range(0, enemies.Length);
		if(enemies.Length > 0)
			Instantiate(enemies [coinIndex], spawnPoint, Quaternion.identity);
		CancelInvoke();
	}
}
