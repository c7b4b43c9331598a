using UnityEngine;

/// <summary>
/// StartingHealth is an inspector field; this class defines no behaviour.
/// </summary>
public class UpdateHealth : MonoBehaviour {
	public int StartingHealth;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

}
