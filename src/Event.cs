/*
 * Runs the game's scripted cutscenes and room-change sequences one frame at a time from Update.
 * Start finds every scene object it needs by tag and hides the set pieces. Each frame, Update
 * refreshes the on-screen buttons and the speaker portrait, then runs any event block whose
 * Game.game_flag trigger is set. Each block is a switch on the shared eve_state and moves on when
 * a frame counter, a fade, an animation time, a movement target or a conversation from conver_eve
 * finishes. fadeout, fadein and fade_end drive the full-screen overlay through the shared dim and
 * isFade fields. A finished block clears its trigger flag, sets follow-up flags, returns eve_state
 * to 0, and then either loads a scene or hands control back through Game.game_mode.
 */
using UnityEngine;

/// <summary>
/// Every block is polled each frame, so step timing is counted in frames through stop_count or read
/// from animation and fade progress. At 60 frames per second, a 150-frame wait lasts 2.5 seconds.
/// </summary>
public class Event : MonoBehaviour {

	/// <summary>
	/// Static, so the conversation box found in Start is reached through the class rather than this
	/// instance. Every dialogue step calls read on it and then polls kaiwa.
	/// </summary>
	public static ConvSys conver_eve;
	public bool		isConv;
	public GameObject	PL;
	public GameObject 	CAM;
	public GameObject 	LIGHT;
	public GameObject 	LIGHT2;

	public GameObject hosi;
	public GameObject hashi;
	public GameObject heya;
	public GameObject tosyositu;
	public GameObject living;
	public GameObject douro;
	public GameObject genkan;
	public GameObject jihanki1;
	public GameObject jihanki2;
	public GameObject hyousiki;
	public GameObject heya_tobira;
	public GameObject tosyo_tobira;
	public GameObject butudan;
	public GameObject genkanlight1;
	public GameObject genkanlight2;
	public GameObject girllight;
	public GameObject zuta;
	public GameObject baru;
	public GameObject baru2;
	public GameObject migite;
	public GameObject oba;

	/// <summary>
	/// Eight on-screen button objects, filled by tag in Start at indices 0 to 7. Update shows or
	/// hides their guiTexture according to Game.game_mode.
	/// </summary>
	public GameObject[] btn = new GameObject[8];

	//イベント中フレームを分ける為の変数
	public int 	eve_state;
	
	//フェード
	public float dim;
	/// <summary>
	/// Child object whose guiTexture is stretched over the whole screen to black or white out the
	/// view. fadeout and fadein set its alpha from dim.
	/// </summary>
	public GameObject fade;
	/// <summary>
	/// True while a fadeout or fadein call has not yet pushed dim to 1. Steps poll it and move on
	/// once it reads false.
	/// </summary>
	public bool	isFade;
	/// <summary>
	/// Camera position saved on the frame a dialogue step ends, so the next steps can move the
	/// camera away and bring it back to the same spot.
	/// </summary>
	public Vector3 kari;

	//音フラグ
	public GameObject BGM;
	public GameObject SE;
	/// <summary>
	/// Latch that lets a repeating step start its background track only on its first frame. It is
	/// cleared when that step's conversation ends.
	/// </summary>
	public bool isBGM;
	/// <summary>
	/// Latch that stops a sound effect from being restarted on every frame a step repeats. The
	/// steps that set it clear it again on a later step.
	/// </summary>
	public bool isSE;

	//止め用変数
	public int stop_count;

	/// <summary>
	/// Resolves every referenced object once. Each tag and name must match an object in the scene,
	/// because the results are used right below and on every frame of Update. CAM, LIGHT and the
	/// other public fields are overwritten here, so values set in the Inspector do not survive.
	/// </summary>
	void Start () {
		CAM = GameObject.FindGameObjectWithTag("MainCamera");
		LIGHT = GameObject.FindGameObjectWithTag("LIGT");
		LIGHT2 = GameObject.FindGameObjectWithTag("LIGT2");
		zuta = GameObject.FindGameObjectWithTag("zutabukuro");
		baru = GameObject.FindGameObjectWithTag("ba-ru_eve");
		baru2 = GameObject.FindGameObjectWithTag("ba-ru_eve2");
		migite = GameObject.FindGameObjectWithTag("migite");
		btn[0] = GameObject.FindGameObjectWithTag("UPbtn");
		btn[1] = GameObject.FindGameObjectWithTag("RIGHTbtn");
		btn[2] = GameObject.FindGameObjectWithTag("DOWNbtn");
		btn[3] = GameObject.FindGameObjectWithTag("LEFTbtn");
		btn[4] = GameObject.FindGameObjectWithTag("rUbtn");
		btn[5] = GameObject.FindGameObjectWithTag("rRbtn");
		btn[6] = GameObject.FindGameObjectWithTag("rDbtn");
		btn[7] = GameObject.FindGameObjectWithTag("rLbtn");
		conver_eve = GameObject.Find("kaiwaboxeve").GetComponent<ConvSys>();
		PL = GameObject.FindGameObjectWithTag("Player");
		// FindChild searches only this object's direct children, so the fade overlay must be a
		// child of the object that holds this script.
		fade = transform.FindChild("fade").gameObject;

		hosi = GameObject.FindGameObjectWithTag("hosizora_eve");
		hashi = GameObject.FindGameObjectWithTag("hasi_eve");
		heya = GameObject.FindGameObjectWithTag("heya_eve");
		tosyositu = GameObject.FindGameObjectWithTag("tosyositu_eve");
		living = GameObject.FindGameObjectWithTag("living_eve");
		douro = GameObject.FindGameObjectWithTag("douro_eve");
		genkan = GameObject.FindGameObjectWithTag("genkan_eve");
		jihanki1 = GameObject.FindGameObjectWithTag("jihanki1_eve");
		jihanki2 = GameObject.FindGameObjectWithTag("jihanki2_eve");
		hyousiki = GameObject.FindGameObjectWithTag("hyousiki_eve");
		heya_tobira = GameObject.FindGameObjectWithTag("heya_tobira");
		tosyo_tobira = GameObject.FindGameObjectWithTag("tosyo_tobira");
		butudan = GameObject.FindGameObjectWithTag("butudan");
		BGM = GameObject.FindGameObjectWithTag("bgm");
		SE = GameObject.FindGameObjectWithTag("se");
		oba = GameObject.FindGameObjectWithTag("oba");
		genkanlight1 = GameObject.FindGameObjectWithTag("genkanlight1");
		genkanlight2 = GameObject.FindGameObjectWithTag("genkanlight2");
		girllight = GameObject.FindGameObjectWithTag("girllight");

		// The set pieces start hidden, and the event blocks turn on the ones each scene needs.
		hosi.renderer.enabled = false;
		hashi.renderer.enabled = false;
		heya.renderer.enabled = false;
		tosyositu.renderer.enabled = false;
		living.renderer.enabled = false;
		douro.renderer.enabled = false;
		genkan.renderer.enabled = false;
		jihanki1.renderer.enabled = false;
		jihanki2.renderer.enabled = false;
		hyousiki.renderer.enabled = false;
		heya_tobira.renderer.enabled = false;
		tosyo_tobira.renderer.enabled = false;
		butudan.renderer.enabled = false;
		baru.renderer.enabled = false;
		baru2.renderer.enabled = false;
		// The two entrance lights are switched off, and oba is deactivated entirely, so it neither
		// renders nor runs until a block calls SetActive(true).
		genkanlight1.light.enabled = false;
		genkanlight2.light.enabled = false;
		oba.SetActive(false);
	}
	
