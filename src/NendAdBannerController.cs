/*
 * Passes the inspector-set spot ID, API key and rotation time to AdBannerObserver once at start.
 */
using UnityEngine;

public class NendAdBannerController : MonoBehaviour {
	
	public int spotID;
	public string apiKey = string.Empty;
	public float rotationTime = 30;
	
	void Start () {
		AdBannerObserver.Initialize (spotID, apiKey, rotationTime);
	}
	
}
