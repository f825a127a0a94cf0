/*
 * Moves and animates the player each frame from the shared static Game state. Game.game_mode picks
 * the movement scheme and Game.idou_state picks the direction, measured from the yaw of the camera
 * found in Start. A direction turns the character, plays walk and steps it along its new forward
 * through the CharacterController. No direction plays idle. A constant downward pull is applied
 * either way.
 */
using UnityEngine;

public class CharaCtr : MonoBehaviour {

	public GameObject MyCam;
	public float angleY;
	public Vector3 moveDir = Vector3.zero;
	
	void Start () {
		animation.Play ("idle");
		MyCam = GameObject.FindGameObjectWithTag ("MainCamera");
		ctr = GetComponent<CharacterController> ();
	}
	
	/// <summary>
	/// Set in Start, and mode 1 moves through this field, so Start must have run before that branch
	/// works.
	/// </summary>
	CharacterController ctr;
	void Update () {
		if(Game.game_mode == 1){
			moveDir = Vector3.zero;
			// States 1 to 4 face the camera yaw plus 0, 90, 180 or 270 degrees and then step along
			// that forward. For example, yaw 30 with state 2 faces 120. Any other state plays idle
			// and leaves moveDir at zero.
			switch(Game.idou_state){
			case 1:
				animation.Play ("walk");
				angleY = MyCam.transform.eulerAngles.y;
				transform.rotation = Quaternion.Euler(0,angleY,0);
				moveDir = new Vector3(0,0,1);
				moveDir = transform.TransformDirection(moveDir);
				// 5 units a second; deltaTime makes it this frame's step, about 0.083 units at 60 fps.
				moveDir *= 5;
				moveDir *= Time.deltaTime;
				break;
			
			case 2:
				animation.Play ("walk");
				angleY = MyCam.transform.eulerAngles.y;
				transform.rotation = Quaternion.Euler(0,angleY + 90,0);
				moveDir = new Vector3(0,0,1);
				moveDir = transform.TransformDirection(moveDir);
				moveDir *= 5;
				moveDir *= Time.deltaTime;
				break;
			
			case 3:
				animation.Play ("walk");
				angleY = MyCam.transform.eulerAngles.y;
				transform.rotation = Quaternion.Euler(0,angleY + 180,0);
				moveDir = new Vector3(0,0,1);
				moveDir = transform.TransformDirection(moveDir);
				moveDir *= 5;
				moveDir *= Time.deltaTime;
				break;
			
			case 4:
				animation.Play ("walk");
				angleY = MyCam.transform.eulerAngles.y;
				transform.rotation = Quaternion.Euler(0,angleY + 270,0);
				moveDir = new Vector3(0,0,1);
				moveDir = transform.TransformDirection(moveDir);
				moveDir *= 5;
				moveDir *= Time.deltaTime;
				break;
				
			default:
				animation.Play ("idle");
				break;
			}
			// Applied in every state, idle included, so the controller is pushed down 5 units a
			// second even when standing still.
			moveDir.y -= 5.0f*Time.deltaTime;
			ctr.Move (moveDir);
		}
		
		// Mode 4 accepts only the sideways states 2 and 4. Each one moves only while its game_flag
		// entry (83 or 84) is 0; otherwise moveDir stays zero apart from the downward pull.
		if(Game.game_mode == 4){
			moveDir = Vector3.zero;
			// This local lookup hides the cached field for the rest of the mode 4 branch.
			CharacterController ctr = GetComponent<CharacterController> ();
			switch(Game.idou_state){
			case 2:
				if(Game.game_flag[83] == 0){
					animation.Play ("walk");
					// The yaw is offset by -300 degrees before the side turn. Camera yaw 30 gives
					// 30 - 300 + 90 = -180, which faces 180.
					angleY = MyCam.transform.eulerAngles.y - 300;
					transform.rotation = Quaternion.Euler(0,angleY + 90,0);
					moveDir = new Vector3(0,0,1);
					moveDir = transform.TransformDirection(moveDir);
					moveDir *= 5;
					moveDir *= Time.deltaTime;
				}
				break;
			case 4:
				if(Game.game_flag[84] == 0){
					animation.Play ("walk");
					angleY = MyCam.transform.eulerAngles.y - 300;
					transform.rotation = Quaternion.Euler(0,angleY + 270,0);
					moveDir = new Vector3(0,0,1);
					moveDir = transform.TransformDirection(moveDir);
					moveDir *= 5;
					moveDir *= Time.deltaTime;
				}
				break;
				
			default:
				animation.Play ("idle");
				break;
			}
			moveDir.y -= 5.0f*Time.deltaTime;
			ctr.Move (moveDir);
		}
	}
}
