/*
 * Runs the opening scene in one of two modes chosen by Game.game_flag[32]. With 0 it shows the
 * title menu over the op music; with 1 it hides the menu, seats the character and plays a credit
 * sequence over the end music. Start looks up every scene object by tag and picks the clip, then
 * Update drives the ending through ed_state. Fades step alpha by a fixed amount each frame, while
 * timed pauses go to the Sstop coroutines, which only set ed_state after a delay.
 */
using UnityEngine;
using System.Collections;

public class oped : MonoBehaviour {
	public GameObject BGM;
	public bool isBGM;
	
	public GameObject copy,hajime,tuduki,osusume,title,fade,PL,body,kutu,usa,lit,cre,edgazou;
	
	public GameObject cam;
	
	/// <summary>
	/// Step of the ending read by Update; play order is 0, 15, 1, 2, 3, 4, 16, 17, 5, 6, 7, 18, 8,
	/// 9, 10, 11, 12, 13, 14, 19, then 20 to 23 repeating, so numbers do not follow order.
	/// </summary>
	public int ed_state;
	/// <summary>
	/// Frame counter for the pauses in states 21 and 23, reset to 0 when each pause ends.
	/// </summary>
	public int stop_count;
	
	/// <summary>
	/// When true, Awake skips the Android plugin calls and osusume skips its ad screen.
	/// </summary>
	public static bool TEST = false;
		
	void Awake(){
		// TESTモードの場合は、GameFeat のDialog 表示をしない
		if(!TEST){
			//起動ゲーム（参照）
			if(Game.game_flag[90]==1){
				AndroidJavaClass unityPlayer  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				
				AndroidJavaClass gameFeatPlugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
	            gameFeatPlugin.CallStatic( "activateGF", currentActivity, true, true, true );
	            gameFeatPlugin.CallStatic( "loadExitPopupAd", new object[]{currentActivity, "oped"} );
				Game.game_flag[90] = 0;
			}
		}
	}

