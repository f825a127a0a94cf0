/*
 * Shows a camera-facing marker that pulses in size and is visible only while game flag 15 or 34 is
 * 1, placing it and a shared particle object at a fixed point for each flag. The particles start
 * once per activation and stop only when both flags are back to 0. Clicking the marker near the
 * player while flag 34 is set sets game_mode to 3 and moves flag 34 to flag 35.
 */
using UnityEngine;

public class evemark_eve : MonoBehaviour {

	public GameObject cam;
	public GameObject PL;
	public WEclick wec;
	public GameObject par;

	/// <summary>
	/// True once the particles have been started, so Play runs once per activation and Stop only
	/// runs after a start.
	/// </summary>
	bool isPar;


	bool isTenmetu=false;

	// Use this for initialization
	void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		PL=GameObject.FindGameObjectWithTag("Player");
		par=GameObject.FindGameObjectWithTag("evemarkpar");
		wec = GameObject.Find("Touchyou").GetComponent<WEclick>();
		renderer.enabled=false;
		par.renderer.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		// The marker is hidden every frame and re-enabled below only while a flag is set, so
		// clearing both flags hides it on the next frame.
		renderer.enabled=false;
		if(isPar){
			if(Game.game_flag[15]==0 && Game.game_flag[34]==0){
				par.renderer.enabled=false;
				par.particleSystem.Stop();
				isPar=false;
			}
		}
		// Scale moves by 0.005 per frame between 0.05 and 0.15, so one growth or shrink pass takes
		// about 20 frames.
		if(isTenmetu==false){
			transform.localScale = new Vector3(transform.localScale.x + 0.005f , transform.localScale.y  + 0.005f , transform.localScale.z  + 0.005f);

			if(transform.localScale.x>=0.15f){
				isTenmetu=true;
			}
		}
		else if(isTenmetu==true){
			transform.localScale = new Vector3(transform.localScale.x - 0.005f , transform.localScale.y  - 0.005f , transform.localScale.z  - 0.005f);
			if(transform.localScale.x<=0.05f){
				isTenmetu=false;
			}
		}
		// Aligns the marker's up axis with the camera's forward direction, so it faces the camera.
		transform.rotation=Quaternion.LookRotation(cam.transform.forward,Vector3.up)*Quaternion.FromToRotation(Vector3.up,Vector3.forward);
		if(Game.game_flag[15]==1){
			transform.position=new Vector3(54.48f,1.86f,1.7f);
			renderer.enabled=true;
			if(isPar==false){
				par.transform.position=new Vector3(54.48f,1.86f,1.7f);
				par.renderer.enabled=true;
				par.particleSystem.Play();
				isPar=true;
			}
		}
		// This check comes after flag 15, so when both flags are 1 the marker ends up here, while
		// the particles stay where they were first placed.
		if(Game.game_flag[34]==1){
			transform.position=new Vector3(-0.156f,0.272f,1.57f);
			renderer.enabled=true;
			if(isPar==false){
				par.transform.position=new Vector3(-0.156f,0.272f,1.57f);
				par.renderer.enabled=true;
				par.particleSystem.Play();
				isPar=true;
			}
		}
		if (Input.GetMouseButtonDown(0) && Vector3.Distance(PL.transform.position,transform.position)<1.5f && Game.game_mode==1 && wec.isHit(this.gameObject,Input.mousePosition)) {

			if(Game.game_flag[34]==1){
				Game.game_mode=3;
				Game.game_flag[34]=0;
				Game.game_flag[35]=1;
			}
		}
	}
}
