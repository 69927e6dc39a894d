/*
 * Holds static counters read elsewhere and, the first time fullscreen is seen, leaves fullscreen
 * if the last listed resolution is wider than 2048 pixels, then re-enters it on the next frame.
 * MacbookRetina is 0 before the check, 1 while toggled off and 2 when done.
 */
using UnityEngine;

public class VIDEO_RECORDER : MonoBehaviour {

	public static int Take_Index;
	public static int Gif_Index;
	public static int Screenshot_Index = 1;
	public static int Remaining;
	public static int Gif_Remaining;
	public static int MacbookRetina;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//fix macbook retina
		if (MacbookRetina == 0 && Screen.fullScreen) {

			Resolution[] resolutions = Screen.resolutions;
			if (resolutions.Length > 0) {
				
				if (resolutions[resolutions.Length-1].width > 2048)
				{Screen.fullScreen = false; MacbookRetina = 1;} else {MacbookRetina = 2;}

			} else {MacbookRetina = 2;}
		} else {
			if (MacbookRetina == 1) {Screen.fullScreen = true; MacbookRetina = 2;}
		}
	}



	void FixedUpdate () {

				if (Remaining > 0) {

				}
	}
}
