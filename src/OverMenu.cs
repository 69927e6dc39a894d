using UnityEngine;

public class OverMenu : MonoBehaviour {

	public int num;
	int zal_character =0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Buttons 11 to 13 map to dialogue choices 0 to 2 and show only when that many choices
		// exist.
		if(num>10 && num<14){
			if(Main_menu.PD.choicesCount>num-11) 
			{
				transform.GetComponent<Collider>().enabled = true;
				transform.GetComponent<Renderer>().enabled = true;
			} else {
				transform.GetComponent<Collider>().enabled = false;
				transform.GetComponent<Renderer>().enabled = false;
			}
		}

		// The player's name and greeting are refreshed only when the chosen character changes.
		if(zal_character!=Main_menu.p_character){
			zal_character=Main_menu.p_character;

			if(Main_menu.p_character==1){
				Main_menu.p_name=Main_menu.PD.GetText(66);
				Main_menu.p_greeting=Main_menu.PD.GetText(67);
			}
			if(Main_menu.p_character==2){
				Main_menu.p_name=Main_menu.PD.GetText(68);
				Main_menu.p_greeting=Main_menu.PD.GetText(69);
			}
		}

		// WinOpen[15] is set when the start dialogue begins; once it has finished, play starts
		// with ship 1 and the intro.
		if(Main_menu.WinOpen[15] && Main_menu.PD.loadedDialogue==null){
			Main_menu.WinOpen[15]=false;
			Main_menu.p_ship=1;
			Demo.Demo_start=1;
		}
	}

	void OnMouseDown (){
		Main_menu.klikni=true;
		Main_menu.menu_deep=(byte)num;
		// Button 1 starts the opening dialogue.
		if(num==1) {
			Main_menu.WinOpen[15]=true;
			Main_menu.dialogueLoaded = Main_menu.PD.LoadDialogue( "StartGame");
			if ( Main_menu.dialogueLoaded ) Main_menu.PD.ExecuteDialogue();
		}

		if(num>10){
			Main_menu.PD.Choose(num-11);
		}
	}

	void OnMouseEnter () {
		Main_menu.menu_select=(byte)num;
	}
	
	void OnMouseExit () {
		Main_menu.menu_select = 0;
	}




}
