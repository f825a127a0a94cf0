/*
 * Places a save button at the bottom centre; a tap during free movement runs a conversation
 * through Game.conver. While flag 87 is 1, it writes the player's position and rotation, the
 * camera rotation, the cameractr values and every game flag to PlayerPrefs.
 */
using UnityEngine;

public class savebtn : MonoBehaviour {
	public GameObject PL;
	public GameObject CAM;
	public GameObject SE;
	public bool isSE;
	public WEclick wec;
	
	public bool isConv;
	
	// Use this for initialization
	void Start () {
		PL = GameObject.FindGameObjectWithTag("Player");
		CAM = GameObject.FindGameObjectWithTag("MainCamera");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
		SE = GameObject.FindGameObjectWithTag("se");
		
		// The button is an eighth of the screen width by a quarter of that, e.g. 100 by 25 pixels
		// at 800 wide, centred on viewport point (0.5, 0.1).
		float x = Screen.width / 8.0f;
		float y = x/4.0f;
		float px = -(x/2);
		float py = -(y/2);
		this.gameObject.guiTexture.pixelInset = new Rect(px,py,x,y);
		
		float pvx = Screen.width * (0.5f/Screen.width);
		float pvy = Screen.height * (0.1f/Screen.height);
		transform.position = new Vector3(pvx,pvy,0);
	}
	
	// Update is called once per frame
	void Update () {
		// A tap counts only in game mode 1 with no move or turn under way and no conversation
		// open; mode 2 lasts until the conversation ends.
		if(Input.GetMouseButtonDown(0) && Game.game_mode==1 && Game.idou_state==0 && 
			Game.rotate_state==0 && guiTexture.HitTest(Input.mousePosition) && !isConv){
			Game.game_mode = 2;
			Game.conver.read("03sonota",18,2);
			isConv = true;
		}
		if(isConv){
			SE.audio.clip = (AudioClip)Resources.Load ("cursor");
			if(!isSE){
				SE.audio.Play();
				isSE = true;
			}
			Game.conver.chara.guiTexture.texture = Game.nonetex;
			
			// When kaiwa returns false, mode returns to 1 and the conversation's nonzero flag is
			// set; if that flag is 87, the save block below runs on the same frame.
			isConv = Game.conver.kaiwa();//会話中はtrueを返す
			if(!isConv){
				isSE = false;
				
				Game.game_mode = 1;
				if(Game.conver.flag!=0){
					Game.game_flag[Game.conver.flag] = 1;
				}
			}

		}
		
		//---セーブ
		if(Game.game_flag[87]==1){
			isSE = false;
			
			PlayerPrefs.SetFloat("PLpx",PL.transform.position.x);
			PlayerPrefs.SetFloat("PLpy",PL.transform.position.y);
			PlayerPrefs.SetFloat("PLpz",PL.transform.position.z);
			
			PlayerPrefs.SetFloat("PLrx",PL.transform.rotation.eulerAngles.x);
			PlayerPrefs.SetFloat("PLry",PL.transform.rotation.eulerAngles.y);
			PlayerPrefs.SetFloat("PLrz",PL.transform.rotation.eulerAngles.z);
			
			PlayerPrefs.SetFloat("CAMrx",CAM.transform.rotation.eulerAngles.x);
			PlayerPrefs.SetFloat("CAMry",CAM.transform.rotation.eulerAngles.y);
			PlayerPrefs.SetFloat("CAMrz",CAM.transform.rotation.eulerAngles.z);

			PlayerPrefs.SetFloat("mx",cameractr.mx);
			PlayerPrefs.SetFloat("my",cameractr.my);
			
			// Flags are stored as gameflag0, gameflag1 and so on, before flag 87 is cleared, so
			// the stored copy holds it as 1.
			for(int j=0;j<Game.game_flag.Length;j++){
				PlayerPrefs.SetInt("gameflag"+j,Game.game_flag[j]);
			}
			
			Game.game_flag[87] = 0;
		}
		
		//---セーブをリセットする
		if(Game.game_flag[88]==1){
			isSE = false;
			Game.game_flag[88] = 0;
		}
	}
}
