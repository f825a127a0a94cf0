using UnityEngine;

/// <summary>
/// Keeps this object at the player's position every frame.
/// </summary>
public class partic : MonoBehaviour {
	public GameObject PL;
	// Use this for initialization
	void Start () {
		PL = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = PL.transform.position;
	}
}
