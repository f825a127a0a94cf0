/*
 * Shows and poses a scene object while any of one group of game flags is set, and moves it below
 * the scene and hides it while any of a second group is set. Clicking it from close range starts a
 * conversation. A click counts only in game mode 1, within 1.5 units of the Player-tagged object,
 * and when the WEclick hit test on the Touchyou object passes. It then switches to mode 2 and
 * loads an entry from "04usagi" chosen by the active flag. Each later frame advances
 * Game.conver.kaiwa until it returns false, which restores mode 1 and sets the flag the
 * conversation reports.
 */
using UnityEngine;

public class usagi : MonoBehaviour {

	public bool isConv;
	public GameObject PL;
	public WEclick wec;
	void Start (){
	
		PL = GameObject.FindGameObjectWithTag("Player");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
	}
	void Update (){

		if(Game.game_flag[1] == 1 ||
		   Game.game_flag[9] == 1 ||
		   Game.game_flag[12] == 1 ||
		   Game.game_flag[15] == 1 ||
		   Game.game_flag[18] == 1 ||
		   Game.game_flag[21] == 1){
			
			transform.position = new Vector3(2.6f, 0.63f, -5.89f);
			transform.rotation = Quaternion.Euler(270, 276, 0);
			renderer.enabled = true;
		}
		// This check runs after the show block, so when flags from both groups are set the object
		// ends hidden at y -4.9.
		if(Game.game_flag[24] == 1 ||
		   Game.game_flag[25] == 1 ||
		   Game.game_flag[27] == 1 ||
		   Game.game_flag[30] == 1 ||
		   Game.game_flag[34] == 1){
			
			transform.position = new Vector3(2.6f, -4.9f, -5.89f);
			renderer.enabled = false;
		}


		// The !isConv test and the mode check both block a second start, since a start sets mode 2
		// and isConv.
		if(Input.GetMouseButtonDown(0) &&
		   Vector3.Distance(PL.transform.position, transform.position) < 1.5f &&
		   Game.game_mode == 1 &&
		   wec.isHit(gameObject, Input.mousePosition) &&
		   !isConv){

			Game.game_mode = 2;

			if(Game.game_flag[1] == 1){
				Game.conver.read("04usagi", 5, 1);
			}

			if(Game.game_flag[9] == 1){
				// Integer Random.Range excludes its upper bound, so c is 0 to 3 and each of the
				// four entries has a 1 in 4 chance.
				int c = Random.Range(0, 4);
				if(c == 0){
					Game.conver.read("04usagi", 2, 1);
				}
				if(c == 1){
					Game.conver.read("04usagi", 3, 1);
				}
				if(c == 2){
					Game.conver.read("04usagi", 9, 1);
				}
				if(c == 3){
					Game.conver.read("04usagi", 10, 1);
				}
			}

			if(Game.game_flag[12] == 1){
				int c = Random.Range(0, 4);
				if(c == 0){
					Game.conver.read("04usagi", 2, 1);
				}
				if(c == 1){
					Game.conver.read("04usagi", 3, 1);
				}
				if(c == 2){
					Game.conver.read("04usagi", 9, 1);
				}
				if(c == 3){
					Game.conver.read("04usagi", 10, 1);
				}
			}

			if(Game.game_flag[15] == 1){
				// c runs 0 to 11, so entry 6 has a 6 in 12 chance and entries 2, 3 and 9 have 2 in
				// 12 each.
				int c = Random.Range(0, 12);
				if(c >= 0 && c <= 5){
					Game.conver.read("04usagi", 6, 1);
				}
				if(c == 6 || c == 7){
					Game.conver.read("04usagi", 2, 1);
				}
				if(c == 8 || c == 9){
					Game.conver.read("04usagi", 3, 1);
				}
				if(c == 10 || c == 11){
					Game.conver.read("04usagi", 9, 1);
				}
			}

			if(Game.game_flag[18] == 1){
				int c = Random.Range(0, 4);
				if(c == 0){
					Game.conver.read("04usagi", 2, 1);
				}
				if(c == 1){
					Game.conver.read("04usagi", 3, 1);
				}
				if(c == 2){
					Game.conver.read("04usagi", 9, 1);
				}
				if(c == 3){
					Game.conver.read("04usagi", 10, 1);
				}
			}

			if(Game.game_flag[21] == 1){
				int c = Random.Range(0, 4);
				if(c == 0){
					Game.conver.read("04usagi", 2, 1);
				}
				if(c == 1){
					Game.conver.read("04usagi", 3, 1);
				}
				if(c == 2){
					Game.conver.read("04usagi", 9, 1);
				}
				if(c == 3){
					Game.conver.read("04usagi", 10, 1);
				}
			}

			// Set after the read calls so the block below starts advancing the loaded dialogue in
			// this same frame.
			isConv = true;
		}

		if(isConv){
			Game.conver.chara.guiTexture.texture = Game.sirousagi;
			isConv = Game.conver.kaiwa();
			if(!isConv){
				Game.game_mode = 1;
				// A reported flag of 0 sets nothing; a reported 26, say, sets game_flag[26] to 1.
				if(Game.conver.flag != 0){
					Game.game_flag[Game.conver.flag] = 1;
				}
			}
		}
	}

}
