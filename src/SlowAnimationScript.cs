using UnityEngine;

public class SlowAnimationScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Plays the clip named Crack at half speed; the clip must exist.
		animation["Crack"].speed = .5f;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
