using UnityEngine;

public class CollisionTest1 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Collisions with this object trigger nothing here.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		
	}
}
