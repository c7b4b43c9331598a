/*
 * Fires a projectile at the object named "Player" each time its timer passes FireDelay. It also
 * tracks Health, which is shown on a child TextMesh and drops by one for each TakeDamage message
 * until the object is destroyed.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public float FireDelay;
	public int Health;
	float _timeAccumulator;
	// Use this for initialization
	void Start(){
		// A random start between 0 and 1 staggers the first shots when several enemies appear
		// together.
		_timeAccumulator = Random.Range(0f,1f);
		ShowHealth();
	}
	// Update is called once per frame
	void Update () {
		_timeAccumulator+=Time.deltaTime;
		if (_timeAccumulator>FireDelay){
			_timeAccumulator = 0;
			ShootAtPlayer();
		}
	}
	void ShootAtPlayer(){
		GameObject player = GameObject.Find("Player");
		Vector2 velocity = player.transform.position - transform.position;
		velocity+=Random.insideUnitCircle;
		Vector2 position = transform.position;
		// The shot spawns 1.5 units out along the jittered aim and is rotated so that its local up
		// points along that aim.
		position+=velocity.normalized*1.5f;
		Quaternion rotation = Quaternion.LookRotation(Vector3.forward, velocity);
		GameObject projectilePrefab = (GameObject)Resources.Load("ProjectileMover");
		Instantiate(projectilePrefab, position, rotation);

	}
	void TakeDamage(){
		Health--;
		if (Health<=0){
			Destroy(gameObject);
		}else{
			ShowHealth();
		}
	}
	void ShowHealth(){
		TextMesh text = GetComponentInChildren<TextMesh>();
		text.text = Health.ToString();
	}
}
