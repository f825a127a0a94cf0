using UnityEngine;

/// <summary>
/// Empty component with empty lifecycle methods.
/// </summary>
public class nendbanner : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
