using UnityEngine;

public class BounceLeft : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Without DontRequireReceiver, a target lacking MoveLeft logs an error.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll){
		Debug.Log("collided");
		coll.gameObject.SendMessage("MoveLeft");
	}
}
