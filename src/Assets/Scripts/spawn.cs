/*
 * Keeps enemy numbers near a target that grows with the score. Each frame it counts Enemy-tagged
 * objects, and while the count differs from the target it schedules spawnEnemy one second later.
 */
using UnityEngine;
using UnityEngine.UI;
public class spawn : MonoBehaviour {
	public GameObject[] enemies;
	public GameObject[] pos;
	public GameObject look;
	public GameObject score;//score object
	public int amount;
	private Vector3 spawnPoint;
	private int number;
	// Use this for initialization
	void Start () {
		number = 5 ;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Exact matches only, but number keeps its value, so once the score passes 15 the target
		// stays at least 6.
		if(int.Parse(score.GetComponent<Text> ().text) == 15 )
			number =6; 
		if(int.Parse(score.GetComponent<Text> ().text) == 30 )
			number =7;
		if(int.Parse(score.GetComponent<Text> ().text) == 40 )
			number =8;
		if(int.Parse(score.GetComponent<Text> ().text) == 50 )
			number =9;
		if(int.Parse(score.GetComponent<Text> ().text) == 65 )
			number =10;
		// spawn enemy
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		amount = enemies.Length;
		if(amount != number)
		InvokeRepeating("spawnEnemy",1.0f,10.0f);
		
	}
	
	/// <summary>
	/// Clones a random live enemy at a random pos marker; Random.Range excludes the upper bound.
	/// With no enemies present nothing spawns. CancelInvoke clears every repeat scheduled by
	/// Update, so each batch yields one spawn.
	/// </summary>
	void spawnEnemy () {
		int enemyPos = Random.Range(0, pos.Length);
		spawnPoint = pos[enemyPos].transform.position;
		int enemyIndex = Random.Range(0, enemies.Length);
		if(enemies.Length > 0)
			Instantiate(enemies [enemyIndex], spawnPoint, Quaternion.identity);
		CancelInvoke();
	}
}