	/// <summary>
	/// Runs once per frame. The button refresh and portrait update come first, then each event
	/// block is tested in order. All blocks share eve_state and stop_count, so every wait sets
	/// stop_count back to 0 when it ends, and a finishing block sets eve_state to 0 so the next
	/// triggered block starts at its own case 0.
	/// </summary>
	void Update () {

		// Mode 1 shows all eight buttons, and modes 2 and 3 hide them all. Any other mode,
		// including 4, leaves the untouched buttons in whatever state they had on the previous
		// frame.
		switch(Game.game_mode) {
		case 1: 
			for(int i = 0; i <= 7; i++) {btn[i].guiTexture.enabled = true;}
			break;
		case 2:
			for(int i = 0; i <= 7; i++) {btn[i].guiTexture.enabled = false;}
			break;
		case 3:
			for(int i = 0; i <= 7; i++) {btn[i].guiTexture.enabled = false;}
			break;
		case 4:
			// Mode 4 changes only indices 1 and 3. Each is shown while its flag (83 or 84) is 0
			// and hidden while it is 1, and a flag with any other value leaves that button as it
			// was.
			if(Game.game_flag[83] == 0) {btn[1].guiTexture.enabled = true;}
			else if(Game.game_flag[83] == 1) {btn[1].guiTexture.enabled = false;}
			if(Game.game_flag[84] == 0) {btn[3].guiTexture.enabled = true;}
			else if(Game.game_flag[84] == 1) {btn[3].guiTexture.enabled = false;}
			break;
		default:
			break;
		}

		//立ち絵表示
		if (conver_eve.isConv) {
			// The portrait follows the character value of the page conver_eve is on. 0 blanks it
			// with Game.nonetex, and 1 to 3 select a texture held on Game. A value outside 0 to 3
			// matches no case and leaves the previous portrait showing.
			switch (conver_eve.Conv [conver_eve.pagecount].character) {
			case 0:
				conver_eve.chara.guiTexture.texture = Game.nonetex;
				break;
			case 1:
				conver_eve.chara.guiTexture.texture = Game.syoujo;
				break;
			case 2:
				conver_eve.chara.guiTexture.texture = Game.sirousagi;
				break;
			case 3:
				conver_eve.chara.guiTexture.texture = Game.oba;
				break;
			}
		}


//屋根裏の暗転開始演出
		if(Game.game_flag[1] == 1 && Game.game_flag[55] == 1) {
			// game_mode is set to 3 on every frame this block runs, which keeps all buttons hidden
			// until the last step reloads the scene.
			Game.game_mode = 3;
			switch(eve_state) {
			// Sets up the scene under a fully opaque black overlay, so the moves of the player,
			// oba and camera are never seen. The next state is 21, not 1. State numbers do not
			// follow the order of play, so trace the assignments to eve_state rather than the case
			// labels.
			case 0:
				// Both Game state fields are zeroed before the player is moved by script.
				Game.idou_state = 0;
				Game.rotate_state = 0;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(2.732f, 1.36f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				oba.SetActive(true);
				oba.transform.position = new Vector3(-56.1f, 1.044f, 4.318f);
				oba.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				oba.animation.Play("idle");
				CAM.transform.position = new Vector3(4.68f, 6.3f, -4.5f);
				CAM.transform.rotation = Quaternion.Euler(42.4f, 314.4f, 358.2f );
				CAM.camera.fieldOfView = 45;

				heya.renderer.enabled = true;
				butudan.renderer.enabled = true;
				eve_state = 21;
				break;
			// A 150-frame hold on the black screen. stop_count goes back to 0 before the switch,
			// so the next wait starts counting from zero.
			case 21:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 1;
				}
				break;
			case 1:
				// While this step runs, the player is pinned at the lower height with neru_stop.
				// read is called again on every frame, and the step advances only when kaiwa
				// returns false, so it lasts as long as the player takes to page through the text.
				PL.transform.position = new Vector3(2.732f, 0.44f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				PL.animation.Play("neru_stop");
				conver_eve.read("02event", 1, 2);
				// While this text shows, the offset sits at half the box width. For a box inset of
				// x 0, y 0, width 800, height 200, the text sits at (400, 190). When the
				// conversation ends it goes back to width/40, which is (20, 190) for the same box,
				// so later dialogue uses the normal position.
				conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/2,
				                                       conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
				if(conver_eve.kaiwa() == false) {
					conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/40,
					                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
					eve_state = 2;
				}
				break;
			case 2:
				// fadein raises dim by 0.02 per frame from 0 and sets the overlay alpha to 1 -
				// dim, so the black clears in about 50 frames. fade_end then zeroes dim and hides
				// the overlay, so the next fade starts from 0.
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 3;
				}
				break;
			case 3:
				conver_eve.read("02event", 2, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 4;
				}
				break;
			case 4:
				PL.animation.Play("okiru");
				// The step waits until the okiru state time reaches 0.9 seconds before switching
				// clips. Play is called on every frame but does not restart a clip that is already
				// playing.
				if(PL.animation["okiru"].time >= 0.9f) {
					eve_state = 5;
				}
				break;
			case 5:
				PL.animation.Play("kaoageru");
				// Pulling time back to 0.9 on each frame freezes kaoageru on that pose for as long
				// as the conversation runs.
				if(PL.animation["kaoageru"].time >= 0.9f){
					PL.animation["kaoageru"].time = 0.9f;
				}
				conver_eve.read("02event", 3, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 6;
				}
				break;

			case 6:
				// Fades to black without fade_end, so the overlay stays drawn at full alpha. dim
				// is zeroed by hand so that the fadein in case 7 starts from 0.
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 22;
				}
				break;
			case 22:
				// Re-asserts the opaque overlay, then swaps the set pieces and moves the player
				// and camera behind it, all in one frame.
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				girllight.light.range = 1;
				
				heya.renderer.enabled = false;
				butudan.renderer.enabled = false;
				living.renderer.enabled = true;
				PL.transform.position = new Vector3(-53.8f, 0.91f, -1.7f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("idle");
				CAM.camera.fieldOfView = 60;
				CAM.transform.rotation = Quaternion.Euler(25f, 285f, 0);
				// The camera orbit used throughout this script: the offset (0, 1, -5) is turned by
				// the camera's own rotation and added to the player position, which puts the
				// camera 5 units back and 1 unit up along its own view. With an identity rotation
				// and the player at (-53.8, 0.91, -1.7), the camera lands at (-53.8, 1.91, -6.7).
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;


				eve_state = 7;
				break;
			case 7:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 8;
				}
				break;
			case 8:
				conver_eve.read("02event", 4, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 9;
				}
				break;
			case 9:
				// Turns oba 6 degrees about Y on each frame. Starting from 0, it passes 180 after
				// 30 frames. eulerAngles reports 0 to 360, so the test is not upset by a negative
				// angle while turning from 0 toward 180.
				oba.transform.rotation = oba.transform.rotation * Quaternion.Euler(0,6,0);
				if(oba.transform.eulerAngles.y >= 180) {
					eve_state = 10;
				}
				break;
			case 10:
				conver_eve.read("02event", 5, 1);
				if(conver_eve.kaiwa() == false) {
					// kari is taken only on the frame the conversation ends, before case 11 starts
					// moving the camera.
					kari = CAM.transform.position;
					eve_state = 11;
				}
				break;
			case 11:
				// kari holds the camera's position from before this step; case 25 brings the camera
				// back to it.
				if(CAM.transform.position.z >= kari.z - 0.5f) {
					CAM.transform.Translate(0, 0, -0.1f);
				}
				// A white fadeout (color 1) at 0.1 per frame reaches full alpha in about 10
				// frames, so the camera pull-back lasts only that long. fade_end then removes the
				// white overlay at once instead of fading it back.
				fadeout(fade, 1, 0.1f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 25;
				}
				break;
			case 25:
				// Translate moves along the camera's local axis, while the stop test reads world
				// z. The camera keeps moving until its world z is back at or past the saved value.
				CAM.transform.Translate(0, 0, 0.1f);
				if(CAM.transform.position.z >= kari.z) {
					eve_state = 30;
				}
				break;

			case 30:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 17;
				}
				break;

			case 17:
				PL.animation.Play("kaohuru");
				// kaohuru plays until its time reaches 0.9, and the player drops back to idle on
				// that same frame.
				if(PL.animation["kaohuru"].time >= 0.9f){
					PL.animation.Play("idle");
					eve_state = 19;
				}
				break;
			case 19:
				oba.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				// oba walks +0.06 along x on each frame with the walk clip at double speed. From
				// the starting x of -56.1 set in case 0, it takes 40 frames to reach -53.75.
				oba.transform.position = oba.transform.position + new Vector3(0.06f,0,0);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.x >= -53.75f) {
					eve_state = 20;
				}
				break;
			case 20:
				oba.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				// Walks along -z from the starting z of 4.318 at 0.06 per frame, passing -1 after
				// 89 frames. oba is then set to idle.
				oba.transform.position = oba.transform.position + new Vector3(0,0,-0.06f);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.z <= -1) {
					oba.animation.Play("idle");
					eve_state = 27;
				}
				break;
			case 27:
				stop_count ++;
				if(stop_count >= 30) {
					stop_count = 0;
					eve_state = 12;
				}
				break;

			case 12:
				conver_eve.read("02event", 6, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 18;
				}
				break;
			case 18:
				PL.animation.Play("utumuku");
				// utumuku is held at 0.3 seconds, and the step ends on the first frame it gets
				// there.
				if(PL.animation["utumuku"].time >= 0.3f){
					PL.animation["utumuku"].time = 0.3f;
					eve_state = 23;
				}
				break;
			case 23:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 13;
				}
				break;
			case 13:
				conver_eve.read("02event", 7, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 14;
				}
				break;
			case 14:
				// fade_end has just hidden the overlay, so the overlay is set to opaque black and
				// shown again. The screen then stays black through the 150-frame wait and the last
				// conversation.
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.enabled = true;
					eve_state = 24;
				}
				break;
			case 24:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 15;
				}
				break;
			case 15:
				conver_eve.read("02event", 12, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 16;
				}
				break;
			case 16:
				living.renderer.enabled = false;
				// Both trigger flags are cleared so this block does not start again after the
				// reload. Flag 2 is set, and eve_state is reset before LoadLevel loads the test
				// scene.
				Game.game_flag[1] = 0;
				Game.game_flag[55] = 0;
				Game.game_flag[2] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}

