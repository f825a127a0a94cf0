/*
 * Starts conversation 10 of "03sonota" through Event.conver_eve when the object is clicked near
 * the player in game_mode 1. It then updates the speaker portrait and calls kaiwa each frame until
 * that returns false, and at the end restores game_mode 1 and sets the conversation's flag if it
 * is not 0.
 */
using UnityEngine;

public class hondana1 : MonoBehaviour {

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
		if (Input.GetMouseButtonDown(0) && Vector3.Distance(PL.transform.position,transform.position)<1.5f && Game.game_mode==1 && wec.isHit(this.gameObject,Input.mousePosition) && isConv==false) {
			Game.game_mode=2;
			Event.conver_eve.read("03sonota",10,1);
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
			// kaiwa is called every frame while the conversation runs, and its return value both
			// keeps and ends the loop.
			isConv=Event.conver_eve.kaiwa();
			if(isConv==false){
				Game.game_mode=1;
				if(Event.conver_eve.flag!=0){
					Game.game_flag[Event.conver_eve.flag]=1;
				}
			}
		}
	}
}
