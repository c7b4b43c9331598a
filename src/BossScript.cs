using UnityEngine;

/// <summary>
/// BossSpawnScript attaches this to its copy of the enemy prefab at start.
/// </summary>
public class BossScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy(){
	}
}