//帰宅演出
		if(Game.game_flag[10] == 1) {
			// Triggered by flag 10 alone. Like the block above, it forces game_mode 3 on every
			// frame until it reloads the scene.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(-53.8f, 0.91f, -1.7f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				living.renderer.enabled = true;
				zuta.renderer.enabled = true;
				baru.renderer.enabled = true;
				// The camera is disabled while it is moved and enabled again before the frame
				// ends, so it renders only from its new pose.
				CAM.camera.enabled = false;
				CAM.camera.fieldOfView = 60;
				CAM.transform.rotation = Quaternion.Euler(25f, 285f, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				// Both scene lights are tinted red for this scene. The girllight is turned off.
				LIGHT.light.color = new Color(0.9411765f,0f,0f);
				LIGHT2.light.color = new Color(0.9411765f,0f,0f);
				girllight.light.enabled = false;
				CAM.camera.enabled = true;
				// The state jumps to 6. The order of play is then 6, 8, 1, 2, 7, 3, 4, 5, as set
				// by the assignments below.
				eve_state = 6;

				PL.animation.Play("ba-ru");
				break;
			case 6:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 8;
				}
				break;
			case 8:
				PL.animation.Play("ba-ru");
				// Sound sync: once the ba-ru clip time reaches 0.8, the effect plays through
				// PlayOneShot a single time, because isSE stays true. isSE is cleared only when
				// the clip time reads 0.1 or less, which arms the effect again for the next pass
				// of the clip.
				if(PL.animation["ba-ru"].time >= 0.8f){
					SE.audio.clip = (AudioClip) Resources.Load("ba-ru");
					if(isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
				}
				if(PL.animation["ba-ru"].time <= 0.1f){
					isSE = false;
				}
				// This counter ends the step after 330 frames no matter where the animation is.
				stop_count ++;
				if(stop_count >= 330) {
					stop_count = 0;
					eve_state = 1;
				}
				break;
			case 1:
				// ba-ru is not replayed during this fade, so the player holds whatever pose the
				// previous step left.
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 2;
				}
				break;
			case 2:
				PL.animation.Play("ba-ru");
				if(PL.animation["ba-ru"].time >= 0.8f){
					SE.audio.clip = (AudioClip) Resources.Load("ba-ru");
					if(isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
				}
				if(PL.animation["ba-ru"].time <= 0.1f){
					isSE = false;
				}
				// Same sound sync as case 8, now with the picture visible. The step ends after 180
				// frames.
				stop_count ++;
				if(stop_count >= 180) {
					stop_count = 0;
					eve_state = 7;
				}
				break;
			case 7:
				PL.animation.Play("ba-ru");
				if(PL.animation["ba-ru"].time >= 0.8f){
					SE.audio.clip = (AudioClip) Resources.Load("ba-ru");
					if(isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
				}
				if(PL.animation["ba-ru"].time <= 0.1f){
					isSE = false;
				}
				// The clip and its sound keep cycling for as long as the conversation is open.
				conver_eve.read("02event", 17, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 3;
				}
				break;
			case 3:
				// isSE is cleared so later steps and blocks can play their own effects.
				isSE = false;
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					eve_state = 4;
				}
				break;
			case 4:
				// The overlay stays opaque black for this last conversation.
				conver_eve.read("02event", 18, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 5;
				}
				break;
			case 5:
				PL.animation.Play("idle");
				living.renderer.enabled = false;
				zuta.renderer.enabled = false;
				// Flag 10 is cleared and flag 11 is set before the test scene is reloaded.
				Game.game_flag[10] = 0;
				Game.game_flag[11] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}


//服を選んだ演出
		if(Game.game_flag[13] == 1) {
			// Triggered by flag 13. It brings up the entrance set pieces, plays the kiokunokakera
			// track, and reloads the test scene at the end.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				// The clip is loaded by name from a Resources folder, and Play starts it from its
				// beginning.
				BGM.audio.clip = (AudioClip) Resources.Load("kiokunokakera");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				genkan.renderer.enabled = true;
				genkanlight1.light.enabled = true;
				genkanlight2.light.enabled = true;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(58.4f, 1.027f, 35.89f);
				PL.transform.rotation = Quaternion.Euler(0.0f,238.0f,0.0f);
				CAM.transform.position = new Vector3(61.4f, 5.6f, 27.3f);
				CAM.transform.rotation = Quaternion.Euler(18.5f, 334.0f, 4.7f);
				CAM.camera.fieldOfView = 45;
				// Both scene lights get the same dark tint for this scene.
				LIGHT.light.color = new Color(0.039215688f,0.039215688f,0.078431375f);
				LIGHT2.light.color = new Color(0.039215688f,0.039215688f,0.078431375f);
				eve_state = 14;
				break;
			case 14:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 4;
				}
				break;
			case 4:
				CAM.camera.enabled = true;
				eve_state = 5;
				break;
			case 5:
				// Each conversation range is read in its own state, so states 5, 7, 8, 9 and 11
				// advance one after another as each finishes.
				conver_eve.read("02event", 26, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 6;
				}
				break;
			case 6:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 15;
				}
				break;
			case 15:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 7;
				}
				break;
			case 7:
				conver_eve.read("02event", 27, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 8;
				}
				break;
			case 8:
				conver_eve.read("02event", 28, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 9;
				}
				break;
			case 9:
				conver_eve.read("02event", 29, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 10;
				}
				break;
			case 10:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					eve_state = 16;
				}
				break;
			case 16:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 11;
				}
				break;
			case 11:
				conver_eve.read("02event", 30, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 13;
				}
				break;
			case 13:
				// Lowers the BGM volume by 0.01 on each frame. From 0.5 it reaches 0 after about
				// 50 frames, and only then are the set pieces hidden and the scene reloaded.
				BGM.audio.volume = BGM.audio.volume - 0.01f;
				if(BGM.audio.volume <= 0) {
					eve_state = 12;
				}
				break;
			case 12:
				genkan.renderer.enabled = false;
				genkanlight1.light.enabled = false;
				genkanlight2.light.enabled = false;
				Game.game_flag[13] = 0;
				Game.game_flag[14] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}


//イラストが変わった時の演出
		if(Game.game_flag[16] == 1) {
			// Triggered by flag 16. Unlike most cutscenes, it ends by returning to play in
			// game_mode 1 instead of reloading a scene.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				// PlayOneShot fires only on the first frame, because isSE latches. Meanwhile the
				// white fadeout runs at 0.02 per frame for about 50 frames.
				SE.audio.clip = (AudioClip) Resources.Load("yomigaeru");
				if(isSE == false) {
					SE.audio.volume = 0.5f;
					SE.audio.PlayOneShot(SE.audio.clip);
					isSE = true;
				}
				fadeout(fade, 1f, 0.02f);
				if(isFade == false) {
					dim =0;
					eve_state = 1;
				}
				break;
			case 1:
				// The white overlay from case 0 is replaced by opaque black on this frame while
				// the scene is rebuilt behind it.
				isSE = false;
				BGM.audio.clip = (AudioClip) Resources.Load("kiokunokakera");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				heya.renderer.enabled = true;
				tosyositu.renderer.enabled = false;
				butudan.renderer.enabled = false;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(-1.67f, -2.86f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				CAM.transform.position = new Vector3(4.68f, 6.3f, -4.5f);
				CAM.transform.rotation = Quaternion.Euler(42.4f, 314.4f, 358.2f );
				CAM.camera.fieldOfView = 45;
				LIGHT.light.color = new Color(1,1,1);
				LIGHT2.light.color = new Color(1,1,1);
				eve_state = 14;
				break;
			case 14:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 2;
				}
				break;
			case 2:
				conver_eve.read("02event", 33, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 3;
				}
				break;
			case 3:
				fadein(fade, 0f, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 4;
				}
				break;
			case 4:
				conver_eve.read("02event", 34, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 5;
				}
				break;
			case 5:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 6;
				}
				break;
			case 6:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 7;
				break;
			case 7:
				conver_eve.read("02event", 35, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 8;
				}
				break;
			case 8:
				heya.renderer.enabled = false;
				tosyositu.renderer.enabled = true;
				girllight.light.enabled = false;
				CAM.camera.fieldOfView = 60;
				PL.transform.position = new Vector3(55.6f, 1.12f, 1.34f);
				PL.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				PL.animation.Play("utumuku_stop");
				CAM.transform.rotation = Quaternion.Euler(0, 310, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				LIGHT.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				LIGHT2.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				eve_state = 9;
				break;
			case 9:
				// The volume drops 0.01 per frame while the white overlay clears at 0.02 per
				// frame. Both take about 50 frames, so the track reaches roughly 0 as the picture
				// appears.
				BGM.audio.volume -= 0.01f;
				fadein(fade, 1, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 15;
				}
				break;
			case 15:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 10;
				}
				break;
			case 10:
				conver_eve.read("02event", 36, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 13;
				}
				break;
			case 13:
				PL.animation.Play("kaohuru");
				if(PL.animation["kaohuru"].time >= 0.9f){
					PL.animation.Play("idle");
					eve_state = 16;
				}
				break;
			case 16:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 11;
				}
				break;
			case 11:
				conver_eve.read("02event", 37, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 12;
				}
				break;
			case 12:
				BGM.audio.clip = (AudioClip) Resources.Load("map");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				// Control goes back to play without a reload. The map track restarts, cameractr.mx
				// and my are set for the camera controller, and game_mode 1 shows all eight
				// buttons from the next frame.
				cameractr.mx = 0;
				cameractr.my = 310;
				Game.game_flag[16] = 0;
				Game.game_flag[17] = 1;
				Game.game_flag[18] = 1;
				eve_state = 0;
				Game.game_mode = 1;
				break;
			}
		}

