/*
 * Runs a title-screen button. Clicking its GUI texture hides two other buttons, plays a sound,
 * sets game_mode 3 and game flag 0, then fades the screen to black while lowering the BGM volume,
 * and loads the "test" scene.
 */
using UnityEngine;

public class hajimekara : MonoBehaviour {

	GameObject fade;
	GameObject tuduki;
	GameObject osusume;
	float dim;
	AudioSource audioSource;
	GameObject bgmop;
	bool fadeout=false;
	bool isScene=false;
	// Use this for initialization
	void Start () {

		fade = GameObject.FindGameObjectWithTag("fadeout");
		tuduki = GameObject.FindGameObjectWithTag("tudukikara");
		osusume = GameObject.FindGameObjectWithTag("osusume");
		bgmop = GameObject.FindGameObjectWithTag("bgm");
		audioSource = this.gameObject.GetComponent<AudioSource>();
		// The inset is centred on the texture's position, so a full-screen rectangle starts at
		// minus half the screen.
		fade.guiTexture.pixelInset = new Rect(-Screen.width / 2f,-Screen.height / 2f, Screen.width, Screen.height);
		fade.guiTexture.color= new Color(0,0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeout){
			bgmop.audio.volume-=0.01f;
			// dim reaches 1 after 50 frames, by which time the BGM volume has dropped by 0.5.
			dim+=0.02f;
			fade.guiTexture.color=new Color(0,0,0,dim);
			if(dim>=1){
				isScene=true;
			}
		}
		if (isScene) {
			AdBannerObserver.Initialize (0, "YOUR_AD_API_KEY",60f); // バナー枠を出現させます
			Application.LoadLevel("test");
		}

		// Clicks are ignored once the fade has begun, so the start sequence runs only once.
		if (fadeout==false) {
			if (guiTexture.enabled == true && Input.GetMouseButtonDown (0) && this.guiTexture.HitTest (Input.mousePosition)) {
				tuduki.guiTexture.enabled = false;
				osusume.guiTexture.enabled = false;
				if (audioSource.isPlaying == false) {
						audioSource.Play ();
				}
				Game.game_mode = 3;
				Game.game_flag[0]=1;
				fadeout = true;
			}
		}
	}
}
