using UnityEngine;

/// <summary>
/// Once flag 85 is set, this object follows the player at a fixed offset.
/// </summary>
public class hosituizui : MonoBehaviour {

	// Use this for initialization
	public GameObject PL;
	void Start () {
		PL=GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.game_flag[85]==1){
			transform.position=new Vector3(-15,13,13)+PL.transform.position;
		}
	}
}
