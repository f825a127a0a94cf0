/*
 * Same click-to-talk flow as the other conversation objects, but with conversation 21 of
 * "03sonota": a click near the player in game_mode 1 sets game_mode 2, pages advance through
 * kaiwa, and at the end game_mode returns to 1 and the conversation's nonzero flag is set.
 */
using UnityEngine;

public class hairenai : MonoBehaviour {
	
	// Use this for initialization
	public bool isConv;
	public GameObject PL;
	public WEclick wec;
	
	void Start () {
		PL=GameObject.FindGameObjectWithTag("Player");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) && Vector3.Distance(PL.transform.position,transform.position)<1.5f && Game.game_mode==1 && wec.isHit(this.gameObject,Input.mousePosition) && isConv==false) {
			Game.game_mode=2;
			Game.conver.read("03sonota",21,1);
			isConv=true;
		}
		if(isConv==true){
			// Character 0 shows an empty portrait, and 1 and 2 show the two speaker textures; any
			// other value leaves the previous texture in place.
			switch(Game.conver.Conv[Game.conver.pagecount].character){
			case 0:
				Game.conver.chara.guiTexture.texture=Game.nonetex;
				break;
			case 1:
				Game.conver.chara.guiTexture.texture=Game.syoujo;
				break;
			case 2:
				Game.conver.chara.guiTexture.texture=Game.sirousagi;
				break;
			}
			isConv=Game.conver.kaiwa();
			if(isConv==false){
				Game.game_mode=1;
				if(Game.conver.flag!=0){
					Game.game_flag[Game.conver.flag]=1;
				}
			}
		}
	}
}
