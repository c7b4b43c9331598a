/*
 * Adds a force toward the object named "Player" every half second, jittered by a random unit
 * vector and reversed while the player is closer than one unit.
 */
using UnityEngine;

public class ChasePlayerRandomlyScript : MonoBehaviour {
	const float SAFE_DISTANCE = 1.0f;
	const float TURN_DELAY = 0.5f;
	float accumulator;
	public float speed;
	
	// Use this for initialization
	void Start () {
		HeadForPlayer();
	}
	
	// Update is called once per frame
	void Update () {
		accumulator+=Time.deltaTime;
		if (accumulator>TURN_DELAY){
			accumulator = 0;
			HeadForPlayer();
		}
	}
	void HeadForPlayer(){
		GameObject player = GameObject.Find("Player");
		Vector2 velocity = player.transform.position - transform.position;
		float safeDirection = (velocity.magnitude < SAFE_DISTANCE) ? -1f : 1f;
		// The jitter matters less with distance: at 5 units away, the random unit vector turns the
		// push by at most about 12 degrees.
		rigidbody2D.AddForce((velocity + Random.insideUnitCircle.normalized).normalized*speed*safeDirection);
	}
}
