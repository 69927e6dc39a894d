/*
 * Deactivates its own object on Awake when the sound setting is off.
 */
using UnityEngine;

public class OffSoundScript : MonoBehaviour {



	void Awake(){
		if(!Main_menu.Setting_sounds){
			gameObject.SetActive(false);
		}
	}
}