//悩んでいた男の子が振り返った時の演出
		if(Game.game_flag[19] == 1) {
			// Triggered by flag 19. It plays the road scene, then the scene with heya and butudan
			// shown, and reloads the test scene at the end.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				BGM.audio.clip = (AudioClip) Resources.Load("kiokunokakera");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				douro.renderer.enabled = true;
				hyousiki.renderer.enabled = true;
				jihanki1.renderer.enabled = true;
				jihanki2.renderer.enabled = true;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(-10.42f, 1.01f, 67.9f);
				PL.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				CAM.transform.rotation = Quaternion.Euler(20, 346, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				LIGHT.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				LIGHT2.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				eve_state = 4;
				break;
			case 4:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 5;
				}
				break;
			case 5:
				conver_eve.read("02event", 39, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 6;
				}
				break;
			case 6:
				fadein(fade, 0f, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 7;
				}
				break;
			case 7:
				PL.animation.Play("walk");
				// Walks the player +0.06 along x on each frame and reapplies the orbit formula, so
				// the camera follows. From x -10.42, the player passes 15 after 424 frames.
				PL.transform.position += new Vector3(0.06f,0,0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				if(PL.transform.position.x > 15) {
					PL.animation.Play("idle");
					eve_state = 20;
				}
				break;
			case 20:
				// Uses Play rather than PlayOneShot and moves on in the same frame, so the effect
				// starts only once. Case 8 clears isSE.
				SE.audio.clip = (AudioClip) Resources.Load("breeki");
				SE.audio.volume = 0.5f;
				SE.audio.Play();
				isSE = true;
				eve_state = 23;
				break;
			case 23:
				stop_count ++;
				if(stop_count >= 240) {
					stop_count = 0;
					eve_state = 8;
				}
				break;
			case 8:
				isSE = false;
				conver_eve.read("02event", 40, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 9;
				}
				break;
			case 9:
				// Rebuilds the rotation from the current yaw plus 6 on each frame. From 90 it
				// reaches 270 after 30 frames, and testing against 269 still ends the turn if
				// rounding leaves the angle just under 270.
				PL.transform.rotation = Quaternion.Euler(0.0f, PL.transform.eulerAngles.y + 6, 0.0f);
				if(PL.transform.rotation.eulerAngles.y >= 269f) {
					eve_state = 10;
				}
				break;
			case 10:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 11;
				}
				break;
			case 11:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 12;
				break;
			case 12:
				conver_eve.read("02event", 41, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 24;
				}
				break;
			case 24:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 13;
				}
				break;
			case 13:
				conver_eve.read("02event", 42, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 14;
				}
				break;
			case 14:
				heya.renderer.enabled = true;
				butudan.renderer.enabled = true;
				
				douro.renderer.enabled = false;
				hyousiki.renderer.enabled = false;
				jihanki1.renderer.enabled = false;
				jihanki2.renderer.enabled = false;
				PL.transform.position = new Vector3(-2.45f, 0.65f, -1.7f);
				PL.transform.rotation = Quaternion.Euler(0.0f,-90.0f,0.0f);
				CAM.transform.rotation = Quaternion.Euler(20, 330, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				LIGHT.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				LIGHT2.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				eve_state = 15;
				break;
			case 15:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 26;
				}
				break;
			case 26:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 16;
				}
				break;
			case 16:
				conver_eve.read("02event", 43, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 19;
				}
				break;
			case 19:
				PL.animation.Play("utumuku");
				if(PL.animation["utumuku"].time >= 0.3f){
					PL.animation["utumuku"].time = 0.3f;
					eve_state = 25;
				}
				break;
			case 25:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 17;
				}
				break;
			case 17:
				// The volume drops 0.01 per frame during the white fadeout, about 50 frames, so
				// from 0.5 the track reaches roughly 0.
				BGM.audio.volume -= 0.01f;
				fadeout(fade, 1, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 18;
				}
				break;
			case 18:
				heya.renderer.enabled = false;
				butudan.renderer.enabled = false;
				// Flag 19 is cleared and flag 20 is set before the test scene is reloaded.
				Game.game_flag[19] = 0;
				Game.game_flag[20] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}

//何か焦っていた少年
		if(Game.game_flag[22] == 1) {
			// Triggered by flag 22. It plays the entrance scene with oba, then the road scene, and
			// reloads the test scene at the end.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				BGM.audio.clip = (AudioClip) Resources.Load("kiokunokakera");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				genkan.renderer.enabled = true;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(57.4f, 1.01f, 33.72f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				// oba is activated here, having been deactivated in Start, and is placed in front
				// of the player.
				oba.SetActive(true);
				oba.transform.position = new Vector3(57.38f, 0.825f, 31.68f);
				oba.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				oba.animation.Play("idle");
				CAM.transform.rotation = Quaternion.Euler(25, 300, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				LIGHT.light.color = new Color(0.8745098f,0.8745098f,0.8745098f);
				LIGHT2.light.color = new Color(0.8745098f,0.8745098f,0.8745098f);
				eve_state = 4;
				break;
			case 4:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 5;
				}
				break;
			case 5:
				conver_eve.read("02event", 46, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 6;
				}
				break;
			case 6:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 23;
				}
				break;
			case 23:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 7;
				}
				break;
			case 7:
				conver_eve.read("02event", 47, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 8;
				}
				break;
			case 8:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 9;
				}
				break;
			case 9:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 10;
				break;
			case 10:
				conver_eve.read("02event", 48, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 11;
				}
				break;
			case 11:
				genkan.renderer.enabled = false;
				douro.renderer.enabled = true;
				hyousiki.renderer.enabled = true;
				jihanki1.renderer.enabled = true;
				jihanki2.renderer.enabled = true;
				PL.transform.position = new Vector3(-6.3f, 1.01f, 65.9f);
				PL.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				PL.animation.Play("utumuku_stop");
				oba.transform.position = new Vector3(-15.8f, 1.18f, 65.9f);
				oba.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				oba.animation.Play("idle");
				CAM.transform.rotation = Quaternion.Euler(20, 346, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				eve_state = 24;
				break;
			case 24:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 12;
				}
				break;
			case 12:
				fadein(fade, 0f, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 13;
				}
				break;
			case 13:
				conver_eve.read("02event", 49, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 14;
				}
				break;
			case 14:
				PL.animation.Play("idle");
				// The same 6-degree turn as before, from 90 to at least 269, taking 30 frames.
				PL.transform.rotation = Quaternion.Euler(0.0f, PL.transform.eulerAngles.y + 6, 0.0f);
				if(PL.transform.rotation.eulerAngles.y >= 269f) {
					eve_state = 22;
				}
				break;
			case 22:
				// oba walks +0.04 along x on each frame. From -15.8 it reaches -8.5 after 183
				// frames. The walk speed is set before Play in this block.
				oba.transform.position += new Vector3(0.04f,0,0);
				oba.animation["walk"].speed = 2;
				oba.animation.Play("walk");
				if(oba.transform.position.x >= -8.5f) {
					oba.animation.Play("idle");
					eve_state = 15;
				}
				break;
			case 15:
				conver_eve.read("02event", 51, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 16;
				}
				break;
			case 16:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 17;
				}
				break;
			case 17:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 18;
				break;
			case 18:
				conver_eve.read("02event", 52, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 19;
				}
				break;
			case 19:
				conver_eve.read("02event", 53, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 20;
				}
				break;
			case 20:
				conver_eve.read("02event", 54, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 26;
				}
				break;
			case 26:
				// Over the 90-frame wait, the volume drops 0.01 per frame, reaching 0 from 0.5
				// after 50 of those frames.
				BGM.audio.volume -= 0.01f;
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 21;
				}
				break;
			case 21:
				douro.renderer.enabled = false;
				hyousiki.renderer.enabled = false;
				jihanki1.renderer.enabled = false;
				jihanki2.renderer.enabled = false;
				Game.game_flag[22] = 0;
				Game.game_flag[23] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}

