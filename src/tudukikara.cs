/*
 * Acts as the continue button: a tap hides the other two menu buttons, plays its sound, sets game
 * mode 3 and a start flag. It then fades to black at 0.02 alpha per frame, 50 frames, and loads
 * the test scene.
 */
using UnityEngine;

public class tudukikara : MonoBehaviour {
	GameObject fade;
	GameObject hajime;
	GameObject osusume;
	
	float dim;
	
	private AudioSource audioSource;
	
	bool fadeout;
	bool isScene;
	
	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
		
		hajime = GameObject.FindGameObjectWithTag("hajimekara");
		osusume = GameObject.FindGameObjectWithTag("osusume");
		
		fade = GameObject.FindGameObjectWithTag("fadeout");
		fade.guiTexture.pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,Screen.width,Screen.height);
		fade.guiTexture.color = new Color(0,0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		//---フェードアウト
		if(fadeout){
			dim = dim + 0.02f;
			fade.guiTexture.color = new Color(0,0,0,dim);
			if(dim>=1.0f){
				isScene = true;
			}
		}
		
		//---フェードアウト後シーン移動
		if(isScene){
			AdBannerObserver.Initialize(0,
			"YOUR_AD_BANNER_KEY"
			,60.0f);
			Application.LoadLevel("test");
		}
		
		//---押した時の処理
		if(fadeout == false){
			// Checking fadeout first keeps a second tap during the fade from restarting it.
			if(guiTexture.enabled==true && Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){
				hajime.guiTexture.enabled = false;
				osusume.guiTexture.enabled = false;
				
				if(!audioSource.isPlaying){
					audioSource.Play();
				}
				
				Game.game_mode = 3;	
				// A missing PLpy key reads as 0, as does a saved height of exactly 0, and sets
				// flag 0; any other saved height sets flag 89.
				if(PlayerPrefs.GetFloat("PLpy")==0){
					Game.game_flag[0] = 1;
				}
				else if(PlayerPrefs.GetFloat("PLpy")!=0){
					Game.game_flag[89] = 1;
				}
				
				fadeout = true;
			}
		}
	}
}
