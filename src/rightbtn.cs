/*
 * Makes this GUI texture a centred square one fifteenth of screen width wide, anchored at viewport
 * point (0.24, 0.23).
 */
using UnityEngine;

public class rightbtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float x = Screen.width / 15.0f;
		float y = x;
		float px = -(x/2);
		float py = -(x/2);
		this.gameObject.guiTexture.pixelInset = new Rect(px,py,x,y);
		
		float pvx = Screen.width * (0.24f/Screen.width);
		float pvy = Screen.height * (0.23f/Screen.height);
		transform.position = new Vector3(pvx,pvy,0);
	}
}
