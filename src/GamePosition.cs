using UnityEngine;

public class GamePosition : MonoBehaviour {

    public int NumberGamePosition = 0;

    // Use this for initialization
    void Start () {

        // Stores this scene's position number and keeps it in PlayerPrefs under "gpos".
        Main_menu.gamepos = NumberGamePosition;
        PlayerPrefs.SetInt("gpos", Main_menu.gamepos);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
