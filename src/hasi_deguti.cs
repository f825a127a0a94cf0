using UnityEngine;

/// <summary>
/// Entering sets flag 79 permanently and flag 84 only while the player remains inside.
/// </summary>
public class hasi_deguti : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[79]=1;
			Game.game_flag[84]=1;
		}
	}
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag=="Player"){
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[84]=0;
		}
	}
}
