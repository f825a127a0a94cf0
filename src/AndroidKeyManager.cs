/*
 * Quits the app when the Escape (back) key is held on Android.
 */
using UnityEngine;

public class AndroidKeyManager : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		//AndroidアプリにてBackキーを押したときに、アプリケーションを終了する.
		if (Application.platform == RuntimePlatform.Android &&
				Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
}
