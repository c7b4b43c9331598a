using UnityEngine;

public class PlayerScript : MonoBehaviour {
	public float Speed = 10.0f;
	public float TurnSpeed = 1.0f;
	public float FireDelay = .1f;
	float fireAccumulator;
	public float HitTorque;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		fireAccumulator+= Time.deltaTime;
		// Holding Space fires at most once per FireDelay; the default 0.1 gives about ten shots a
		// second.
		if (Input.GetKey(KeyCode.Space)&&fireAccumulator>FireDelay){
			GameObject projectilePrefab = (GameObject)Resources.Load("ProjectileMover");
			// The shot starts half a unit ahead along the ship's facing.
			Instantiate(projectilePrefab, transform.position+ (transform.up.normalized*.5f), transform.rotation);
			fireAccumulator=0;
		}
		// Velocity is set outright; with neither key held it is left unchanged.
		if (Input.GetKey(KeyCode.W)){
			//Step Forward
			rigidbody2D.velocity = transform.up * Speed;
			
		}else if (Input.GetKey(KeyCode.S)){
			//Step back
			rigidbody2D.velocity = transform.up  * -Speed;
			
		}
		// Turning adds torque, so spin builds while a key is held.
		if (Input.GetKey(KeyCode.A)){
			//Turn Left
			rigidbody2D.AddTorque(-TurnSpeed);

		}else if (Input.GetKey(KeyCode.D)){
			//Turn Right
			rigidbody2D.AddTorque(TurnSpeed);
		}
	}
	/// <summary>
	/// A hit spins the ship by HitTorque instead of reducing health.
	/// </summary>
	void TakeDamage(){
		rigidbody2D.AddTorque(HitTorque);
	}
	// Sent by the wall (BounceLeft).
	void MoveLeft(){
		rigidbody2D.velocity = new Vector2(-Speed, 0);
	}
}
