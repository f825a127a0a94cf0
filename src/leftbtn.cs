/*
 * Sizes this GUI texture to a square one fifteenth of the screen width, centred on its anchor, and
 * places it at viewport point (0.1, 0.23).
 */
using UnityEngine;

public class leftbtn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		float px, py; // 左下位置

        float w, h;
        w = Screen.width / 15f; // 幅／高さ
        h = w; // ”
        px = -(w / 2); // pixelInsetのx, yは中心から見た左下位置になるため
        py = px; // ”
        Rect r = new Rect(px, py, w, h);

		gameObject.guiTexture.pixelInset=r;



		// Screen size cancels out, so PosX is 0.1 and PosY is 0.23.
		float PosX = Screen.width*(0.1f/Screen.width);
		float PosY = Screen.height*(0.23f/Screen.height);
		transform.position=new Vector3(PosX,PosY,0);



	}
}
