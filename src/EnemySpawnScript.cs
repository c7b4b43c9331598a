/*
 * Marks a random point within one unit of the player with a Crack object, then one second later
 * spawns an Enemy_Arm at that crack's position.
 */
using UnityEngine;

public class EnemySpawnScript : MonoBehaviour {
	
	GameObject crack;
	public Quaternion NoRotation2D{
		get {
			return Quaternion.LookRotation(new Vector3(0,0, -1), new Vector3(0,1,0));
				}
	}
	
	// Use this for initialization
	void Start () {
		SpawnCrack();
	}
	void SpawnCrack(){
		GameObject crackPrefab = Resources.Load<GameObject>("Crack");
		GameObject player = GameObject.Find("Player");
		Vector3 crackOffset = Random.insideUnitCircle;
		Vector3 crackPosition = player.transform.position+crackOffset;
		// This is kept in the field because SpawnEnemy reads its position once the Invoke fires.
		crack=(GameObject)Instantiate(crackPrefab, crackPosition, NoRotation2D);
		Invoke("SpawnEnemy", 1f);
	}
	// Update is called once per frame
	void Update () {
	
	}
	void SpawnEnemy(){
		GameObject enemyPrefab = Resources.Load<GameObject>("Enemy_Arm");
		Instantiate(enemyPrefab, crack.transform.position, NoRotation2D);
	}
}
