using UnityEngine;

/// <summary>
/// Trigger zone that sets story flag 66 when the player enters.
/// </summary>
public class heya : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[66]=1;
		}
	}
}