	// Use this for initialization
	void Start () {
		
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		// The camera stays off until the mode is ready: title mode turns it on later in Start,
		// ending mode only in ed_state 1, after the black cover and first overlays exist.
		cam.camera.enabled = false;
		
		fade = GameObject.FindGameObjectWithTag("fadeout");
		copy = GameObject.FindGameObjectWithTag("copyright");
		hajime = GameObject.FindGameObjectWithTag("hajimekara");
		tuduki = GameObject.FindGameObjectWithTag("tudukikara");
		osusume = GameObject.FindGameObjectWithTag("osusume");
		title = GameObject.FindGameObjectWithTag("title");
		PL = GameObject.FindGameObjectWithTag("Player");
		body = GameObject.FindGameObjectWithTag("body");
		kutu = GameObject.FindGameObjectWithTag("kutu");
		usa = GameObject.FindGameObjectWithTag("usagi");
		lit = GameObject.FindGameObjectWithTag("LIGT");

		cre = GameObject.FindGameObjectWithTag("cre");
		edgazou = GameObject.FindGameObjectWithTag("edgazou");
		
		if(Game.game_flag[32]==1){//終わらない場合
			//---項目非表示
			hajime.guiTexture.enabled = false;
			tuduki.guiTexture.enabled = false;
			osusume.guiTexture.enabled = false;
			title.guiTexture.enabled = false;
			
			//---キャラ表示
			body.renderer.enabled = true;
			kutu.renderer.enabled = true;
			usa.renderer.enabled = true;
			lit.light.enabled = true;
			
			//---動作
			PL.animation.Play("sitdown");
		}
		
		//---BGM設定
		BGM = GameObject.FindGameObjectWithTag("bgm");
		// If isBGM is already true, neither branch assigns a clip, yet the existing clip still
		// plays below; the ending clip does not loop, so its music plays once.
		if(Game.game_flag[32]==0 && !isBGM){
			BGM.audio.clip = (AudioClip)Resources.Load("op");
			BGM.audio.volume = 0.5f;
			isBGM = true;
			
			cam.camera.enabled = true;
		}
		if(Game.game_flag[32]==1 && !isBGM){
			BGM.audio.clip = (AudioClip)Resources.Load("end");
			BGM.audio.volume = 0.5f;
			BGM.audio.loop = false;
			isBGM = true;
		}
		if(isBGM){
			BGM.audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//---BackKey
		if(Input.GetKeyDown(KeyCode.Escape)){
			// GetKeyDown fires only on the frame the key goes down, so a key still held after the
			// reload to the title does not quit.
			if(Game.game_flag[32]==0){
				Application.Quit();
			}
			else if(Game.game_flag[32]==1){
				//---ゲームデータ初期化
				for(int i=0;i<=99;i++){
					Game.game_flag[i] = 0;
					if(i==99){
						Application.LoadLevel("op");
					}
				}
			}
		}
		
		if(Game.game_flag[32]==1){//終わらない場合
			switch(ed_state){
			case 0:
				// State 0 covers the screen with opaque black and readies the first credit fully
				// transparent; setup states like this run for one frame and move on.
				fade.guiTexture.color = new Color(0,0,0,1.0f);
				fade.guiTexture.pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,Screen.width,Screen.height);
				fade.guiTexture.enabled = true;
				
				// Credit images are squares 40% of the screen width, e.g. 512 by 512 pixels at
				// 1280 wide, placed by the inset relative to the object's anchor.
				float x = Screen.width * 0.4f;
				float y = x;
				float px = -(Screen.width * 0.5f);
				float py = -(Screen.height * 0.4f);
				cre.guiTexture.pixelInset = new Rect(px,py,x,y);
				cre.guiTexture.texture = (Texture)Resources.Load("bgm");
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,0);
				cre.guiTexture.enabled = true;
				
				ed_state = 15;
				break;
			case 15:
				x = Screen.width * 0.4f;
				y = x;
				px = -(Screen.width * 0.01f);
				py = -(Screen.height * 0.4f);
				edgazou.guiTexture.pixelInset = new Rect(px,py,x,y);
				edgazou.guiTexture.texture = (Texture)Resources.Load("ed1");
				edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,0);
				edgazou.guiTexture.enabled = true;
				
				ed_state = 1;
				break;
			case 1:
				cam.camera.enabled = true;
				// Enabling the camera here shows the seated character behind the black cover;
				// Sstop1 moves to state 2 after two seconds.
				StartCoroutine(Sstop1());
				break;
			case 2:
				// The credit gains 0.002 alpha per frame, 500 frames to reach 1, while the picture
				// reaches 1 in 50 frames at 0.02; only the credit's alpha ends this state.
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a + 0.002f);
				if(edgazou.guiTexture.color.a<1.0f){
					edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,edgazou.guiTexture.color.a + 0.02f);
				}
				if(cre.guiTexture.color.a>=1.0f){
					StartCoroutine(Sstop2());
				}
				break;
			case 3:
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a - 0.002f);
				if(cre.guiTexture.color.a<=0.0f){
					StartCoroutine(Sstop3());
				}
				break;
			case 4:
				x = Screen.width * 0.4f;
				y = x;
				px = Screen.width * 0.06f;
				py = -(Screen.height * 0.4f);
				cre.guiTexture.pixelInset = new Rect(px,py,x,y);
				cre.guiTexture.texture = (Texture)Resources.Load("se");
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,0);
				cre.guiTexture.enabled = true;
				
				ed_state = 16;
				break;
			case 16:
				// The first picture fades out at 0.02 per frame, about 50 frames, before state 17
				// loads the second on the other side.
				edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,edgazou.guiTexture.color.a - 0.02f);
				if(edgazou.guiTexture.color.a<=0.0f){
					ed_state = 17;
				}
				break;
			case 17:
				x = Screen.width * 0.4f;
				y = x;
				px = -(Screen.width * 0.385f);
				py = -(Screen.height * 0.4f);
				edgazou.guiTexture.pixelInset = new Rect(px,py,x,y);
				edgazou.guiTexture.texture = (Texture)Resources.Load("ed2");
				edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,0);
				edgazou.guiTexture.enabled = true;
				
				ed_state = 5;
				break;
			case 5:
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a + 0.002f);
				if(edgazou.guiTexture.color.a<1.0f){
					edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,edgazou.guiTexture.color.a + 0.02f);
				}
				if(cre.guiTexture.color.a>=1.0f){
					StartCoroutine(Sstop4());
				}
				break;
			case 6:
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a - 0.002f);
				if(cre.guiTexture.color.a<=0.0f){
					StartCoroutine(Sstop5());
				}
				break;
			case 7:
				x = Screen.width * 0.4f;
				y = x;
				px = -(x/2.0f);
				py = -(Screen.height * 0.5f);
				cre.guiTexture.pixelInset = new Rect(px,py,x,y);
				cre.guiTexture.texture = (Texture)Resources.Load("present");
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,0);
				cre.guiTexture.enabled = true;
				
				ed_state = 18;
				break;
			case 18:
				edgazou.guiTexture.color = new Color(0.5f,0.5f,0.5f,edgazou.guiTexture.color.a - 0.02f);
				if(edgazou.guiTexture.color.a<=0.0f){
					ed_state = 8;
				}
				break;
			case 8:
				// The last credit fades at 0.004 per frame, 250 frames, twice as fast as the
				// earlier ones.
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a + 0.004f);
				if(cre.guiTexture.color.a>=1.0f){
					StartCoroutine(Sstop6());
				}
				break;
			case 9:
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,cre.guiTexture.color.a - 0.004f);
				if(cre.guiTexture.color.a<=0.0f){
					StartCoroutine(Sstop7());
				}
				break;
			case 10:
				// Lifting the black cover at 0.01 per frame takes 100 frames and uncovers the
				// scene.
				fade.guiTexture.color = new Color(0,0,0,fade.guiTexture.color.a - 0.01f);
				if(fade.guiTexture.color.a<=0.0f){
					ed_state = 11;
				}
				break;
			case 11:
				StartCoroutine(Sstop8());
				break;
			case 12:
				x = Screen.width * 0.3f;
				y = x;
				px = Screen.width * 0.2f;
				py = -(Screen.height * 0.55f);
				cre.guiTexture.pixelInset = new Rect(px,py,x,y);
				cre.guiTexture.texture = (Texture)Resources.Load("owari");
				cre.guiTexture.color = new Color(1.0f,1.0f,1.0f,0);
				cre.guiTexture.enabled = true;
				
				ed_state = 13;
				break;
			case 13:
				// The closing image fades in with a half-grey tint at 0.003 per frame, about 334
				// frames, then stays.
				cre.guiTexture.color = new Color(0.5f,0.5f,0.5f,cre.guiTexture.color.a + 0.003f);
				if(cre.guiTexture.color.a>=1.0f){
					ed_state = 14;
				}
				break;
			case 14:
				// Brings back the recommendation button hidden in Start, at the title-menu size
				// and fully transparent, so states 19 to 23 can pulse it.
				x = Screen.width * 0.25f;
				y = Screen.height * 0.07f;
				px = -(Screen.width * 0.2f/2);	//project save で0.18だったものを0.2にして対応
				py = -(Screen.height * 0.4f);
				osusume.guiTexture.pixelInset = new Rect(px,py,x,y);
				osusume.guiTexture.color = new Color(1.0f,1.0f,1.0f,0);
				osusume.guiTexture.enabled = true;
				
				ed_state = 19;
				break;
			case 19:
				// The pulse never ends: up to 0.5 alpha in 25 frames, down to 0 in 50, a 15-frame
				// pause, back to 0.5 in 50, a 90-frame hold, then down again in state 20.
				osusume.guiTexture.color = new Color(1.0f,1.0f,1.0f,osusume.guiTexture.color.a + 0.02f);
				if(osusume.guiTexture.color.a>=0.5f){
					ed_state = 20;
				}
				break;
			case 20:
				osusume.guiTexture.color = new Color(1.0f,1.0f,1.0f,osusume.guiTexture.color.a - 0.01f);
				if(osusume.guiTexture.color.a<=0.0f){
					ed_state = 21;
				}
				break;
			case 21:
				stop_count++;
				if(stop_count>=15){
					stop_count = 0;
					ed_state = 22;
				}
				break;
			case 22:
				osusume.guiTexture.color = new Color(1.0f,1.0f,1.0f,osusume.guiTexture.color.a + 0.01f);
				if(osusume.guiTexture.color.a>=0.5f){
					ed_state = 23;
				}
				break;
			case 23:
				stop_count++;
				if(stop_count>=90){
					stop_count = 0;
					ed_state = 20;
				}
				break;
			}
		}
	}
	
	//---subroutine
	public IEnumerator Sstop1() {
        // Each Sstop waits two or three seconds and then sets the next ed_state; Update keeps
        // running the current case meanwhile.
        yield return new WaitForSeconds(2);
		ed_state=2;
        yield return null;
    }
	public IEnumerator Sstop2() {
        yield return new WaitForSeconds(3);
		ed_state=3;
        yield return null;
    }
	public IEnumerator Sstop3() {
        yield return new WaitForSeconds(2);
		ed_state=4;
        yield return null;
    }
	public IEnumerator Sstop4() {
        yield return new WaitForSeconds(3);
		ed_state=6;
        yield return null;
    }
	public IEnumerator Sstop5() {
        yield return new WaitForSeconds(2);
		ed_state=7;
        yield return null;
    }
	public IEnumerator Sstop6() {
        yield return new WaitForSeconds(3);
		ed_state=9;
        yield return null;
    }
	public IEnumerator Sstop7() {
        yield return new WaitForSeconds(2);
		ed_state=10;
        yield return null;
    }
	public IEnumerator Sstop8() {
        yield return new WaitForSeconds(2);
		ed_state=12;
        yield return null;
    }
}
