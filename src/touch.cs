/*
 * Maps touches on the eight on-screen buttons to Game.idou_state and Game.rotate_state, with no
 * game_mode check and no mouse input. Buttons 0 to 3 give idou_state 1 to 4, and buttons 4 to 7
 * give rotate_state 1 to 4. For example, a touch on btn[6] gives rotate_state 3. Any touch that
 * ends clears both states.
 */
using UnityEngine;

public class touch : MonoBehaviour {

	public Vector3 poss;
	public GameObject[] btn=new GameObject[8];
	// Use this for initialization
	void Start () {
		btn[0]=GameObject.FindGameObjectWithTag("UPbtn");
		btn[1]=GameObject.FindGameObjectWithTag("RIGHTbtn");
		btn[2]=GameObject.FindGameObjectWithTag("DOWNbtn");
		btn[3]=GameObject.FindGameObjectWithTag("LEFTbtn");
		btn[4]=GameObject.FindGameObjectWithTag("rUbtn");
		btn[5]=GameObject.FindGameObjectWithTag("rRbtn");
		btn[6]=GameObject.FindGameObjectWithTag("rDbtn");
		btn[7]=GameObject.FindGameObjectWithTag("rLbtn");
	}
	
	// Update is called once per frame
	void Update () { 
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touchCount; i++){
				poss=Input.touches[i].position;
				for(int j=0;j<=7;j++){
					if(j<=3 && btn[j].guiTexture.HitTest(poss)){
						Game.idou_state=j+1;
					}
					else if(j>3 && btn[j].guiTexture.HitTest(poss)){
						Game.rotate_state=j-3;
					}
				}
				if(Input.touches[i].phase == TouchPhase.Ended){
					if(Game.idou_state !=0){
						Game.idou_state=0;
					}
					if(Game.rotate_state !=0){
						Game.rotate_state=0;
					}
				}
			}
		}
	}
}
