using UnityEngine;

/// <summary>
/// The sky spins only while flag 85 is set.
/// </summary>
public class hosizora_eve : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.game_flag[85]==1){
			transform.Rotate(0f,0.03f,0f);
		}
	}
}