//イラストが変わった時の演出 独白用
		if(Game.game_flag[24] == 1 && Game.game_flag[55] == 1) {
			// Triggered only when flags 24 and 55 are both set. It has its own state numbering and
			// ends by reloading the test scene.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				// A one-frame step that zeroes both Game state fields before the scene is built.
				Game.idou_state = 0;
				Game.rotate_state = 0;
				eve_state = 1;
				break;
			case 1:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				heya.renderer.enabled = true;
				// girllight range is set to 2.3 for this part and set back to 1 in case 44.
				girllight.light.range = 2.3f;
				butudan.renderer.enabled = true;

				oba.SetActive(true);
				oba.transform.position = new Vector3(-56.1f, 1.044f, 4.318f);
				oba.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				oba.animation.Play("idle");
				CAM.transform.position = new Vector3(4.68f, 6.3f, -4.5f);
				CAM.transform.rotation = Quaternion.Euler(42.4f, 314.4f, 358.2f );
				CAM.camera.fieldOfView = 45;

				eve_state = 2;
				break;
			case 2:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 3;
				}
				break;
			case 3:
				PL.transform.position = new Vector3(2.732f, 0.44f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				PL.animation.Play("neru_stop");
				conver_eve.read("02event", 59, 2);
				conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/2,
				                                                conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
				if(conver_eve.kaiwa() == false) {
					conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/40,
					                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
					eve_state = 4;
				}
				break;
			case 4:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 5;
				}
				break;
			case 5:
				PL.animation.Play("okiru");
				if(PL.animation["okiru"].time >= 0.9f) {
					eve_state = 6;
				}
				break;
			case 6:
				PL.animation.Play("kaoageru");
				if(PL.animation["kaoageru"].time >= 0.9f){
					PL.animation["kaoageru"].time = 0.9f;
				}
				conver_eve.read("02event", 60, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 7;
				}
				break;
				
			case 7:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 8;
				}
				break;
			case 8:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 44;
				break;
			case 44:
				heya.renderer.enabled = false;
				butudan.renderer.enabled = false;
				living.renderer.enabled = true;
				girllight.light.range = 1;
				PL.transform.position = new Vector3(-53.8f, 0.91f, -1.7f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("idle");
				CAM.camera.fieldOfView = 60;
				CAM.transform.rotation = Quaternion.Euler(25f, 285f, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				
				
				eve_state = 50;
				break;
			case 50:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 9;
				}
				break;
			case 9:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 10;
				}
				break;
			case 10:
				conver_eve.read("02event", 61, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 11;
				}
				break;
			case 11:
				oba.transform.rotation = oba.transform.rotation * Quaternion.Euler(0,6,0);
				if(oba.transform.eulerAngles.y >= 180) {
					eve_state = 12;
				}
				break;
			case 12:
				conver_eve.read("02event", 62, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 13;
				}
				break;
			case 13:
				oba.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				oba.transform.position = oba.transform.position + new Vector3(0.06f,0,0);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.x >= -53.75f) {
					eve_state = 43;
				}
				break;
			case 43:
				oba.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				oba.transform.position = oba.transform.position + new Vector3(0,0,-0.06f);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.z <= -1) {
					oba.animation.Play("idle");
					eve_state = 45;
				}
				break;
			case 45:
				// The holor track starts on a single frame, then the state moves on to the
				// conversation.
				BGM.audio.clip = (AudioClip) Resources.Load("holor");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				eve_state = 14;
				break;
			case 14:
				conver_eve.read("02event", 63, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 15;
				}
				break;
			case 15:
				// The player steps back 0.06 along -z on each frame while the camera follows. From
				// -1.7, z drops below -2.1 after 7 frames.
				PL.transform.position = PL.transform.position + new Vector3(0,0,-0.06f);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				if(PL.transform.position.z < -2.1f) {
					eve_state = 42;
				}
				break;
			case 42:
				PL.animation.Play("kaohuru");
				if(PL.animation["kaohuru"].time >= 0.9f){
					PL.animation.Play("idle");
					eve_state = 51;
				}
				break;
			case 51:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 16;
				}
				break;
			case 16:
				conver_eve.read("02event", 64, 1);
				if(conver_eve.kaiwa() == false) {
					// Same as in the first block: the position is saved only on the frame the
					// conversation ends.
					kari = CAM.transform.position;
					eve_state = 17;
				}
				break;
			case 17:
				// kari keeps the camera's position from before the step back. Case 18 snaps the
				// camera back to it once the white flash ends.
				if(CAM.transform.position.z >= kari.z - 0.5f) {
					CAM.transform.Translate(0, 0, -0.1f);
				}
				
				// A white flash lasting about 10 frames at 0.1 per frame, during which the camera
				// backs away.
				fadeout(fade, 1, 0.1f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 18;
				}
				break;
			case 18:
				CAM.transform.position = kari;
				conver_eve.read("02event", 65, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 19;
				}
				break;
			case 19:
				SE.audio.clip = (AudioClip) Resources.Load("yomigaeru");
				if(isSE == false) {
					SE.audio.volume = 0.5f;
					SE.audio.PlayOneShot(SE.audio.clip);
					isSE = true;
				}
				fadeout(fade, 1f, 0.02f);
				if(isFade == false) {
					dim =0;
					eve_state = 20;
				}
				break;
			case 20:
				isSE = false;
				// The overlay here is opaque white rather than black, keeping the screen white
				// from case 19 while oba is moved behind it.
				fade.guiTexture.color = new Color(1, 1, 1, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				oba.transform.position = new Vector3(-53.7f, 1.044f, 0.449f);
				oba.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				eve_state = 21;
				break;
			case 21:
				PL.transform.position = new Vector3(-53.8f, 0.91f, -1.7f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("utumuku_stop");
				zuta.renderer.enabled = true;
				baru2.renderer.enabled = true;
				// Red tint on both lights, with zuta and baru2 shown, for this part.
				LIGHT.light.color = new Color(0.9411765f,0f,0f);
				LIGHT2.light.color = new Color(0.9411765f,0f,0f);
				eve_state = 52;
				break;
			case 52:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 22;
				}
				break;
			case 22:
				// Fades from white (color 1), so the picture clears out of a white screen in about
				// 50 frames.
				fadein(fade, 1f, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 23;
				}
				break;
			case 23:
				conver_eve.read("02event", 66, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 24;
				}
				break;
			case 24:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 25;
				}
				break;
			case 25:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.animation.Play("idle");
				// baru2 is swapped for baru, and both lights are tinted blue behind the black
				// overlay.
				baru.renderer.enabled = true;
				baru2.renderer.enabled = false;
				oba.transform.position = new Vector3(-53.7f, 1.044f, -1f);
				oba.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				LIGHT.light.color = new Color(0.23529412f,0.23529412f,0.627451f);
				LIGHT2.light.color = new Color(0.23529412f,0.23529412f,0.627451f);
				eve_state = 53;
				break;
			case 53:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 26;
				}
				break;
			case 26:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 27;
				}
				break;
			case 27:
				conver_eve.read("02event", 67, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 28;
				}
				break;
			case 28:
				fadeout(fade, 1, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 29;
				}
				break;
			case 29:
				fade.guiTexture.color = new Color(1, 1, 1, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				zuta.renderer.enabled = false;
				baru.renderer.enabled = false;
				LIGHT.light.color = new Color(0.8745098f,0.8745098f,0.8745098f);
				LIGHT2.light.color = new Color(0.8745098f,0.8745098f,0.8745098f);
				PL.transform.position = new Vector3(-53.8f, 0.91f, -2.1f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				CAM.camera.fieldOfView = 60;
				CAM.transform.rotation = Quaternion.Euler(25f, 285f, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				eve_state = 30;
				break;
			case 30:
				fadein(fade, 1, 0.02f);
				oba.animation.Play("utumuku");
				// oba's utumuku is held at 0.3 while the fade runs. The step ends when the fade
				// finishes, not when the animation does.
				if(oba.animation["utumuku"].time >= 0.3f){
					oba.animation["utumuku"].time = 0.3f;
				}
				if(isFade == false) {
					fade_end(fade);
					eve_state = 55;
				}
				break;
			case 55:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 31;
				}
				break;
			case 31:
				conver_eve.read("02event", 68, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 32;
				}
				break;
			case 32:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 33;
				}
				break;
			case 33:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 34;
				break;
			case 34:
				conver_eve.read("02event", 69, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 35;
				}
				break;
			case 35:
				// The volume drops 0.01 per frame over the 150-frame wait, so it reaches 0 after
				// 50 frames.
				BGM.audio.volume -= 0.01f;
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 46;
				}
				break;
			case 46:
				BGM.audio.clip = (AudioClip) Resources.Load("event2");
				// The event2 track starts at 0.8, above the 0.5 used elsewhere.
				BGM.audio.volume = 0.8f;
				BGM.audio.Play();
				eve_state = 47;
				break;
			case 47:
				conver_eve.read("02event", 70, 2);
				// Same centred text offset as in the first block, restored to width/40 when the
				// conversation ends.
				conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/2,
				                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
				if(conver_eve.kaiwa() == false) {
					conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/40,
					                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
					eve_state = 36;
				}
				break;
			case 36:
				conver_eve.read("02event", 71, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 56;
				}
				break;
			case 56:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 37;
				}
				break;
			case 37:
				conver_eve.read("02event", 72, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 57;
				}
				break;
			case 57:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 38;
				}
				break;

			case 38:
				conver_eve.read("02event", 73, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 39;
				}
				break;
			case 39:
				conver_eve.read("02event", 74, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 40;
				}
				break;
			case 40:
				conver_eve.read("02event", 75, 2);
				conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/2,
				                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
				if(conver_eve.kaiwa() == false) {
					conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/40,
					                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
					eve_state = 48;
				}
				break;
			case 48:
				// Drops 0.1 per frame, so from 0.8 the track is silent after 8 frames.
				BGM.audio.volume -= 0.1f;
				if(BGM.audio.volume <= 0) {
					eve_state = 41;
				}
				break;
			case 41:
				living.renderer.enabled = false;
				// Flags 24 and 55 are cleared and flag 28 is set before the reload.
				Game.game_flag[24] = 0;
				Game.game_flag[55] = 0;
				Game.game_flag[28] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
			}
		}


