using UnityEngine;

public class tosyositu : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Entering this trigger sets story flag 56. Re-entering only sets it to 1 again.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Player"){
			Game.game_flag[56] = 1;
		}
	}
}
