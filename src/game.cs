/*
 * Runs scripted cutscenes and a few choice events as per-frame state machines, along with the fade
 * overlay helpers they use. Start looks up textures, scene objects and the eight direction buttons
 * once. After that, each Update shows or hides the buttons according to game_mode and picks the
 * speaker portrait for the current conversation page. It then runs the switch of every block whose
 * entry in the static game_flag array is 1. Each block moves the shared eve_state on one step when
 * a fade, animation, frame count or conversation finishes, and on its last step either returns
 * game_mode to 1 or loads the "event" scene. fadein, fadeout and fade_end share dim and isFade
 * with those blocks, so a fade call is repeated every frame until isFade turns false.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	/// <summary>
	/// Kept null; Update assigns it for speaker code 0, which leaves the portrait with no texture.
	/// </summary>
	public static Texture nonetex;
	public static Texture syoujo;
	public static Texture sirousagi;
	public static Texture oba;
	/// <summary>
	/// Conversation box component found in Start. Blocks call its read with a resource name and two
	/// numbers, then call kaiwa, on every frame, and move on only when kaiwa returns false.
	/// </summary>
	public static ConvSys conver;
	public bool isConv;
	public static int idou_state;
	public static int rotate_state;
	/// <summary>
	/// Step number of whichever event block is running. The numbers are labels, not an order: the
	/// opening goes 0, 22, 1, 2, 18, 3, 28, 4, 5 and so on. Every block reads and writes this one
	/// field, so if two event flags were 1 in the same frame, both switches would act on it.
	/// </summary>
	public int eve_state;
	public GameObject sbtn;
	public GameObject PL;
	public GameObject CAM;
	/// <summary>
	/// Fade progress shared by fadein and fadeout. Each call adds its speed, and the fade counts as
	/// done once dim reaches 1. fade_end, or a direct dim = 0, has to reset it before the next
	/// fade; otherwise that next fade would finish on its first call.
	/// </summary>
	public float dim;
	public GameObject fade;
	/// <summary>
	/// Set true by every fade call and false on the call that takes dim to 1. Blocks read it right
	/// after the call to decide whether to leave the state.
	/// </summary>
	public bool isFade;
	/// <summary>
	/// Second full-screen overlay. The wake-up sequences scale it by 1.5, place it at z -10 and
	/// clear it at speed 0.01, half the rate used for fade.
	/// </summary>
	public GameObject fade_boke;
	public GameObject eveCam;
	public GameObject usa;
	public GameObject baru;
	/// <summary>
	/// Filled by tag in Start. Update loops over indices 0 to 7, so an entry left null would throw
	/// there on the first frame.
	/// </summary>
	public GameObject[] btn = new GameObject[8];
	/// <summary>
	/// Static event flags, 100 entries. A block in Update runs while its entry is 1. Finishing
	/// blocks clear their own entry and may set others, which is how one event leads to the next.
	/// Because the array is static, it keeps its values across Application.LoadLevel.
	/// </summary>
	public static int[] game_flag = new int[100];
	/// <summary>
	/// Static UI mode read at the top of Update. 1 shows the eight buttons; 2 and 3 hide them and
	/// the save button; any other value changes nothing. Event blocks set 3 while they run and 1
	/// when they end.
	/// </summary>
	public static int game_mode = 1;
	public Vector3 kari;
	public GameObject BGM;
	public GameObject SE;
	/// <summary>
	/// Play-once latches. A state that starts music or a sound sets its latch after the first frame
	/// so the clip is not restarted on every Update. The latch is cleared when that state ends so a
	/// later state can play again.
	/// </summary>
	public bool isBGM;
	public bool isSE;
	public GameObject hosizora;
	public GameObject hotaru;
	public GameObject Glight;
	/// <summary>
	/// Frame counter for pauses. A wait state adds 1 per Update, resets the counter to 0 at its
	/// limit and moves on, so the next wait starts from zero. Limits count frames, so 120 lasts two
	/// seconds only at 60 frames per second.
	/// </summary>
	public int stop_count;
	// Use this for initialization
	void Start () {
		// Resources.Load returns null for a name it cannot find, and the as cast also gives null
		// for an asset that is not a texture. A wrong name therefore shows up as an empty portrait
		// rather than an error here.
		nonetex = null;
		syoujo = Resources.Load("hgirl6") as Texture;
		sirousagi = Resources.Load("usa") as Texture;
		oba = Resources.Load("oba_kao") as Texture;
		// GameObject.Find and the tag lookups below return null when nothing matches. Update uses
		// these fields every frame without checks, so each named object and tag must exist in the
		// scene.
		conver = GameObject.Find("kaiwabox").GetComponent<ConvSys>();
		PL = GameObject.FindGameObjectWithTag("Player");
		CAM = GameObject.FindGameObjectWithTag("MainCamera");
		eveCam = GameObject.FindGameObjectWithTag("eveCAM");
		usa = GameObject.FindGameObjectWithTag("usagi");
		baru = GameObject.FindGameObjectWithTag("ba-ru");
		btn[0] = GameObject.FindGameObjectWithTag("UPbtn");
		btn[1] = GameObject.FindGameObjectWithTag("RIGHTbtn");
		btn[2] = GameObject.FindGameObjectWithTag("DOWNbtn");
		btn[3] = GameObject.FindGameObjectWithTag("LEFTbtn");
		btn[4] = GameObject.FindGameObjectWithTag("rUbtn");
		btn[5] = GameObject.FindGameObjectWithTag("rRbtn");
		btn[6] = GameObject.FindGameObjectWithTag("rDbtn");
		btn[7] = GameObject.FindGameObjectWithTag("rLbtn");
		sbtn = GameObject.FindGameObjectWithTag("SAVEbtn");
		idou_state = 0;
		rotate_state = 0;
		// FindChild looks only among this object's direct children for a plain name, so both
		// overlays must be children of the object that holds this component.
		fade = transform.FindChild("fade").gameObject;
		fade_boke = transform.FindChild("fade_boyake").gameObject;
		BGM = GameObject.FindGameObjectWithTag("bgm");
		SE = GameObject.FindGameObjectWithTag("se");
		hosizora = GameObject.FindGameObjectWithTag("hosizora");
		hotaru = GameObject.FindGameObjectWithTag("hotaru");
		Glight = GameObject.FindGameObjectWithTag("gamelight");
	}
	
	// Update is called once per frame
	void Update () {
		// The save button is shown only in the level named test. The game_mode switch below runs
		// afterwards and hides it again in modes 2 and 3, so in those modes this check has no
		// visible effect.
		if (Application.loadedLevelName == "test") {
			sbtn.guiTexture.enabled = true;
		}
		if (Application.loadedLevelName != "test") {
			sbtn.guiTexture.enabled = false;
		}
		switch (game_mode) {
			case 1:
				for (var i = 0; i <= 7; i++) {
					btn[i].guiTexture.enabled = true;
				}
				break;
			case 2:
				for (var i = 0; i <= 7; i++) {
					btn[i].guiTexture.enabled = false;
				}
				sbtn.guiTexture.enabled = false;
				break;
			case 3:
				for (var i = 0; i <= 7; i++) {
					btn[i].guiTexture.enabled = false;
				}
				sbtn.guiTexture.enabled = false;
				break;
			default:
				break;
		}
		// While the box reports isConv, the portrait follows the character code of the current
		// page: 0 clears it, 1 to 3 pick the textures loaded in Start, and any other code keeps
		// the texture already shown.
		if (conver.isConv == true) {
			switch (conver.Conv[conver.pagecount].character) {
				case 0:
					conver.chara.guiTexture.texture = nonetex;
					break;
				case 1:
					conver.chara.guiTexture.texture = syoujo;
					break;
				case 2:
					conver.chara.guiTexture.texture = sirousagi;
					break;
				case 3:
					conver.chara.guiTexture.texture = oba;
					break;
				default:
					break;
			}
		}
		// Opening sequence, run while flag 0 is 1. A state whose condition has not been met runs
		// again on the next frame, so state bodies are written to be repeated: positions are
		// reassigned, clips replayed and fades called again until isFade drops.
		if (game_flag[0] == 1) {
			// Set on every frame the flag is 1, so the button switch at the top of each following
			// Update keeps the controls hidden.
			game_mode = 3;
			switch (eve_state) {
				case 0:
					// Both overlays start fully opaque black over the whole screen, so the scene
					// stays hidden while the player and camera are moved into place.
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					fade_boke.guiTexture.color = new Color(0, 0, 0, 1);
					fade_boke.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade_boke.guiTexture.enabled = true;
					fade_boke.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					fade_boke.transform.position = new Vector3(0, 0, -10);
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					usa.renderer.enabled = false;
					CAM.transform.rotation = Quaternion.Euler(0, 200, 0);
					// Places the camera at its own rotation applied to (0, 1, -5), offset from the
					// player. With yaw 200, sin is about -0.342 and cos about -0.940, which gives
					// an offset of about (1.71, 1, 4.70).
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					// State 22 is a 120-frame wait on the black screen before the first
					// conversation.
					eve_state = 22;
					break;
				case 22:
					stop_count++;
					if (stop_count >= 120) {
						stop_count = 0;
						eve_state = 1;
					}
					break;
				case 1:
					conver.read("01opening", 1, 2);
					// Centres the text horizontally while this conversation runs. For an inset of
					// (0, 0, 800, 200), this gives (400, 190), and the left-aligned offset
					// restored below gives (20, 190).
					conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 2), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
					// The state advances only on the frame kaiwa returns false. On that frame the
					// text is moved back to the left-aligned position used by later conversations.
					if (!conver.kaiwa()) {
						conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 40), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
						eve_state = 2;
					}
					break;
				case 2:
					PL.transform.position = new Vector3(-1.692f, 0.032f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					PL.animation.Play("neru_stop");

					// At speed 0.02, dim takes about 50 calls to reach 1 while alpha falls from
					// 0.98 towards 0. fade_end then resets dim and hides the overlay.
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 18;
					}
					break;
				case 18:
					PL.animation.Play("okiru");
					// AnimationState.time is in seconds, so the state moves on once the clip has
					// played for 0.9 seconds.
					if (PL.animation["okiru"].time >= 0.9f) {
						eve_state = 3;
					}
					break;
				case 3:
					// fade_boke clears at 0.01, about 100 frames, after fade is already hidden, so
					// only the second overlay is still on screen during this step.
					fadein(fade_boke, 0, 0.01f);
					if (isFade == false) {
						fade_end(fade_boke);
						eve_state = 28;
					}
					break;
				case 28:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 4;
					}
					break;
				case 4:
					PL.animation.Play("kaoageru");
					if (PL.animation["kaoageru"].time >= 0.9f) {
						// Clamping the time at 0.9 on every frame holds the clip at that pose for
						// as long as this state's conversation runs.
						PL.animation["kaoageru"].time = 0.9f;
					}
					conver.read("01opening", 2, 1);
					if (!conver.kaiwa()) {
						eve_state = 5;
					}
					break;
				case 5:
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					PL.animation.Play("idle");
					eveCam.camera.enabled = true;
					// The clip is reassigned on every frame, but PlayOneShot runs only on the
					// first because of isSE. isSE is cleared later, in state 19.
					SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
					if (isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
					// The event camera moves along its local z by 2% of its current world z each
					// frame. At z = -50 that is a step of -1, so the step grows as z moves away
					// from 0. Once z reaches -56, the 120-frame wait begins.
					if (eveCam.transform.position.z > -56) {
						eveCam.transform.Translate(new Vector3(0, 0, eveCam.transform.position.z * 0.02f));
					}
					if (eveCam.transform.position.z <= -56) {
						stop_count++;
						if (stop_count >= 120) {
							stop_count = 0;
							eve_state = 29;
						}
					}
					break;
				case 29:
					// Covers the screen again before the event camera is switched off, so the
					// change back to the main camera happens behind black.
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					eveCam.camera.enabled = false;
					eve_state = 30;
					break;
				case 30:
					fadein(fade, 0, 0.04f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 19;
					}
					break;
				case 19:
					// Clears the latch set in state 5 so a later sound can play through it.
					isSE = false;
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 23;
					}
					break;
				case 23:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 6;
					}
					break;
				case 6:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					PL.animation.Play("idle");
					conver.read("01opening", 3, 1);
					if (!conver.kaiwa()) {
						// Clearing isBGM lets the next block that uses the latch start music
						// again. usa is made visible for the camera turn that follows.
						isBGM = false;
						eve_state = 7;
						usa.renderer.enabled = true;
					}
					break;
				case 7:
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					// Yaw drops 1 degree per frame. From the 200 set in state 0, it reaches 173
					// after 27 frames, the first value below 174. eulerAngles reports 0 to 360, so
					// the test depends on the yaw staying clear of the 0/360 wrap.
					CAM.transform.rotation = Quaternion.Euler(0, CAM.transform.eulerAngles.y - 1, 0);
					if (CAM.transform.eulerAngles.y < 174) {
						eve_state = 24;
					}
					break;
				case 24:
					stop_count++;
					if (stop_count >= 30) {
						stop_count = 0;
						eve_state = 8;
					}
					break;
				case 8:
					conver.read("01opening", 4, 1);
					if (!conver.kaiwa()) {
						kari = CAM.transform.position;
						eve_state = 9;
					}
					break;
				case 9:
					// kari holds the camera's position from before this state. The camera steps
					// back 0.1 a frame during the fade; turned to about 173 degrees it faces -z, so
					// stepping back raises z. State 20 moves it forward until its z is back down to
					// kari.z.
					if (CAM.transform.position.z >= kari.z - 0.5f) {
						CAM.transform.Translate(0, 0, -0.1f);
					}
					// Colour 1 makes the overlay white. At speed 0.1 it is opaque after about 10
					// frames, and fade_end then hides it at once, which gives a short white flash.
					fadeout(fade, 1, 0.1f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 20;
					}
					break;
				case 20:
					CAM.transform.Translate(0, 0, 0.1f);
					if (CAM.transform.position.z <= kari.z) {
						eve_state = 21;
					}
					break;
				case 21:
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 25;
					}
					break;
				case 25:
					stop_count++;
					if (stop_count >= 30) {
						stop_count = 0;
						eve_state = 10;
					}
					break;
				case 10:
					conver.read("01opening", 5, 1);
					if (!conver.kaiwa()) {
						eve_state = 11;
						// Copies the main camera's pose so the move in state 11 starts from the
						// view currently on screen.
						eveCam.transform.position = CAM.transform.position;
						eveCam.transform.rotation = CAM.transform.rotation;
					}
					break;
				case 11:
					eveCam.camera.enabled = true;
					// Each position axis and angle is stepped on its own until it passes its
					// limit, so they stop on different frames. The state ends on z alone, after z
					// drops 0.3 per frame to -41.7. Any axis or angle still short of its limit
					// stays where it is when that happens.
					if (eveCam.transform.position.x <= 1.6f) {
						eveCam.transform.position = new Vector3(eveCam.transform.position.x + 0.05f, eveCam.transform.position.y, eveCam.transform.position.z);
					}
					if (eveCam.transform.position.y <= 2.6f) {
						eveCam.transform.position = new Vector3(eveCam.transform.position.x, eveCam.transform.position.y + 0.01f, eveCam.transform.position.z);
					}
					if (eveCam.transform.position.z >= -41.7f) {
						eveCam.transform.position = new Vector3(eveCam.transform.position.x, eveCam.transform.position.y, eveCam.transform.position.z - 0.3f);
					}
					if (eveCam.transform.eulerAngles.x <= 20.4f) {
						eveCam.transform.rotation = Quaternion.Euler(eveCam.transform.eulerAngles.x + 0.3f, eveCam.transform.eulerAngles.y, eveCam.transform.eulerAngles.z);
					}
					if (eveCam.transform.eulerAngles.y <= 180.5f) {
						eveCam.transform.rotation = Quaternion.Euler(eveCam.transform.eulerAngles.x, eveCam.transform.eulerAngles.y + 0.5f, eveCam.transform.eulerAngles.z);
					}
					if (eveCam.transform.eulerAngles.z <= 0.28f) {
						eveCam.transform.rotation = Quaternion.Euler(eveCam.transform.eulerAngles.x, eveCam.transform.eulerAngles.y , eveCam.transform.eulerAngles.z + 0.3f);
					}
					if (eveCam.transform.position.z <= -41.7f) {
						eve_state = 26;
					}
					break;
				case 26:
					stop_count++;
					if (stop_count >= 90) {
						stop_count = 0;
						eve_state = 31;
					}
					break;
				case 31:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					eveCam.camera.enabled = false;
					eve_state = 32;
					break;
				case 32:
					fadein(fade, 0, 0.04f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 13;
					}
					break;
				case 13:
					conver.read("01opening", 6, 1);
					if (!conver.kaiwa()) {
						eve_state = 14;
					}
					break;
				case 14:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						// The main camera stays off while state 15 moves the player and camera,
						// and state 16 turns it back on as the fade from black starts.
						CAM.camera.enabled = false;
						eve_state = 15;
					}
					break;
				case 15:
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 180, 0);
					CAM.transform.rotation = Quaternion.Euler(0, 180, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 16;
					break;
				case 16:
					CAM.camera.enabled = true;
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 17;
					}
					break;
				case 17:
					// mx and my receive 0 and 180, the pitch and yaw just given to CAM in state
					// 15, before game_mode returns to 1.
					cameractr.mx = 0;
					cameractr.my = 180;
					eve_state = 0;
					// Clearing flag 0 stops this block from the next frame on. Flag 1 is one of
					// the conditions the flag 52 block tests.
					game_flag[0] = 0;
					game_flag[1] = 1;
					game_mode = 1;
					break;
				default:
					break;
			}
		}
		// Wake-up sequence run while flag 2 is 1. It repeats the opening's first steps with a
		// 150-frame wait and different conversation entries, then sets flag 9.
		if (game_flag[2] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					fade_boke.guiTexture.color = new Color(0, 0, 0, 1);
					fade_boke.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade_boke.guiTexture.enabled = true;
					fade_boke.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					fade_boke.transform.position = new Vector3(0, 0, -10);
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					// Unlike state 0 of the opening, this does not set the camera rotation, so the
					// camera is placed behind the player using whatever rotation it already has.
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 13;
					break;
				case 13:
					stop_count++;
					if (stop_count >= 150) {
						stop_count = 0;
						eve_state = 1;
					}
					break;
				case 1:
					conver.read("02event", 8, 2);
					conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 2), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
					if (!conver.kaiwa()) {
						conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 40), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
						eve_state = 2;
					}
					break;
				case 2:
					PL.transform.position = new Vector3(-1.692f, 0.032f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					PL.animation.Play("neru_stop");
					
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 12;
					}
					break;
				case 12:
					PL.animation.Play("okiru");
					if (PL.animation["okiru"].time >= 0.9f) {
						eve_state = 3;
					}
					break;
				case 3:
					fadein(fade_boke, 0, 0.01f);
					if (isFade == false) {
						fade_end(fade_boke);
						eve_state = 4;
					}
					break;
				case 4:
					PL.animation.Play("kaoageru");
					if (PL.animation["kaoageru"].time >= 0.9f) {
						PL.animation["kaoageru"].time = 0.9f;
					}
					conver.read("02event", 9, 1);
					if (!conver.kaiwa()) {
						eve_state = 5;
					}
					break;
				case 5:
					conver.read("02event", 10, 1);
					if (!conver.kaiwa()) {
						usa.renderer.enabled = true;
						PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
						PL.transform.rotation = Quaternion.Euler(0, 0, 0);
						PL.animation.Play("idle");
						eve_state = 6;
					}
					break;
				case 6:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					// The turn starts from whatever yaw the camera has. A yaw below 175 ends the
					// state after one frame; a yaw of 0 becomes 359 after the first step and then
					// keeps falling until it is below 174.
					CAM.transform.rotation = Quaternion.Euler(0, CAM.transform.eulerAngles.y - 1, 0);
					if (CAM.transform.eulerAngles.y < 174) {
						isBGM = false;
						eve_state = 7;
					}
					break;
				case 7:
					conver.read("02event", 11, 1);
					if (!conver.kaiwa()) {
						eve_state = 8;
					}
					break;
				case 8:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						// After this fadeout the overlay stays enabled and opaque, and only dim is
						// reset. The screen therefore stays black while state 9 moves things, and
						// the fadein in state 10 starts from near-full alpha.
						dim = 0;
						eve_state = 9;
					}
					break;
				case 9:
					usa.transform.rotation = Quaternion.Euler(270, 323, 0);
					CAM.transform.rotation = Quaternion.Euler(0, 200, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					cameractr.mx = 0;
					cameractr.my = 200;
					eve_state = 10;
					break;
				case 10:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 11;
					}
					break;
				case 11:
					eve_state = 0;
					game_flag[2] = 0;
					game_flag[9] = 1;
					game_mode = 1;
					break;
				default:
					break;
			}
		}
		// Event run while flag 10 is 1. It fades out the current view, plays a short scene with
		// usa and baru, and ends by loading the "event" scene.
		if (game_flag[10] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					// The overlay is hidden when this block starts, so the first state fades to
					// black at 0.02 before anything is moved.
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 1;
					}
					break;
				case 1:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(29.1f, 1.072f, -10.1f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					CAM.transform.rotation = Quaternion.Euler(0, 42, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 2;
					break;
				case 2:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 14;
					}
					break;
				case 14:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 3;
					}
					break;
				case 3:
					conver.read("02event", 13, 1);
					usa.transform.position = new Vector3(33.7f, 0.335f, -15.6f);
					usa.transform.rotation = Quaternion.Euler(270, 300, 0);
					if (!conver.kaiwa()) {
						eve_state = 4;
					}
					break;
				case 4:
					usa.renderer.enabled = true;
					// Yaw rises 1.5 degrees per frame. From the 42 set in state 1, it passes 69
					// after 19 frames, at 70.5.
					CAM.transform.rotation = Quaternion.Euler(0, CAM.transform.eulerAngles.y + 1.5f, 0);
					if (CAM.transform.eulerAngles.y > 69) {
						eve_state = 5;
					}
					break;
				case 5:
					conver.read("02event", 14, 1);
					if (!conver.kaiwa()) {
						eve_state = 6;
					}
					break;
				case 6:
					baru.renderer.enabled = true;
					SE.audio.clip = Resources.Load("ba-ru_haeru") as AudioClip;
					if (isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
					// baru moves 0.01 per frame along its own forward axis, but the test is on
					// world y. How fast it reaches 0.961 therefore depends on how much of that
					// axis points upward.
					baru.transform.Translate(Vector3.forward * 0.01f);
					if (baru.transform.position.y >= 0.961f) {
						eve_state = 18;
					}
					break;
				case 18:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 7;
					}
					break;
				case 7:
					isSE = false;
					conver.read("02event", 15, 1);
					if (!conver.kaiwa()) {
						eve_state = 15;
					}
					break;
				case 15:
					stop_count++;
					if (stop_count >= 30) {
						stop_count = 0;
						eve_state = 8;
					}
					break;
				case 8:
					PL.animation.Play("walk");
					// The player moves 0.03 in x and -0.02 in z per frame, and the camera is
					// placed behind it again each frame. From x = 29.1, it passes 32.5 after about
					// 114 frames.
					PL.transform.position = PL.transform.position + new Vector3(0.03f, 0, -0.02f);
					cameractr.my = 42;
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					if (PL.transform.position.x > 32.5f) {
						eve_state = 9;
					}
					break;
				case 9:
					PL.animation.Play("idle");
					for (int i = 0; i <= 6000; i++) {
						if (i >= 5900) {
							eve_state = 10;
						}
					}
					break;
				case 10:
					conver.read("02event", 16, 1);
					if (!conver.kaiwa()) {
						eve_state = 11;
					}
					break;
				case 13:
					PL.animation.Play("utumuku");
					if (PL.animation["utumuku"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 11;
					}
					break;
				case 11:
					// Music volume drops 0.01 per frame while the white fade runs at 0.02. Over
					// the roughly 50 frames of the fade, a volume of 0.5 falls to about 0.
					BGM.audio.volume -= 0.01f;
					SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
					if (isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
					fadeout(fade, 1, 0.02f);
					if (isFade == false) {
						eve_state = 12;
					}
					break;
				case 12:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					isSE = false;
					// eve_state goes back to 0 before the load, so the next event block to run
					// starts from its first state.
					eve_state = 0;
					Application.LoadLevel("event");
					break;
				default:
					break;
			}
			}
		// Wake-up event run while flag 11 is 1, placed beside usa at a different spot. The map
		// music starts during the first conversation, and the block ends by setting flag 12.
		if (game_flag[11] == 1) {
			game_mode = 3;
			switch (eve_state) {
					case 0:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(32.6f, 1.23f, -12.2f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					usa.transform.position = new Vector3(33.7f, 0.335f, -15.6f);
					usa.transform.rotation = Quaternion.Euler(270, 328, 0);
					usa.renderer.enabled = true;
					CAM.transform.rotation = Quaternion.Euler(0, 72, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 13;
						break;
					case 13:
					stop_count++;
					if (stop_count >= 150) {
						stop_count = 0;
						eve_state = 1;
					}
						break;
					case 1:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					PL.transform.position = new Vector3(32.6f, 0.265f, -12.2f);
					PL.transform.rotation = Quaternion.Euler(0, 256, 0);
					PL.animation.Play("neru_stop");	
					conver.read("02event", 19, 2);
					conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 2), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
					if (!conver.kaiwa()) {
						conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 40), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
						isBGM = false;
						eve_state = 11;
					}
						break;
					case 11:
					PL.animation.Play("okiru");
					if (PL.animation["okiru"].time >= 0.9f) {
						eve_state = 2;
					}
						break;
					case 2:
					// Colour 1 means the overlay clears from white, not black. The first call
					// replaces the black set in state 0 with white at alpha 0.98.
					fadein(fade, 1, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 3;
					}
						break;
					case 3:
						conver.read("02event", 20, 1);
						if (!conver.kaiwa()) {
							eve_state = 12;
						}
						break;
					case 12:
					PL.animation.Play("kaoageru");
					// Unlike the opening, reaching 0.9 seconds here clamps the clip and also moves
					// on to the next conversation.
					if (PL.animation["kaoageru"].time >= 0.9f) {
						PL.animation["kaoageru"].time = 0.9f;
						eve_state = 4;
					}
						break;
					case 4:
						conver.read("02event", 21, 1);
						if (!conver.kaiwa()) {
							eve_state = 5;
						}
						break;
					case 5:
						conver.read("02event", 22, 1);
						if (!conver.kaiwa()) {
							eve_state = 6;
						}
						break;
					case 6:
						conver.read("02event", 23, 1);
						if (!conver.kaiwa()) {
							eve_state = 7;
						}
						break;
					case 7:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 8;
					}
						break;
					case 8:
					PL.animation.Play("idle");
					PL.transform.position = new Vector3(32.6f, 1.23f, -12.2f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					usa.transform.position = new Vector3(2.603f, 0.63f, -5.892f);
					usa.transform.rotation = Quaternion.Euler(270, 323, 0);
					usa.renderer.enabled = true;
					eve_state = 9;
						break;
					case 9:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 10;
					}
						break;
					case 10:
					cameractr.mx = 0;
					cameractr.my = 72;
					eve_state = 0;
					game_flag[11] = 0;
					game_flag[12] = 1;
					game_mode = 1;
						break;
					default:
						break;
			}
		}
		
		if (game_flag[13] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						// The main camera is turned off before fade_end hides the overlay, so it
						// renders nothing while state 1 moves the player and camera. State 2 turns
						// it back on once the white fade has cleared.
						CAM.camera.enabled = false;
						fade_end(fade);
						eve_state = 1;
					}
					break;
				case 1:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(-22.26f, 0.815f, 2.59f);
					PL.transform.rotation = Quaternion.Euler(0, 30, 0);
					usa.transform.position = new Vector3(-21.46f, 1.576f, 5.96f);
					usa.transform.rotation = Quaternion.Euler(270, 190, 0);
					usa.renderer.enabled = true;
					CAM.transform.rotation = Quaternion.Euler(0, 30, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 2;
					break;
				case 2:
					fadein(fade, 1, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						CAM.camera.enabled = true;
						eve_state = 3;
					}
					break;
				case 3:
					conver.read("02event", 32, 1);
					if (!conver.kaiwa()) {
						eve_state = 6;
					}
					break;
			case 6:
				PL.animation.Play("kaohuru");
				if (PL.animation["kaohuru"].time >= 0.9f) {
					PL.animation.Play("idle");
					eve_state = 4;
				}
				break;
			case 4:
				BGM.audio.volume -= 0.01f;
				SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
				if (isSE == false) {
					SE.audio.volume = 0.5f;
					SE.audio.PlayOneShot(SE.audio.clip);
					isSE = true;
				}
				fadeout(fade, 1, 0.02f);
				if (isFade == false) {
					dim = 0;
					eve_state = 5;
				}
				break;
				case 5:
					isSE = false;
					eve_state = 0;
					Application.LoadLevel("event");
					break;
				default:
					break;
			}
		}
		// Event run while flag 14 is 1. It starts behind black with the camera off, fades in from
		// white, and ends by setting flag 15.
		if (game_flag[14] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					CAM.camera.enabled = false;
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(-22.26f, 0.815f, 2.59f);
					PL.transform.rotation = Quaternion.Euler(0, 30, 0);
				// Plays the "utumuku_stop" clip, which stays on the player until state 2 switches
				// to idle for the conversation.
				PL.animation.Play("utumuku_stop");
					usa.transform.position = new Vector3(-21.46f, 1.576f, 5.96f);
					usa.transform.rotation = Quaternion.Euler(270, 190, 0);
					usa.renderer.enabled = true;
					CAM.transform.rotation = Quaternion.Euler(0, 30, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 1;
					break;
				case 1:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					CAM.camera.enabled = true;
					fadein(fade, 1, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						isBGM = false;
						eve_state = 7;
					}
					break;
					case 7:
					stop_count++;
					if (stop_count >= 90) {
						stop_count = 0;
						eve_state = 2;
					}
					break;
				case 2:
				PL.animation.Play("idle");
					conver.read("02event", 31, 1);
					if (!conver.kaiwa()) {
						eve_state = 3;
					}
					break;
				case 3:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 4;
					}
					break;
				case 4:
					// usa is moved to the same point used at the end of the flag 11 and flag 20
					// blocks, while the screen is black.
					usa.transform.position = new Vector3(2.603f, 0.63f, -5.892f);
					usa.transform.rotation = Quaternion.Euler(270, 323, 0);
					usa.renderer.enabled = true;
					eve_state = 5;
					break;
				case 5:
					CAM.camera.enabled = true;
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 6;
					}
					break;
				case 6:
					cameractr.mx = 0;
					cameractr.my = 30;
					eve_state = 0;
					game_flag[14] = 0;
					game_flag[15] = 1;
					game_mode = 1;
					break;
				default:
					break;
			}
		}
		// Same pattern as the flag 13 block at a different spot, with a 60-frame wait before the
		// white fade-out and the load of the "event" scene.
		if (game_flag[19] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						CAM.camera.enabled = false;
						fade_end(fade);
						eve_state = 1;
					}
					break;
				case 1:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(36.38f, 1.05f, -36.46f);
					PL.transform.rotation = Quaternion.Euler(0, 230, 0);
					usa.transform.position = new Vector3(34.27f, 0.29f, -34.73f);
					usa.transform.rotation = Quaternion.Euler(270, 173, 0);
					usa.renderer.enabled = true;
					CAM.transform.rotation = Quaternion.Euler(0, 212, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 2;
					break;
				case 2:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						CAM.camera.enabled = true;
						eve_state = 3;
					}
					break;
				case 3:
					conver.read("02event", 38, 1);
					if (!conver.kaiwa()) {
						eve_state = 6;
					}
					break;
				case 6:
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 7;
					}
					break;
					case 7:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 4;
					}
					break;
				case 4:
					BGM.audio.volume -= 0.01f;
					SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
					if (isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
					fadeout(fade, 1, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 5;
					}
					break;
				case 5:
					isSE = false;
					eve_state = 0;
					Application.LoadLevel("event");
					break;
				default:
					break;
			}
		}
		if (game_flag[20] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					CAM.camera.enabled = false;
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(36.38f, 1.05f, -36.46f);
					PL.transform.rotation = Quaternion.Euler(0, 230, 0);
					usa.transform.position = new Vector3(34.27f, 0.29f, -34.73f);
					usa.transform.rotation = Quaternion.Euler(270, 173, 0);
					usa.renderer.enabled = true;
					CAM.transform.rotation = Quaternion.Euler(0, 212, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 1;
					break;
				case 1:
					// The player is lowered and turned to 91 degrees for the "neru_stop" clip.
					// State 4 restores the standing position and yaw 230 behind black.
					PL.transform.position = new Vector3(36.38f, 0.055f, -36.46f);
					PL.transform.rotation = Quaternion.Euler(0, 91, 0);
					PL.animation.Play("neru_stop");
					CAM.camera.enabled = true;
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 7;
					}
					break;
					case 7:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					PL.animation.Play("okiru");
					if (PL.animation["okiru"].time >= 0.9f) {
						isBGM = false;
						eve_state = 8;
					}
					break;
				case 8:
					stop_count++;
					if (stop_count >= 150) {
						stop_count = 0;
						eve_state = 2;
					}
					break;
				case 2:
					conver.read("02event", 44, 1);
					if (!conver.kaiwa()) {
						eve_state = 3;
					}
					break;
				case 3:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 4;
					}
					break;
				case 4:
					PL.transform.position = new Vector3(36.38f, 1.05f, -36.46f);
					PL.transform.rotation = Quaternion.Euler(0, 230, 0);
					PL.animation.Play("idle");
					usa.transform.position = new Vector3(2.603f, 0.63f, -5.892f);
					usa.transform.rotation = Quaternion.Euler(270, 323, 0);
					eve_state = 5;
					break;
				case 5:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 6;
					}
					break;
				case 6:
					cameractr.mx = 0;
					cameractr.my = 212;
					eve_state = 0;
					game_flag[20] = 0;
					game_flag[21] = 1;
					// Besides passing on to flag 21, this block also sets flag 7.
					game_flag[7] = 1;
					game_mode = 1;
					break;
				default:
					break;
			}
		}
		// Same pattern as the flag 19 block at a different spot, ending with the main camera off
		// just before the "event" scene loads.
		if (game_flag[22] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						CAM.camera.enabled = false;
						fade_end(fade);
						eve_state = 1;
					}
					break;
				case 1:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(-38.2f, 0.96f, 0.7f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					usa.transform.position = new Vector3(-35.8f, 0.134f, 1.49f);
					usa.transform.rotation = Quaternion.Euler(-90, -67, 0);
					usa.renderer.enabled = true;
					// Pitch 20 tilts the (0, 1, -5) offset too. 1 × 0.940 + 5 × 0.342 puts the
					// camera about 2.65 units above the player and about 4.36 behind it before the
					// yaw is applied.
					CAM.transform.rotation = Quaternion.Euler(20, 320, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 2;
					break;
				case 2:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						CAM.camera.enabled = true;
						eve_state = 3;
					}
					break;
				case 3:
					conver.read("02event", 45, 1);
					if (!conver.kaiwa()) {
						eve_state = 6;
					}
					break;
				case 6:
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 7;
					}
					break;
					case 7:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 4;
					}
					break;
				case 4:
					BGM.audio.volume -= 0.01f;
					SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
					if (isSE == false) {
						SE.audio.volume = 0.5f;
						SE.audio.PlayOneShot(SE.audio.clip);
						isSE = true;
					}
					fadeout(fade, 1, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 5;
					}
					break;
				case 5:
					isSE = false;
					CAM.camera.enabled = false;
					eve_state = 0;
					Application.LoadLevel("event");
					break;
				default:
					break;
			}
		}
		// Event run while flag 23 is 1. A 150-frame wait on black, a white fade-in and four
		// conversations are separated by turns and pauses. It ends by setting flags 8 and 24.
		if (game_flag[23] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					PL.transform.position = new Vector3(-38.2f, 0.96f, 0.7f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					usa.renderer.enabled = false;
					CAM.transform.rotation = Quaternion.Euler(20, 320, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 13;
					break;
				case 13:
					stop_count++;
					if (stop_count >= 150) {
						stop_count = 0;
						eve_state = 1;
					}
					break;
				case 1:
					fadein(fade, 1, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 2;
					}
					break;
				case 2:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					conver.read("02event", 55, 1);
					if (!conver.kaiwa()) {
						isBGM = false;
						eve_state = 3;
					}
					break;
				case 3:
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 15;
					}
					break;
					case 15:
					stop_count++;
					if (stop_count >= 60) {
						stop_count = 0;
						eve_state = 4;
					}
					break;
				case 4:
					conver.read("02event", 56, 1);
					if (!conver.kaiwa()) {
						eve_state = 16;
					}
					break;
					case 16:
					stop_count++;
					if (stop_count >= 30) {
						stop_count = 0;
						eve_state = 6;
					}
					break;
				case 6:
					conver.read("02event", 57, 1);
					if (!conver.kaiwa()) {
						eve_state = 7;
					}
					break;
				case 7:
					// Player yaw grows 6 degrees per frame from the 0 set in state 0. After 29
					// steps it is 174, still short of 179, and after 30 it is 180, which ends the
					// turn.
					PL.transform.rotation = Quaternion.Euler(0, PL.transform.rotation.eulerAngles.y + 6, 0);
					if (PL.transform.rotation.eulerAngles.y >= 179) {
						eve_state = 11;
					}
					break;
				case 11:
					PL.animation.Play("kaohuru");
					if (PL.animation["kaohuru"].time >= 0.9f) {
						PL.animation.Play("idle");
						eve_state = 14;
					}
					break;
					case 14:
					stop_count++;
					if (stop_count >= 90) {
						stop_count = 0;
						eve_state = 8;
					}
					break;
				case 8:
					conver.read("02event", 58, 1);
					if (!conver.kaiwa()) {
						eve_state = 9;
					}
					break;
				case 9:
					cameractr.mx = 20;
					cameractr.my = 320;
					eve_state = 0;
					game_flag[23] = 0;
					// Flag 24 is one of the conditions the flag 52 choice block tests.
					game_flag[8] = 1;
					game_flag[24] = 1;
					game_mode = 1;
						break;
					default:
						break;
			}
		}
		// Wake-up event run while flag 28 is 1, with the longest wait of these blocks at 210
		// frames. It ends by setting flags 30 and 34.
		if (game_flag[28] == 1) {
			game_mode = 3;
			switch (eve_state) {
				case 0:
					fade.guiTexture.color = new Color(0, 0, 0, 1);
					fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade.guiTexture.enabled = true;
					fade_boke.guiTexture.color = new Color(0, 0, 0, 1);
					fade_boke.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					fade_boke.guiTexture.enabled = true;
					fade_boke.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					fade_boke.transform.position = new Vector3(0, 0, -10);
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					usa.renderer.enabled = false;
					CAM.transform.rotation = Quaternion.Euler(0, 200, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					eve_state = 13;
					break;
				case 13:
					stop_count++;
					if (stop_count >= 210) {
						stop_count = 0;
						eve_state = 1;
					}
					break;
				case 1:
					PL.transform.position = new Vector3(-1.692f, 0.032f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 90, 0);
					PL.animation.Play("neru_stop");
					conver.read("02event", 78, 2);
					conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 2), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
					if (!conver.kaiwa()) {
						conver.tex.guiText.pixelOffset = new Vector2(conver.guiTexture.pixelInset.x + (conver.guiTexture.pixelInset.width / 40), conver.guiTexture.pixelInset.y + conver.guiTexture.pixelInset.height - (conver.guiTexture.pixelInset.height / 20));
						eve_state = 2;
					}
					break;
				case 2:
					// Advances without doing anything, so this state only adds one frame before
					// the fade.
					eve_state = 3;
					break;
				case 3:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 7;
					}
					break;
					case 7:
					if (isBGM == false) {
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						isBGM = true;
					}
					PL.animation.Play("okiru");
					if (PL.animation["okiru"].time >= 0.9f) {
						isBGM = false;
						eve_state = 6;
					}
					break;
				case 6:
					fadein(fade_boke, 0, 0.01f);
					if (isFade == false) {
						fade_end(fade_boke);
						eve_state = 8;
					}
					break;
				case 8:
					PL.animation.Play("kaoageru");
					if (PL.animation["kaoageru"].time >= 0.9f) {
						PL.animation["kaoageru"].time = 0.9f;
						eve_state = 4;
					}
					break;
				case 4:
					conver.read("02event", 79, 1);
					if (!conver.kaiwa()) {
						eve_state = 9;
					}
					break;
				case 9:
					fadeout(fade, 0, 0.02f);
					if (isFade == false) {
						dim = 0;
						eve_state = 10;
					}
					break;
				case 10:
					PL.animation.Play("idle");
					PL.transform.position = new Vector3(-1.692f, 0.938f, -6.055f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					eve_state = 11;
					break;
				case 11:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 5;
					}
					break;
				case 5:
					// Only my is set here, to the 200 yaw given to CAM in state 0. mx keeps
					// whatever value it already had.
					cameractr.my = 200;
					eve_state = 0;
					game_flag[28] = 0;
					game_flag[30] = 1;
					game_flag[34] = 1;
					game_mode = 1;
					break;
				default:
					break;
			}
		}
				// Event run while flag 31 is 1. After a white fade, state 1 stops hotaru's
				// particles, hides hosizora, changes the light and camera background and starts
				// other music. State 19 puts each of these settings back before the map music
				// returns.
				if (game_flag[31] == 1) {
					game_mode = 3;
					switch (eve_state) {
						case 0:
						SE.audio.clip = Resources.Load("yomigaeru") as AudioClip;
						if (isSE == false) {
							SE.audio.volume = 0.5f;
							SE.audio.PlayOneShot(SE.audio.clip);
							isSE = true;
						}
							fadeout(fade, 1, 0.02f);
							if (isFade == false) {
								dim = 0;
								eve_state = 1;
							}
							break;
						case 1:
						hotaru.particleSystem.enableEmission = false;
						this.hosizora.renderer.enabled = false;
						Glight.light.color = new Color(0.8f, 0.8f, 0.8f, 1);
						Glight.light.intensity = 0.8f;
						CAM.camera.backgroundColor = new Color(0.2f, 0.5f, 1, 1);
							fade.guiTexture.color = new Color(0, 0, 0, 1);
							fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
							fade.guiTexture.enabled = true;
							// The player is put at y = -50, far below the camera, which this state
							// places at a fixed point instead of behind the player.
							PL.transform.position = new Vector3(-35.6f, -50f, 34.67f);
							PL.transform.rotation = Quaternion.Euler(0, 0, 0);
							usa.renderer.enabled = false;
							CAM.transform.position = new Vector3(-34.3f, 2.2f, 29.8f);
							CAM.transform.rotation = Quaternion.Euler(0, 345, 0);
						// Music is started without the isBGM latch because this state moves on
						// after a single frame.
						BGM.audio.clip = Resources.Load("kiokunokakera") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						eve_state = 23;
							break;
					case 23:
						stop_count++;
						if (stop_count >= 150) {
							stop_count = 0;
							eve_state = 3;
						}
						break;
				case 3:
					fadein(fade, 0, 0.02f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 24;
					}
					break;
						case 4:
							PL.transform.rotation = PL.transform.rotation * Quaternion.Euler(0, 6, 0);
							if (PL.transform.eulerAngles.y >= 180) {
								eve_state = 24;
							}
							break;
					case 24:
						stop_count++;
						if (stop_count >= 60) {
							stop_count = 0;
							eve_state = 5;
						}
						break;
						case 5:
							// Conversation steps here run in the order 5, 7, 10, 11, 25 (a
							// 120-frame wait), 12, 13 (a 30-frame wait), 14, then the white fade
							// in state 16.
							conver.read("02event", 92, 1);
							if (!conver.kaiwa()) {
								eve_state = 7;
							}
							break;
						case 6:
							PL.animation.Play("utumuku");
							if (PL.animation["utumuku"].time >= 0.3f) {
								PL.animation["utumuku"].time = 0.3f;
								eve_state = 7;
							}
							break;
				case 7:
					conver.read ("02event", 93, 1);
					if (!conver.kaiwa ()) {
						eve_state = 10;
					}
				break;
					case 9:
						PL.animation.Play("idle");
						eve_state = 10;
						break;
					case 10:
						conver.read ("02event", 94, 1);
						if (!conver.kaiwa ()) {
							eve_state = 11;
						}
						break;
					case 11:
						conver.read ("02event", 95, 1);
						if (!conver.kaiwa ()) {
							eve_state = 25;
						}
						break;
					case 25:
						stop_count++;
						if (stop_count >= 120) {
							stop_count = 0;
							eve_state = 12;
						}
						break;
					case 12:
						conver.read ("02event", 96, 1);
						if (!conver.kaiwa ()) {
							eve_state = 13;
						}
						break;
						case 13:
						stop_count++;
						if (stop_count >= 30) {
							stop_count = 0;
							eve_state = 14;
						}
						break;
				case 14:
					conver.read ("02event", 97, 1);
					if (!conver.kaiwa ()) {
						eve_state = 16;
					}
					break;
				case 15:
					PL.animation.Play("walk");
					PL.transform.position = PL.transform.position + new Vector3(0.06f, 0, -0.06f);
					if (PL.transform.position.z < 30) {
						PL.animation.Play("idle");
						eve_state = 16;
					}
					break;
					case 16:
						fadeout(fade, 1, 0.02f);
						if (isFade == false) {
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
					conver.read("02event", 98, 2);
					if (!conver.kaiwa()) {
						eve_state = 19;
					}
					break;
				case 19:
					PL.transform.position = new Vector3(-35.6f, 1.22f, 34.67f);
					PL.transform.rotation = Quaternion.Euler(0, 0, 0);
					CAM.transform.rotation = Quaternion.Euler(0, 310, 0);
					CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
					hotaru.particleSystem.enableEmission = true;
					this.hosizora.renderer.enabled = true;
					// These are the light, particle, sky and background settings that state 1
					// changed, set back while the screen is black.
					Glight.light.color = new Color(0.3647059f, 0.6f, 0.91764706f, 0.40392157f);
					Glight.light.intensity = 1;
					CAM.camera.backgroundColor = Color.black;
					eve_state = 20;
					break;
				case 20:
					// Volume drops 0.01 per frame while the overlay clears at 0.01, about 100
					// frames, so the 0.5 set in state 1 is used up about halfway through. State 22
					// restarts the map music at 0.5.
					BGM.audio.volume -= 0.01f;
					fadein(fade, 1, 0.01f);
					if (isFade == false) {
						fade_end(fade);
						eve_state = 21;
					}
					break;
				case 21:
					conver.read("02event", 99, 1);
					if (!conver.kaiwa()) {
						eve_state = 22;
					}
					break;
				case 22:
						cameractr.my = 310;
					game_flag[31] = 0;
					game_flag[33] = 1;
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						eve_state = 0;
						game_mode = 1;
						break;
				default:
						break;
			}
		}
		// Choice event run while flag 52 is 1. If flag 1, 24 or 27 is set, one conversation runs,
		// and when it ends, game_flag[conver.flag] is set to 1. Flag 53 then leads to a fade and
		// the "event" scene, and flag 54 leads back to play. If none of the three is set, another
		// conversation runs and the block ends.
		if (game_flag[52] == 1) {
			// Idle is replayed on every frame the flag is set, which replaces whatever clip the
			// player was playing when the event began.
			PL.animation.Play("idle");
			switch (eve_state) {
					case 0:
						game_mode = 3;
						if (game_flag[1] == 1 || game_flag[24] == 1 || game_flag[27] == 1) {
							conver.read("03sonota", 2, 1);
							if (!conver.kaiwa()) {
								// If conver.flag names neither 53 nor 54, eve_state stays 0 and
								// read and kaiwa are called again on the next frame.
								game_flag[conver.flag] = 1;
								if (game_flag[53] == 1) {
									eve_state = 1;
								}
								else if (game_flag[54] == 1) {
									eve_state = 4;
								}
							}
					}
					else {
						conver.read("03sonota", 19, 2);
					if (!conver.kaiwa()) {
						eve_state = 4;
					}
					}
						break;
					case 1:
						BGM.audio.volume -= 0.01f;
						// White fade at 0.01, about 100 frames, while the music drops 0.01 per
						// frame. The camera goes off once the screen is fully white.
						fadeout(fade, 1, 0.01f);
						if (isFade == false) {
							CAM.camera.enabled = false;
							eve_state = 2;
						}
						break;
					case 2:
						game_flag[52] = 0;
						game_flag[53] = 0;
						game_flag[55] = 1;
						eve_state = 0;
						Application.LoadLevel("event");
						break;
					// Reached both from the 54 answer and from the other conversation. It clears
					// 54 either way and returns control to the player.
					case 4:
						game_flag[52] = 0;
						game_flag[54] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
					default:
						break;
			}
		}
		// Same choice pattern as the flag 52 block, using flags 57 and 58 and a black fade before
		// the "event" scene. Choosing 57 sets flag 59.
		if (game_flag[56] == 1) {
			PL.animation.Play("idle");
			switch (eve_state) {
					case 0:
						game_mode = 3;
						conver.read("03sonota", 3, 1);
						if (!conver.kaiwa()) {
							game_flag[conver.flag] = 1;
							if (game_flag[57] == 1) {
								eve_state = 1;
							}
							else if (game_flag[58] == 1) {
								eve_state = 3;
							}
						}
						break;
					case 1:
						BGM.audio.volume -= 0.01f;
						fadeout(fade, 0, 0.01f);
						if (isFade == false) {
							eve_state = 2;
						}
						break;
					case 2:
						game_flag[56] = 0;
						game_flag[57] = 0;
						game_flag[59] = 1;
						eve_state = 0;
						Application.LoadLevel("event");
						break;
					case 3:
						game_flag[56] = 0;
						game_flag[58] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
					default:
						break;
			}
		}
		// Return sequence run while flag 63 is 1. It places the player at a fixed spot behind
		// black, fades in, restarts the map music and clears flags 57 and 58 of the flag 56
		// choice, together with 61, 62 and 63.
		if (game_flag[63] == 1) {
			switch (eve_state) {
					case 0:
						game_mode = 3;
						fade.guiTexture.color = new Color(0, 0, 0, 1);
						fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
						fade.guiTexture.enabled = true;
						PL.transform.position = new Vector3(-23.5f, 1.03f, -24.5f);
						PL.transform.rotation = Quaternion.Euler(0, 51.3f, 0);
						PL.animation.Play("idle");
						// mx and my are set to match the yaw of 51.3 given to the camera just
						// below.
						cameractr.mx = 0;
						cameractr.my = 51.3f;
						CAM.transform.rotation = Quaternion.Euler(0, 51.3f, 0);
						CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
						eve_state = 1;
						break;
					case 1:
						fadein(fade, 0, 0.02f);
						if (isFade == false) {
							fade_end(fade);
							eve_state = 2;
						}
						break;
					case 2:
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						game_flag[63] = 0;
						game_flag[61] = 0;
						game_flag[62] = 0;
						game_flag[57] = 0;
						game_flag[58] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
				default:
					break;
			}
		}
		// Same choice pattern as the flag 56 block, with flags 67 and 68. Choosing 67 sets flag 69
		// and loads the "event" scene.
		if (game_flag[66] == 1) {
			PL.animation.Play("idle");
			switch (eve_state) {
					case 0:
						game_mode = 3;
						conver.read("03sonota", 6, 1);
						if (!conver.kaiwa()) {
							game_flag[conver.flag] = 1;
							if (game_flag[67] == 1) {
								eve_state = 1;
							}
							else if (game_flag[68] == 1) {
								eve_state = 3;
							}
						}
						break;
					case 1:
						BGM.audio.volume -= 0.01f;
						fadeout(fade, 0, 0.01f);
						if (isFade == false) {
							eve_state = 2;
						}
						break;
					case 2:
						game_flag[66] = 0;
						game_flag[67] = 0;
						game_flag[69] = 1;
						eve_state = 0;
						Application.LoadLevel("event");
						break;
					case 3:
						game_flag[66] = 0;
						game_flag[68] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
					default:
						break;
			}
		}
		// Return sequence for the flag 66 choice. It places the player facing yaw 180, fades in
		// and clears flags 67, 68, 71, 72 and 73.
		if (game_flag[73] == 1) {
			switch (eve_state) {
					case 0:
						game_mode = 3;
						fade.guiTexture.color = new Color(0, 0, 0, 1);
						fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
						fade.guiTexture.enabled = true;
						PL.transform.position = new Vector3(-10.3f, 0.94f, 25.97f);
						PL.transform.rotation = Quaternion.Euler(0, 180f, 0);
						PL.animation.Play("idle");
						cameractr.mx = 0;
						cameractr.my = 180f;
						CAM.transform.rotation = Quaternion.Euler(0, 180, 0);
						CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
						eve_state = 1;
						break;
					case 1:
						fadein(fade, 0, 0.02f);
						if (isFade == false) {
							fade_end(fade);
							eve_state = 2;
						}
						break;
					case 2:
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						game_flag[73] = 0;
						game_flag[71] = 0;
						game_flag[72] = 0;
						game_flag[67] = 0;
						game_flag[68] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
				default:
					break;
			}
		}
		// Same choice pattern as the flag 52 block without its first condition, using flags 76 and
		// 77. Choosing 76 sets flag 78 and loads the "event" scene.
		if (game_flag[75] == 1) {
			PL.animation.Play("idle");
			switch (eve_state) {
					case 0:
						game_mode = 3;
						conver.read("03sonota", 16, 1);
						if (!conver.kaiwa()) {
							game_flag[conver.flag] = 1;
							if (game_flag[76] == 1) {
								eve_state = 1;
							}
							else if (game_flag[77] == 1) {
								eve_state = 4;
							}
						}
						break;
					case 1:
						BGM.audio.volume -= 0.01f;
						fadeout(fade, 0, 0.01f);
						if (isFade == false) {
							eve_state = 2;
						}
						break;
					case 2:
						game_flag[75] = 0;
						game_flag[76] = 0;
						game_flag[78] = 1;
						eve_state = 0;
						Application.LoadLevel("event");
						break;
					case 4:
						game_flag[75] = 0;
						game_flag[77] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
					default:
						break;
			}
		}
		
		if (game_flag[82] == 1) {
			switch (eve_state) {
					case 0:
						game_mode = 3;
						fade.guiTexture.color = new Color(0, 0, 0, 1);
						fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
						fade.guiTexture.enabled = true;
						PL.transform.position = new Vector3(-45.55f, 0.93f, 0.88f);
						PL.transform.rotation = Quaternion.Euler(0, 90, 0);
						PL.animation.Play("idle");
						cameractr.mx = 0;
						cameractr.my = 90;
						CAM.transform.rotation = Quaternion.Euler(0, 90, 0);
						CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
						eve_state = 1;
						break;
					case 1:
						fadein(fade, 0, 0.02f);
						if (isFade == false) {
							fade_end(fade);
							eve_state = 2;
						}
						break;
					case 2:
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						// Clears this block's own flag along with the flag 75 choice flags 76 and
						// 77, and flags 80, 81 and 83 to 85.
						game_flag[82] = 0;
						game_flag[76] = 0;
						game_flag[77] = 0;
					game_flag[80] = 0;
					game_flag[81] = 0;
					game_flag[85] = 0;
					game_flag[83] = 0;
					game_flag[84] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
				default:
					break;
			}
		}
		// Load sequence run while flag 89 is 1. Behind a black overlay it restores the player,
		// camera and all flags from PlayerPrefs, then fades in and restarts the map music.
		if (game_flag[89] == 1) {
			switch (eve_state) {
					case 0:
						game_mode = 3;
						fade.guiTexture.color = new Color(0, 0, 0, 1);
						fade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
						fade.guiTexture.enabled = true;
						eve_state = 1;
						break;
					case 1:
						// PlayerPrefs.GetFloat returns 0 for a key that was never saved, so with
						// no save data the player goes to the origin with no rotation.
						PL.transform.position = new Vector3(PlayerPrefs.GetFloat("PLpx"), PlayerPrefs.GetFloat("PLpy"), PlayerPrefs.GetFloat("PLpz"));
						PL.transform.rotation = Quaternion.Euler(PlayerPrefs.GetFloat("PLrx"), PlayerPrefs.GetFloat("PLry"), PlayerPrefs.GetFloat("PLrz"));
						CAM.transform.rotation = Quaternion.Euler(PlayerPrefs.GetFloat("CAMrx"), PlayerPrefs.GetFloat("CAMry"), PlayerPrefs.GetFloat("CAMrz"));
						CAM.transform.position = (CAM.transform.rotation * new Vector3(0, 1 , - 5)) + PL.transform.position;
						cameractr.mx = PlayerPrefs.GetFloat("mx");
						cameractr.my = PlayerPrefs.GetFloat("my");
						// Overwrites all 100 flags with their saved values, with 0 for any key
						// that is missing, including flag 89 itself.
						for (int i = 0; i < game_flag.Length; i++) {
							game_flag[i] = PlayerPrefs.GetInt("gameflag" + i);
						}
						// The loop replaced flag 89 with its saved value, so it is set back to 1
						// to keep this block running through states 2 and 3. Without this, a saved
						// 0 would stop the block with the black overlay still up and game_mode
						// still 3.
						game_flag[89] = 1;
						game_flag[87] = 0;
						eve_state = 2;
						break;
					case 2:
						fadein(fade, 0, 0.02f);
						if (isFade == false) {
							fade_end(fade);
						eve_state = 3;
						}
						break;
					case 3:
						BGM.audio.clip = Resources.Load("map") as AudioClip;
						BGM.audio.volume = 0.5f;
						BGM.audio.Play();
						game_flag[89] = 0;
						game_mode = 1;
						eve_state = 0;
						break;
				default:
					break;
			}
		}
	}
	/// <summary>
	/// Makes obj a full-screen overlay in grey level color (0 black, 1 white) whose alpha equals
	/// dim, adding speed to dim on each call. At speed 0.02 from dim 0, alpha goes 0.02, 0.04 and
	/// so on, and isFade turns false after about 50 calls. The overlay is left enabled, so the
	/// screen stays covered until fade_end or a later fadein.
	/// </summary>
	public void fadeout(GameObject obj, float color, float speed) {
		isFade = true;
		// Reapplying the full-screen inset on every call keeps the overlay covering the screen
		// even if the screen size changes during the fade.
		obj.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		obj.guiTexture.enabled = true;
		dim += speed;
		obj.guiTexture.color = new Color(color, color, color, dim);
		if (dim >= 1) {
			isFade = false;
		}
	}
	/// <summary>
	/// Same steps as fadeout with alpha 1 - dim. The first call already shows 1 - speed, so this
	/// method never shows the overlay fully opaque. The texture stays enabled at alpha near 0 until
	/// fade_end hides it.
	/// </summary>
	public void fadein(GameObject obj, float color, float speed) {
		isFade = true;
		obj.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		obj.guiTexture.enabled = true;
		dim += speed;
		obj.guiTexture.color = new Color(color, color, color, 1 - dim);
		if (dim >= 1) {
			isFade = false;
		}
	}
	/// <summary>
	/// Resets the shared dim so the next fade starts from the beginning, and disables obj's
	/// texture. After a fadeout this removes the cover at once, which the opening's state 9 uses
	/// for its white flash.
	/// </summary>
	public void fade_end(GameObject obj) {
		dim = 0;
		obj.guiTexture.enabled = false;
	}
}
