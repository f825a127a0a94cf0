/*
 * Starts a conversation from Event.conver_eve chosen by game flags, and only while flag 16 is 0.
 * Flag 15 selects conversation 13 instead of 11, and flag 17 adds a read of 15 after that. At the
 * end, flag 15 set means it is cleared and flag 16 set, which blocks further clicks on this
 * object.
 */
using UnityEngine;

public class hondana2 : MonoBehaviour {

	// Use this for initialization
	public GameObject PL;
	public WEclick wec;
	public bool isConv;
	
	void Start () {
		PL=GameObject.FindGameObjectWithTag("Player");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) && Vector3.Distance(PL.transform.position,transform.position)<1.5f && Game.game_mode==1 && wec.isHit(this.gameObject,Input.mousePosition) && isConv==false && Game.game_flag[16]==0) {
			Game.game_mode=2;
			if(Game.game_flag[15]==0){
				Event.conver_eve.read("03sonota",11,1);
			}
			if(Game.game_flag[15]==1){
				Event.conver_eve.read("03sonota",13,1);
			}
			// This runs after the flag-15 checks, so with flag 17 set, read is called a second
			// time with 15.
			if(Game.game_flag[17]==1){
				Event.conver_eve.read("03sonota",15,1);
			}
			isConv=true;
		}
		if(isConv==true){
			switch(Event.conver_eve.Conv[Event.conver_eve.pagecount].character){
			case 0:
				Event.conver_eve.chara.guiTexture.texture=Game.nonetex;
				break;
			case 1:
				Event.conver_eve.chara.guiTexture.texture=Game.syoujo;
				break;
			case 2:
				Event.conver_eve.chara.guiTexture.texture=Game.sirousagi;
				break;
			}
			isConv=Event.conver_eve.kaiwa();
			if(isConv==false){
				if(Game.game_flag[15]==0){
					Game.game_mode=1;
					if(Event.conver_eve.flag!=0){
						Game.game_flag[Event.conver_eve.flag]=1;
					}
				}
				// In this branch game_mode is not set back to 1 here.
				if(Game.game_flag[15]==1){
					Game.game_flag[15]=0;
					Game.game_flag[16]=1;
					if(Event.conver_eve.flag!=0){
						Game.game_flag[Event.conver_eve.flag]=1;
					}
				}
			}
		}
	}
}
