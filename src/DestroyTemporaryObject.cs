using UnityEngine;

public class DestroyTemporaryObject : MonoBehaviour {
	const float OBJECT_LIFETIME = 10.0f;
	
	// Use this for initialization
	void Awake () {
		// Runs in Awake, so the ten-second lifetime starts at instantiation.
		Destroy(gameObject, OBJECT_LIFETIME);
	}
	
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
