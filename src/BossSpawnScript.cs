using UnityEngine;

public class BossSpawnScript : MonoBehaviour {
	public int BossHealth = 100;
	// Use this for initialization
	void Start () {
		// Reuses the ordinary enemy prefab as the boss and sets its health to BossHealth.
		GameObject boss = Resources.Load<GameObject>("Enemy_Arm");
		boss = (GameObject)Instantiate(boss, transform.position, transform.rotation);
		boss.GetComponent<EnemyScript>().Health=BossHealth;
		boss.AddComponent<BossScript>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
