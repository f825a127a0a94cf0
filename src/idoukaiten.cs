/*
 * Turns touches on the eight on-screen buttons into the shared movement and rotation states, but
 * only in game_mode 1 or 4. Buttons 0 to 3 set idou_state to 1 to 4, and buttons 4 to 7 set
 * rotate_state to 1 to 4. Any touch that ends clears both states. In the Windows editor a held
 * left mouse button does the same mapping, and both states reset once it is released.
 */
using UnityEngine;

public class idoukaiten : MonoBehaviour {

	public WEclick wec;
	public Vector3 poss;
	/// <summary>
	/// The order of the array decides the state values: btn[5], tagged rRbtn, gives rotate_state 5
	/// - 3 = 2.
	/// </summary>
	public GameObject[] btn=new GameObject[8];

	// Use this for initialization
	void Start () {
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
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
		if (Game.game_mode == 1 || Game.game_mode == 4) {
			if(Input.touchCount > 0){
				for(int i = 0; i < Input.touchCount; i++){
					poss=Input.touches[i].position;
					// A touch outside every button changes nothing, so a state stays set until
					// some touch ends.
					for(int j=0;j<=7;j++){
						if(j<=3 && btn[j].guiTexture.HitTest(poss)){
							Game.idou_state=j+1;
						}
						else if(j>3 && btn[j].guiTexture.HitTest(poss)){
							Game.rotate_state=j-3;
						}
					}
					// An ending touch clears both states even if another finger is still on a
					// button; that finger's button sets its state again on the next frame.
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
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				if (wec.GetMouseLeftClick ()) {
					poss = wec.GetMouseClickPos();
					for (int q=0; q <= 7; q++) {
						if (q<= 3 && btn [q].guiTexture.HitTest (poss)) {
							Game.idou_state = q + 1;
						} else if (q > 3 && btn [q].guiTexture.HitTest (poss)) {
							Game.rotate_state = q - 3;
						}
					}
				}
				else{
					Game.idou_state=0;
					Game.rotate_state=0;
				}
			}
		}
	}
}