//振り返った女の子が近づいてくる演出
		if(Game.game_flag[26] == 1) {
			// Triggered by flag 26. It ends by handing control back in game_mode 4.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				// On each frame the BGM drops by 0.02 and utumuku plays at 0.3 speed. The step
				// ends when the clip time reaches 0.3, so how much volume is lost depends on how
				// many frames that takes.
				BGM.audio.volume -= 0.02f;
				PL.animation.Play("utumuku");
				PL.animation["utumuku"].speed = 0.3f;
				if(PL.animation["utumuku"].time >= 0.3f){
					eve_state = 8;
				}
				break;
			case 8:
				BGM.audio.clip = (AudioClip) Resources.Load("event1");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				eve_state = 9;
				break;
			case 9:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 10;
				}
				break;
			case 10:
				PL.animation.Play("idle");
				eve_state = 11;
				break;
			case 11:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 1;
				}
				break;
			case 1:
				conver_eve.read("02event", 76, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 2;
				}
				break;
			case 2:
				// A white fadeout at 0.08 per frame, reaching full alpha in about 13 frames.
				fadeout(fade, 1, 0.08f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 3;
				}
				break;
			case 3:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				// Flag 25 is cleared while the screen is covered.
				Game.game_flag[25] = 0;
				eve_state = 4;
				break;
			case 4:
				// At 0.08 per frame the overlay clears in about 13 frames.
				fadein(fade, 1, 0.08f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 7;
				}
				break;

			case 7:
				PL.animation.Play("kaohuru");
				if(PL.animation["kaohuru"].time >= 0.9f){
					PL.animation.Play("idle");
					eve_state = 12;
				}
				break;
			case 12:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 5;
				}
				break;
			case 5:
				conver_eve.read("02event", 77, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 6;
				}
				break;
			case 6:
				// Flag 26 is cleared, flag 27 is set, and flags 33 and 36 are cleared. game_mode 4
				// then shows only buttons 1 and 3, as flags 83 and 84 allow.
				Game.game_flag[26] = 0;
				Game.game_flag[27] = 1;
				Game.game_flag[33] = 0;
				Game.game_flag[36] = 0;
				eve_state = 0;
				Game.game_mode = 4;
				break;
			}
		}


//屋根裏の暗転開始演出 縦スクロール
		if(Game.game_flag[27] == 1 && Game.game_flag[55] == 1) {
			// Triggered only when flags 27 and 55 are both set. It ends by loading the op scene
			// rather than test.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				Game.idou_state = 0;
				Game.rotate_state = 0;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 1;
				break;
			case 1:
				heya.renderer.enabled = true;
				butudan.renderer.enabled = true;
				girllight.light.range = 2.3f;
				
				// Flag 29 stays set for the bedroom part and is cleared in case 11 when the scene
				// changes.
				Game.game_flag[29] = 1;
				oba.SetActive(true);
				oba.transform.position = new Vector3(-56.1f, 1.044f, 4.318f);
				oba.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				oba.animation.Play("idle");
				CAM.transform.position = new Vector3(4.68f, 6.3f, -4.5f);
				CAM.transform.rotation = Quaternion.Euler(42.4f, 314.4f, 358.2f );
				CAM.camera.fieldOfView = 45;
				eve_state = 2;
				break;
			case 2:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 3;
				}
				break;
			case 3:
				PL.transform.position = new Vector3(2.732f, 0.44f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				PL.animation.Play("neru_stop");
				conver_eve.read("02event", 80, 2);
				conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/2,
				                                                conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
				if(conver_eve.kaiwa() == false) {
					conver_eve.tex.guiText.pixelOffset = new Vector2(conver_eve.guiTexture.pixelInset.x + conver_eve.guiTexture.pixelInset.width/40,
					                                                 conver_eve.guiTexture.pixelInset.y + conver_eve.guiTexture.pixelInset.height - conver_eve.guiTexture.pixelInset.height/20);
					eve_state = 4;
				}
				break;
			case 4:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 5;
				}
				break;
			case 5:
				PL.animation.Play("okiru");
				if(PL.animation["okiru"].time >= 0.9f) {
					eve_state = 39;
				}
				break;
			case 39:
				stop_count ++;
				if(stop_count >= 30) {
					stop_count = 0;
					eve_state = 6;
				}
				break;
			case 6:
				PL.animation.Play("kaoageru");
				if(PL.animation["kaoageru"].time >= 0.9f){
					PL.animation["kaoageru"].time = 0.9f;
				}
				conver_eve.read("02event", 81, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 7;
				}
				break;
			case 7:
				conver_eve.read("02event", 82, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 30;
				}
				break;
			case 30:
				stop_count ++;
				if(stop_count >= 30) {
					stop_count = 0;
					eve_state = 8;
				}
				break;
			case 8:
				PL.animation.Play("idle");
				PL.transform.position = new Vector3(2.732f, 1.36f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				conver_eve.read("02event", 83, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 9;
				}
				break;
			case 9:
				// The same 6-degree turn, but the player was set to 180 in case 8, so reaching 269
				// takes 15 frames.
				PL.transform.rotation = Quaternion.Euler(0f, PL.transform.rotation.eulerAngles.y + 6, 0);
				if(PL.transform.rotation.eulerAngles.y >= 269f) {
					eve_state = 10;
				}
				break;
			case 10:
				conver_eve.read("02event", 84, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 11;
				}
				break;
			case 11:
				fadeout(fade, 0, 0.02f);
				// The scene swap happens on the same frame the fadeout finishes, while the overlay
				// is still at full black alpha.
				if(isFade == false) {
					heya.renderer.enabled = false;
					butudan.renderer.enabled = false;
					living.renderer.enabled = true;
					girllight.light.range = 1;
					Game.game_flag[29] = 0;
					PL.transform.position = new Vector3(-53.8f, 0.91f, -1.7f);
					PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
					CAM.camera.fieldOfView = 60;
					CAM.transform.rotation = Quaternion.Euler(25f, 285f, 0);
					CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;

					dim = 0;
					eve_state = 12;
				}
				break;
			case 12:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 13;
				break;
			case 13:
				fadein(fade, 0, 0.02f);
				// The camera is enabled on every frame of this fade.
				CAM.camera.enabled = true;
				if(isFade == false) {
					fade_end(fade);
					eve_state = 37;
				}
				break;
			case 37:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 14;
				}
				break;
			case 14:
				conver_eve.read("02event", 85, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 15;
				}
				break;
			case 15:
				oba.transform.rotation = oba.transform.rotation * Quaternion.Euler(0,6,0);
				if(oba.transform.eulerAngles.y >= 180) {
					eve_state = 38;
				}
				break;
			case 38:
				stop_count ++;
				if(stop_count >= 30) {
					stop_count = 0;
					eve_state = 27;
				}
				break;
			case 27:
				PL.animation.Play("utumuku");
				if(PL.animation["utumuku"].time >= 0.3f){
					PL.animation["utumuku"].time = 0.3f;
					eve_state = 16;
				}
				break;
			case 16:
				conver_eve.read("02event", 86, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 17;
				}
				break;
			case 17:
				oba.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				oba.transform.position = oba.transform.position + new Vector3(0.06f,0,0);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.x >= -53.75f) {
					eve_state = 28;
				}
				break;
			case 28:
				oba.transform.rotation = Quaternion.Euler(0.0f,180.0f,0.0f);
				oba.transform.position = oba.transform.position + new Vector3(0,0,-0.06f);
				oba.animation.Play("walk");
				oba.animation["walk"].speed = 2;
				if(oba.transform.position.z <= -1) {
					oba.animation.Play("idle");
					eve_state = 40;
				}
				break;
			case 40:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 41;
				}
				break;
			case 41:
				BGM.audio.clip = (AudioClip) Resources.Load("holor");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				eve_state = 18;
				break;
			case 18:
				PL.animation.Play("idle");
				conver_eve.read("02event", 87, 1);
				if(conver_eve.kaiwa() == false) {
					// The track is stopped outright when the conversation ends, not faded.
					BGM.audio.Stop();
					eve_state = 31;
				}
				break;
			case 31:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 29;
				}
				break;
			case 29:
				oba.animation.Play("utumuku");
				if(oba.animation["utumuku"].time >= 0.3f){
					oba.animation["utumuku"].time = 0.3f;
					eve_state = 32;
				}
				break;
			case 32:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 19;
				}
				break;
			case 19:
				// This effect plays once at full volume, and the state moves on in the same frame.
				SE.audio.clip = (AudioClip) Resources.Load("houtyou");
				if(isSE == false) {
					SE.audio.volume = 1;
					SE.audio.PlayOneShot(SE.audio.clip);
					isSE = true;
				}
				eve_state = 43;
				break;
			case 43:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 20;
				}
				break;
			case 20:
				isSE = false;
				conver_eve.read("02event", 88, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 21;
				}
				break;
			case 21:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 22;
				}
				break;
			case 22:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				eve_state = 33;
				break;
			case 33:
				stop_count ++;
				if(stop_count >= 60) {
					stop_count = 0;
					eve_state = 23;
				}
				break;
			case 23:
				// isBGM makes the event3 track start only on the first frame of this step. It is
				// cleared when the conversation ends.
				if(isBGM == false) {
					BGM.audio.clip = (AudioClip) Resources.Load("event3");
					BGM.audio.volume = 0.5f;
					BGM.audio.Play();
					isBGM = true;
				}
				conver_eve.read("02event", 89, 2);
				if(conver_eve.kaiwa() == false) {
					isBGM = false;
					eve_state = 34;
				}
				break;
			case 34:
				stop_count ++;
				if(stop_count >= 120) {
					stop_count = 0;
					eve_state = 24;
				}
				break;
			case 24:
				conver_eve.read("02event", 90, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 25;
				}
				break;
			case 25:
				BGM.audio.volume -= 0.01f;
				stop_count ++;
				// The volume drops 0.01 per frame over a 300-frame wait, so from 0.5 it is at 0
				// after 50 frames.
				if(stop_count >= 300) {
					stop_count = 0;
					eve_state = 26;
				}
				break;
			case 26:
				// Flag 32 is set and eve_state is reset before the op scene loads.
				Game.game_flag[32] = 1;
				eve_state = 0;
				Application.LoadLevel("op");
				break;
			}
		}


