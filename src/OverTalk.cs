/*
 * Shows, and makes clickable, this dialogue choice only while the loaded dialogue offers more than
 * num choices. A click picks choice num.
 */
using UnityEngine;

public class OverTalk : MonoBehaviour {

	public  int num=-1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Example: with 2 choices, objects with num 0 and 1 appear and num 2 hides.
		if(Main_menu.PD.choicesCount> num) 
		{
			transform.GetComponent<Collider>().enabled = true;
			transform.GetComponent<Renderer>().enabled = true;
		} else {
			transform.GetComponent<Collider>().enabled = false;
			transform.GetComponent<Renderer>().enabled = false;
		}

	}

	void OnMouseDown (){
		Main_menu.PD.Choose(num);
	}
	
	void OnMouseEnter () {

	}
	
	void OnMouseExit () {

	}
}
