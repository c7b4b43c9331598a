/*
 * Each frame it quits on Escape. Otherwise it adds an EnemySpawnScript every spawnDelay seconds
 * until enemiesBeforeBoss have been counted, then adds a BossSpawnScript once no Enemy-tagged
 * objects remain.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	public float spawnDelay;
	public int enemiesBeforeBoss;
	int enemiesSpawned;
	float spawnAccumulator;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}else{
			spawnAccumulator+=Time.deltaTime;
			if (enemiesSpawned<enemiesBeforeBoss){
				// With spawnDelay set to 2, spawns land near 2, 4 and 6 seconds.
				if(spawnAccumulator>spawnDelay){
					SpawnEnemy();
					spawnAccumulator=0;
				}
			}else if(GameObject.FindGameObjectsWithTag("Enemy").Length==0){
				SpawnBoss();
			}
		}
	}
	void SpawnEnemy(){
		gameObject.AddComponent<EnemySpawnScript>();
		enemiesSpawned++;
	}
	void SpawnBoss(){
		gameObject.AddComponent<BossSpawnScript>();
	}
}
