using UnityEngine;

public class title : MonoBehaviour {
	GameObject hajime;
	GameObject tuduki;
	GameObject osusume;
	GameObject copy;
	// Use this for initialization
	void Start () {
		float x = Screen.width * 0.75f;
		float y = Screen.height * 0.5f;
		float px = -(Screen.width * 0.75f/2);
		float py = -(Screen.height * 0.02f)-50;	//ロゴの位置下げる
		guiTexture.pixelInset =	new Rect(px,py,x,y);
		
		hajime = GameObject.FindGameObjectWithTag("hajimekara");
		tuduki = GameObject.FindGameObjectWithTag("tudukikara");
		osusume = GameObject.FindGameObjectWithTag("osusume");
		
		float x1 = Screen.width * 0.25f;
		float y1 = Screen.height * 0.07f;
		float px0 = -(Screen.width * 0.2f/2);	//project save で0.18だったものを0.2にして対応
		float py1 = -(Screen.height * 0.18f);
		float py2 = -(Screen.height * 0.30f);
		float py3 = -(Screen.height * 0.42f);
		hajime.guiTexture.pixelInset = new Rect(px0,py1,x1,y1);
		tuduki.guiTexture.pixelInset = new Rect(px0,py2,x1,y1);
		osusume.guiTexture.pixelInset = new Rect(px0,py3,x1,y1);
		
		copy = GameObject.FindGameObjectWithTag("copyright");
		copy.guiText.pixelOffset = new Vector2(Screen.width * 0.08f,-Screen.height * 0.45f);
		// Integer division, so a 1280-wide screen gives font size 21.
		copy.guiText.fontSize = Screen.width/60;
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
}
