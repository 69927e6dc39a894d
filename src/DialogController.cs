/*
 * SetDialog copies the player's stored fields into Main_menu, then runs the dialogue only if
 * loading succeeded; FixedUpdate shows as many choice buttons as PD reports.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {

	public GameObject[] dialogy;

	private int zalcount;
	bool dialogueLoaded;

	public void SetDialog(string s) {
		
		Main_menu.p_name = Main_menu.p_namem;
		Main_menu.p_greeting = Main_menu.p_namem;
		Main_menu.p_level = Main_menu.p_levelm;
		
		dialogueLoaded = Main_menu.PD.LoadDialogue(s);
		if (dialogueLoaded) Main_menu.PD.ExecuteDialogue();

	}

	void Update () {

	}

	void FixedUpdate () {

		if (zalcount != Main_menu.PD.choicesCount){
			
			zalcount = Main_menu.PD.choicesCount;

			// Fixed at five, so dialogy needs five entries; a count above five still shows all
			// five.
			for (int i = 0; i < 5; i++){
			
				if (i < Main_menu.PD.choicesCount){
			
					dialogy[i].SetActive(true);
			
				} else {
			
					dialogy[i].SetActive(false);
			
				}
			
			}
		}
	}
}
