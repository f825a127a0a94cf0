using UnityEngine;

/// <summary>
/// Slowly spins the sky and makes the tagged light flicker.
/// </summary>
public class hosizora : MonoBehaviour {
	
	// Use this for initialization
	GameObject lt;
	int i=0;
	void Start () {
		lt=GameObject.FindGameObjectWithTag("arch_right");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0f,0.03f,0f);
		i++;
		// The flicker updates about every 16 frames, with intensity held between 3.5 and 6.
		if(i>15){
			lt.light.intensity+=Random.Range(-0.5f,0.5f);
			if(lt.light.intensity<3.5){
				lt.light.intensity=3.5f;
			}
			if(lt.light.intensity>6){
				lt.light.intensity=6;
			}
			i=0;
		}
	}
}
