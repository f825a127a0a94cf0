/*
 * Places an object from game flags each frame. It first parks the object hidden at y -5, then each
 * set flag moves it to that flag's pose and shows it. Later checks override earlier ones, so flag
 * 16 decides the pose when several are set.
 */
using UnityEngine;

public class usagi_eve : MonoBehaviour {

	public bool isConv;
	public GameObject PL;
	public WEclick wec;
	void Start (){
		
		PL = GameObject.FindGameObjectWithTag("Player");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
	}
	void Update () {

		// This reset runs every frame, so the object stays hidden unless a flag below shows it
		// again.
		transform.position = new Vector3(0, -5, 0);
		renderer.enabled = false;

		if(Game.game_flag[25] == 1){
			
			transform.position = new Vector3(-101.1f, 8.33f, 81.95f);
			
			transform.rotation = Quaternion.Euler(270, 90, 0);
			renderer.enabled = true;

			// Clicks count only in game mode 4 and within 1.5 units, and a hit only sets flag 26;
			// no conversation starts here.
			if(Input.GetMouseButtonDown(0) && 
			   Vector3.Distance(PL.transform.position, transform.position) < 1.5f &&
			   Game.game_mode == 4 &&
			   wec.isHit(gameObject, Input.mousePosition)){
			
				Game.game_flag[26] = 1;

			}
		}

		if(Game.game_flag[29] == 1){
			
			transform.position = new Vector3(-0.16f, -0.03f, 1.35f);
			transform.rotation = Quaternion.Euler(-90, -180, 0);
			renderer.enabled = true;
		}

		if(Game.game_flag[37] == 1){
			
			transform.position = new Vector3(-0.16f, -0.03f, 1.35f);
			transform.rotation = Quaternion.Euler(-90, -180, 0);
			renderer.enabled = true;
		}

		if(Game.game_flag[16] == 1){
			
			transform.position = new Vector3(-0.56f, -0.1f, 2.04f);
			transform.rotation = Quaternion.Euler(358, 270, 246);
			renderer.enabled = true;
		}

	}
}
