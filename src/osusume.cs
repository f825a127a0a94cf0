/*
 * Turns this GUI texture into a touch button driven by a two-pass state machine. The first switch
 * reads only the first touch and proposes a next state; the loop then applies it and acts. A press
 * inside moves UP to DOWN; lifting inside gives END, while dragging or lifting outside gives
 * CANCEL. Both END and CANCEL return to UP on the next frame.
 */
using UnityEngine;

public class osusume : MonoBehaviour {
	public enum BUTTON_STATUS
	{
		UP = 0,
		DOWN = 1,
		END = 2,
		CANCEL = 3,
		
		NONE = -1,
	};
	
	/// <summary>
	/// Starts as UP, the enum's zero value, so touches count from the first frame.
	/// </summary>
	public BUTTON_STATUS buttonStatus;
	public BUTTON_STATUS buttonStatusNext = BUTTON_STATUS.NONE;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		//入力情報を取得
		switch(buttonStatus)
		{
		case BUTTON_STATUS.UP:
			if(Input.touchCount > 0){
				Touch t = Input.GetTouch(0);
				if(t.phase == TouchPhase.Began) {
					if(guiTexture.HitTest(t.position)) {
						buttonStatusNext = BUTTON_STATUS.DOWN;
					}
				}	
			}
			break;
		case BUTTON_STATUS.DOWN:
			if(Input.touchCount > 0){
				Touch t = Input.GetTouch(0);
				if(t.phase == TouchPhase.Moved) {
					if(!guiTexture.HitTest(t.position))
					{	
						buttonStatusNext = BUTTON_STATUS.CANCEL;
					}
				}	
				else if(t.phase == TouchPhase.Ended) {
					if(guiTexture.HitTest(t.position)){
						buttonStatusNext = BUTTON_STATUS.END;
					}
					else {
						buttonStatusNext = BUTTON_STATUS.CANCEL;
					}
				}
			}
			break;
		case BUTTON_STATUS.CANCEL:
			buttonStatusNext = BUTTON_STATUS.UP;
			break;
		case BUTTON_STATUS.END:
			buttonStatusNext = BUTTON_STATUS.UP;
			break;
		default:
		break;
		}
	
		//入力に対する処理
		while(buttonStatusNext != BUTTON_STATUS.NONE)
		{
			buttonStatus = buttonStatusNext;
			buttonStatusNext = BUTTON_STATUS.NONE;
			switch(buttonStatus)
			{
			case BUTTON_STATUS.DOWN:
				break;
			case BUTTON_STATUS.CANCEL:
				break;
			case BUTTON_STATUS.END:
				// Only END acts: outside test mode it calls show on the plugin controller with the
				// current Android activity, then releases the three Java handles.
				if(!oped.TEST){
					AndroidJavaObject adb = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
					AndroidJavaClass unityPlayer  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					
					adb.Call("show", currentActivity);
					currentActivity.Dispose();
					unityPlayer.Dispose();
					adb.Dispose();
				}
				break;
			case BUTTON_STATUS.UP:
				break;
			}
		}
	}
}
