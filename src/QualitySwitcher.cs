//if main menu setting was changed compared to zalquality value - change game options effects associated with zalquality value

using UnityEngine;

public class QualitySwitcher : MonoBehaviour
{
	public GameObject[] effects;
	public byte[] MinimalQLevels; //which object appears on which QLevel
	public byte MinimalQualityLevel; //which quality levels begins to use Bloom and other graphics effects
	public int ingamenum; //0 - sun temple, 1 - rest of chapters, 2 - runner chapters
	/// <summary>
	/// Starts at 100 so the first Update always applies the current setting.
	/// </summary>
	byte zalquality = 100;		//last applied quality level
	void Update ()
	{
		if (Main_menu.Setting_quality != zalquality) { //value in main menu was changed
			zalquality = Main_menu.Setting_quality;	//set this value for script based on it
			for (int i = 0; i < effects.Length; i++) { //graphic objects will be set visible or hidden based on new value
				// MinimalQLevels must have at least as many entries as effects, or this index
				// throws.
				if (zalquality >= MinimalQLevels [i]) {	//if value of quality level based on main settings is greater than MinimalQLevels[i]
					effects [i].SetActive (true); //make associated object visible
				} else {
					effects [i].SetActive (false);//make associated object invisible
				}
			}
			if (zalquality >= MinimalQualityLevel) { //if value of quality is greater than begin of graphics effects usage
				// Sun shafts and a depth-only clear are used together; the low-quality branch
				// switches back to clearing with the skybox.
				if (ingamenum == 0) { //suntemple ingame
					Camera.main.GetComponent<UnityStandardAssets.ImageEffects.SunShafts> ().enabled = true;
					Camera.main.GetComponent<BloomPro> ().enabled = true;
					Camera.main.clearFlags = CameraClearFlags.Depth;
				}
				if (ingamenum == 1) { //rest of chapters
					Camera.main.GetComponent<BloomPro> ().enabled = true;
				}
				if (ingamenum == 2) { //runner chapters
					Camera.main.GetComponent<BloomPro> ().enabled = true;
					Camera.main.clearFlags = CameraClearFlags.Depth;
				}	
			} else {
				if (ingamenum == 0) {
					Camera.main.GetComponent<UnityStandardAssets.ImageEffects.SunShafts> ().enabled = false;
					Camera.main.GetComponent<BloomPro> ().enabled = false;
					Camera.main.clearFlags = CameraClearFlags.Skybox;
				}
				if (ingamenum == 1) { //rest of chapters
					Camera.main.GetComponent<BloomPro> ().enabled = false;
				}
				if (ingamenum == 2) { //runner chapters
					Camera.main.GetComponent<BloomPro> ().enabled = false;
					Camera.main.clearFlags = CameraClearFlags.Skybox;
				}	
			}
		}	
	}
}