//振り返った女の子がまたひっかかる演出(２人はつづかない。)
		if(Game.game_flag[35] == 1) {
			// Triggered by flag 35. It opens with a white flash and ends by returning to play in
			// game_mode 1.
			Game.game_mode = 3;
			switch(eve_state) {
			case 0:
				SE.audio.clip = (AudioClip) Resources.Load("yomigaeru");
				if(isSE == false) {
					SE.audio.volume = 0.5f;
					SE.audio.PlayOneShot(SE.audio.clip);
					isSE = true;
				}
				fadeout(fade, 1f, 0.02f);
				if(isFade == false) {
					dim =0;
					eve_state = 13;
				}
				break;
			case 13:
				stop_count ++;
				if(stop_count >= 90) {
					stop_count = 0;
					eve_state = 1;
				}
				break;
			case 1:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				isSE = false;
				BGM.audio.clip = (AudioClip) Resources.Load("kiokunokakera");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				butudan.renderer.enabled = false;
				// Flag 37 stays set while this part runs and is cleared in case 8.
				Game.game_flag[37] = 1;
				PL.transform.position = new Vector3(-1.67f, -2.86f, 2.29f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				CAM.transform.position = new Vector3(4.68f, 6.3f, -4.5f);
				CAM.transform.rotation = Quaternion.Euler(42.4f, 314.4f, 358.2f );
				CAM.camera.fieldOfView = 45;
				eve_state = 14;
				break;
			case 14:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 2;
				}
				break;
			case 2:
				conver_eve.read("02event", 100, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 3;
				}
				break;
			case 3:
				fadein(fade, 0f, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 4;
				}
				break;
			case 4:
				conver_eve.read("02event", 101, 3);
				if(conver_eve.kaiwa() == false) {
					eve_state = 5;
				}
				break;
			case 5:
				fadeout(fade, 0, 0.02f);
				if(isFade == false) {
					dim = 0;
					eve_state = 6;
				}
				break;
			case 6:
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				butudan.renderer.enabled = true;
				eve_state = 7;
				break;
			case 7:
				conver_eve.read("02event", 102, 2);
				if(conver_eve.kaiwa() == false) {
					eve_state = 8;
				}
				break;
			case 8:
				Game.game_flag[37] = 0;
				CAM.camera.fieldOfView = 60;
				PL.transform.position = new Vector3(0.109f, 0.673f, -2.472f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("utumuku_stop");
				CAM.transform.rotation = Quaternion.Euler(30, 310, 0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				eve_state = 9;
				break;
			case 9:
				BGM.audio.volume -= 0.01f;
				fadein(fade, 1, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 15;
				}
				break;
			case 15:
				stop_count ++;
				if(stop_count >= 150) {
					stop_count = 0;
					eve_state = 10;
				}
				break;
			case 10:
				conver_eve.read("02event", 103, 1);
				if(conver_eve.kaiwa() == false) {
					eve_state = 12;
				}
				break;
			case 12:
				BGM.audio.clip = (AudioClip) Resources.Load("map");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				// Hands back to play like the flag 16 block, but with cameractr.mx at 30 instead
				// of 0.
				cameractr.mx = 30;
				cameractr.my = 310;
				Game.game_flag[35] = 0;
				Game.game_flag[36] = 1;
				eve_state = 0;
				Game.game_mode = 1;
				break;
			}
		}


//図書室へドア移動
		if(Game.game_flag[59] == 1) {
			switch(eve_state) {
			case 0:
				// Room-change blocks set game_mode 3 only in case 0, unlike the cutscenes, and set
				// it back to 1 when done.
				Game.game_mode = 3;
				BGM.audio.clip = (AudioClip) Resources.Load("map");
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
				girllight.light.enabled = false;

				tosyositu.renderer.enabled = true;
				tosyo_tobira.renderer.enabled = true;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(61.1f, 1.1286f, -3.5f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("idle");

				Game.idou_state = 0;
				Game.rotate_state = 0;

				CAM.transform.rotation = Quaternion.Euler(0,0,0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				cameractr.my = 0;
				LIGHT.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);
				LIGHT2.light.color = new Color(0.8745098f,0.49019608f,0.14901961f);

				eve_state = 1;
				break;
			case 1:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 2;
				}
				break;
			case 2:
				// First-visit check. While flag 4 is 0, the block plays a message from 03sonota
				// and then sets the flag, so later visits go straight to case 4. A value other
				// than 0 or 1 matches neither branch and keeps the block in case 2.
				if(Game.game_flag[4] == 0) {
					eve_state = 3;
				}
				else if(Game.game_flag[4] == 1) {
					eve_state = 4;
				}
				break;

			case 3:
				conver_eve.read("03sonota",4,1);
				if(conver_eve.kaiwa() == false) {
					Game.game_flag[4] = 1;
					eve_state = 4;
				}
				break;

			case 4:
				Game.game_flag[59] = 0;
				Game.game_mode = 1;
				eve_state = 0;
				break;
			}
		}

//図書室から戻る関数
		if(Game.game_flag[60] == 1) {
		
			// idle is played on every frame this block is active, overriding any clip the player
			// had.
			PL.animation.Play("idle");
			switch(eve_state) {
			case 0:
				Game.game_mode = 3;
				
				conver_eve.read("03sonota",5,1);
				if(conver_eve.kaiwa() == false) {
					// The conversation decides the exit: after it ends, the flag whose index is in
					// conver_eve.flag is set to 1. Flag 61 leads to a fade-out and reload, and
					// flag 62 returns to play at once. If neither is set, the block stays in case
					// 0 and reads the conversation again on the next frame.
					Game.game_flag[conver_eve.flag] = 1;
					
					if(Game.game_flag[61] == 1) {
						eve_state = 1;
					}
					else if(Game.game_flag[62] == 1) {
						eve_state = 3;
					}
				}
				break;
			case 1:
				BGM.audio.volume -= 0.01f;
				// Fades to black at 0.01 per frame, about 100 frames, while the volume drops 0.01
				// per frame and reaches 0 from 0.5 after 50.
				fadeout(fade, 0, 0.01f);
				if(isFade == false) {
					eve_state = 2;
				}
				break;
			case 2:
				tosyositu.renderer.enabled = false;
				tosyo_tobira.renderer.enabled = false;
				girllight.light.enabled = true;
				Game.game_flag[60] = 0;
				Game.game_flag[61] = 0;
				Game.game_flag[63] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
				
			case 3:
				Game.game_flag[60] = 0;
				Game.game_flag[62] = 0;
				Game.game_mode = 1;
				eve_state = 0;
				break;
			}
		}

//ゆっくり動く子がいる部屋へドア移動
		if(Game.game_flag[69] == 1) {
			switch(eve_state) {
			case 0:
				Game.game_mode = 3;
				// The track depends on flag 27: event1 once it is set, map otherwise.
				if(Game.game_flag[27] == 1) {BGM.audio.clip = (AudioClip) Resources.Load("event1");}
				else {BGM.audio.clip = (AudioClip) Resources.Load("map");}
				BGM.audio.volume = 0.5f;
				BGM.audio.Play();
			
				heya.renderer.enabled = true;
				heya_tobira.renderer.enabled = true;
				butudan.renderer.enabled = true;
				
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(2.73f,0.65f,-3.07f);
				PL.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
				PL.animation.Play("idle");
				
				CAM.transform.rotation = Quaternion.Euler(0,0,0);
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -5) + PL.transform.position;
				
				Game.idou_state = 0;
				Game.rotate_state = 0;
				cameractr.my = 0;
				LIGHT.light.color = new Color(1,1,1);
				LIGHT2.light.color = new Color(1,1,1);
				
				eve_state = 1;
				break;
			case 1:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 2;
				}
				break;
			case 2:
				// Same first-visit pattern as the door block above, keyed on flag 6 and the
				// 03sonota message.
				if(Game.game_flag[6] == 0) {
					eve_state = 3;
				}
				else if(Game.game_flag[6] == 1) {
					eve_state = 5;
				}
				break;
				
			case 3:
				conver_eve.read("03sonota",7,1);
				if(conver_eve.kaiwa() == false) {
					Game.game_flag[6] = 1;
					eve_state = 4;
				}
				break;
				
			case 4:
				Game.game_flag[6] = 1;
				eve_state = 5;
				break;
				
			case 5:
				Game.game_flag[69] = 0;
				Game.game_mode = 1;
				eve_state = 0;
				break;
			}
		}

