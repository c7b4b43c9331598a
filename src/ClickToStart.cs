using UnityEngine;

public class ClickToStart : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Needs a collider on this object for clicks to register.
	/// </summary>
	void OnMouseDown() {
		Application.LoadLevel("ProtoLevel1");

	}
}
