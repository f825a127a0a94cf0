using UnityEngine;

public class ryuusei : MonoBehaviour {
	public GameObject PL;
	// Use this for initialization
	void Start () {
		PL = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the player at a fixed offset only while flag 85 is set.
		if(Game.game_flag[85]==1){
			transform.position = new Vector3(-19.3f,12.2f,3.2f) + PL.transform.position;
		}
	}
}
