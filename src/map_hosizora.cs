using UnityEngine;

/// <summary>
/// Slowly spins the map sky around its z axis.
/// </summary>
public class map_hosizora : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0f,0f,0.01f);
	}
}
