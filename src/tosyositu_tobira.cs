using UnityEngine;

public class tosyositu_tobira : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Entering this trigger sets story flag 60.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[60] = 1;
		}
	}
}