//ゆっくり動く子がいる部屋から戻る関数
		if(Game.game_flag[70] == 1) {
			
			PL.animation.Play("idle");
			switch(eve_state) {
			case 0:
				Game.game_mode = 3;
				
				// Same exit choice as the flag 60 block, with flags 71 and 72 deciding between
				// reloading and returning to play.
				conver_eve.read("03sonota",8,1);
				if(conver_eve.kaiwa() == false) {
					Game.game_flag[conver_eve.flag] = 1;
					
					if(Game.game_flag[71] == 1) {
						eve_state = 1;
					}
					else if(Game.game_flag[72] == 1) {
						eve_state = 3;
					}
				}
				break;
			case 1:
				BGM.audio.volume -= 0.01f;
				fadeout(fade, 0, 0.01f);
				if(isFade == false) {
					eve_state = 2;
				}
				break;
			case 2:
				heya.renderer.enabled = false;
				heya_tobira.renderer.enabled = false;
				butudan.renderer.enabled = false;
				
				Game.game_flag[70] = 0;
				Game.game_flag[71] = 0;
				Game.game_flag[73] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
				
			case 3:
				Game.game_flag[70] = 0;
				Game.game_flag[72] = 0;
				Game.game_mode = 1;
				eve_state = 0;
				break;
			}
		}

//森へドア移動
		if(Game.game_flag[78] == 1) {
			// Flag 85 is set on every frame this block runs and stays set after it ends. The
			// return block below clears it when leaving through flag 80.
			Game.game_flag[85] = 1;
			switch(eve_state) {
			case 0:
				Game.game_mode = 3;
				// The track depends on flag 27: event1 at 0.5 once it is set, wind at 1.2
				// otherwise.
				if(Game.game_flag[27] == 1) {BGM.audio.clip = (AudioClip) Resources.Load("event1");
					BGM.audio.volume = 0.5f;
				}
				else {BGM.audio.clip = (AudioClip) Resources.Load("wind");
					BGM.audio.volume = 1.2f;
				}
				
				BGM.audio.Play();
			
				hashi.renderer.enabled = true;
				hosi.renderer.enabled = true;
				
				Game.idou_state = 0;
				Game.rotate_state = 0;
				fade.guiTexture.color = new Color(0, 0, 0, 1);
				fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				fade.guiTexture.enabled = true;
				PL.transform.position = new Vector3(-165.7f,9.154f,82.01f);
				PL.transform.rotation = Quaternion.Euler(0.0f,90.0f,0.0f);
				PL.animation.Play("idle");
				
				CAM.transform.rotation = Quaternion.Euler(-30,300,0);
				// The camera sits further back here, using the offset (0, 1, -7.5) under a -30
				// degree pitch. cameractr.mx and my get the same -30 and 300, so the camera
				// controller starts from this pose.
				CAM.transform.position = CAM.transform.rotation * new Vector3(0f, 1, -7.5f) + PL.transform.position;
				cameractr.mx = -30;
				cameractr.my = 300;
				LIGHT.light.color = new Color(0.5882353f,0.8745098f,0.5882353f);
				LIGHT2.light.color = new Color(0.5882353f,0.8745098f,0.5882353f);

				eve_state = 1;
				break;

			case 1:
				fadein(fade, 0, 0.02f);
				if(isFade == false) {
					fade_end(fade);
					eve_state = 2;
				}
				break;
			
			case 2:
				// Only when flags 33 and 36 are both set does arriving here set flag 25 and clear
				// those two. If only one is set, nothing changes.
				if(Game.game_flag[33] == 1 && Game.game_flag[36] == 1) {
					Game.game_flag[25] = 1;
					Game.game_flag[33] = 0;
					Game.game_flag[36] = 0;
				}
				Game.game_flag[78] = 0;
				// Control returns in game_mode 4 rather than 1, so the button switch applies the
				// flag 83 and 84 rules.
				Game.game_mode = 4;			
				eve_state = 0;

				break;
			}
		}

//森からもどるイベント
		if(Game.game_flag[79] == 1) {

			PL.animation.Play("idle");
			switch(eve_state) {
			case 0:
				Game.game_mode = 3;
				
				// Same exit choice, with flags 80 and 81. Leaving through 80 also clears flag 85,
				// set on entry above.
				conver_eve.read("03sonota",17,1);
				if(conver_eve.kaiwa() == false) {
					Game.game_flag[conver_eve.flag] = 1;
					if(Game.game_flag[80] == 1) {
						eve_state = 1;
					}
					else if(Game.game_flag[81] == 1) {
						eve_state = 3;
					}
				}
				break;
			case 1:
				BGM.audio.volume -= 0.01f;
				fadeout(fade, 0, 0.01f);
				if(isFade == false) {
					eve_state = 2;
				}
				break;
			case 2:
				hashi.renderer.enabled = false;
				hosi.renderer.enabled = false;
				
				Game.game_flag[79] = 0;
				Game.game_flag[80] = 0;
				Game.game_flag[85] = 0;
				Game.game_flag[82] = 1;
				eve_state = 0;
				Application.LoadLevel("test");
				break;
				
			case 3:
				Game.game_flag[79] = 0;
				Game.game_flag[81] = 0;
				Game.game_mode = 4;
				eve_state = 0;
				break;
			}
		}

	}

	/// <summary>
	/// Darkens toward a grey level: color sets R, G and B alike, so 0 fades to black and 1 to
	/// white, and alpha equals dim. Each call adds speed to dim, and isFade stays true until dim
	/// reaches 1, which takes about 50 calls at speed 0.02 from 0. dim is not reset here, so
	/// callers zero it directly or through fade_end before the next fade; otherwise the next fade
	/// starts part-way.
	/// </summary>
	public void fadeout(GameObject obj, float color, float speed) {
		isFade = true;
		// The inset is refreshed on every call, so the overlay matches the current screen size.
		obj.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		obj.guiTexture.enabled = true;
		dim = dim + speed;
		obj.guiTexture.color = new Color(color, color, color, dim);
		if(dim >= 1) {
			isFade = false;
		}
	}
	
	/// <summary>
	/// Mirror of fadeout: alpha is 1 - dim, so with dim starting at 0 the overlay starts opaque in
	/// the given grey and clears as dim climbs. At speed 0.08 it is clear after about 13 calls.
	/// </summary>
	public void fadein(GameObject obj, float color, float speed) {
		isFade = true;
		obj.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		obj.guiTexture.enabled = true;
		dim = dim + speed;
		obj.guiTexture.color = new Color(color, color, color, 1-dim);
		if(dim >= 1) {
			isFade = false;
		}
	}
	
	/// <summary>
	/// Zeroes dim and hides the overlay, ending a fade with nothing drawn. Steps that need the
	/// screen to stay covered after a fadeout either skip this and only zero dim, or call it and
	/// then show the overlay again with an opaque colour.
	/// </summary>
	public void fade_end(GameObject obj) {
		dim = 0;
		obj.guiTexture.enabled = false;
	}
}
