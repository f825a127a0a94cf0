using UnityEngine;

/// <summary>
/// Trigger zone that keeps flag 83 at 1 only while the player is inside it.
/// </summary>
public class hashi_syuuten : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[83]=1;
		}
	}
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag=="Player"){
		}
	}
	/// <summary>
	/// Leaving clears the flag, so it tracks presence rather than a one-time visit.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[83]=0;
		}
	}
}
