/*
 * Toggles a fountain's particles through game flag 50. Each frame the emitter's maxEnergy follows
 * the flag, 2.1 when on and 0 when off, so the flag drives the effect. A new touch on this object,
 * or a left click in the Windows editor, within 4 units of the player flips the flag. Input counts
 * only when the player is not moving or rotating and game_mode is 1.
 */
using UnityEngine;

public class hunsui : MonoBehaviour {

	public GameObject hun;
	public GameObject PL;
	public WEclick wec;
	public bool isFunsui;
	// Use this for initialization
	void Start () {
		hun = GameObject.FindGameObjectWithTag("Fountain");
		PL=GameObject.FindGameObjectWithTag("Player");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
		isFunsui = false;
		// maxEnergy 0 keeps particles from showing until flag 50 turns the fountain on.
		hun.particleEmitter.maxEnergy=0;
	}
	
	// Update is called once per frame
	void Update () {
		if (Game.game_flag[50] == 1) {
			hun.particleEmitter.maxEnergy = 2.1f;
			isFunsui = true;
		} else if (Game.game_flag[50] == 0) {
			hun.particleEmitter.maxEnergy = 0;
			isFunsui = false;
		}

		if (Game.idou_state == 0 && Game.rotate_state == 0 && Game.game_mode==1) {
			if(Input.touchCount > 0){
				for(int i = 0; i < Input.touchCount; i++){
					// Only a touch's first frame counts, so a held finger toggles the fountain
					// once.
					if(Input.touches[i].phase == TouchPhase.Began){
						Vector3 pos=Input.touches[i].position;
						
						if(Vector3.Distance(PL.transform.position,transform.position)<4f && wec.isHit(this.gameObject,pos)){
							if(isFunsui==false){
								isFunsui=true;
								Game.game_flag[50]=1;
							}
							else if(isFunsui==true){
								isFunsui=false;
								Game.game_flag[50]=0;
							}
						}
					}
				}
			}
			
			// Mouse input is checked only when running in the Windows editor.
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				if (wec.GetMouseLeftDown () && Vector3.Distance(PL.transform.position,transform.position)<4f && wec.isHit(this.gameObject,wec.GetMouseClickPos())) {
					if(isFunsui==false){
						isFunsui=true;
						Game.game_flag[50]=1;
					}
					else if(isFunsui==true){
						isFunsui=false;
						Game.game_flag[50]=0;
					}
				}
			}
		}
	}
}
