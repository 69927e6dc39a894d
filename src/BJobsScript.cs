/*
 * A click on a job entry loads the dialogue for its job type (1 or 2), runs it, picks the
 * zero-based choice cislojobu - 1, then clicks JobsButton twice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BJobsScript : MonoBehaviour , IPointerClickHandler {

public int typjobu;
public int cislojobu;

public void OnPointerClick (PointerEventData eventData){
	if(typjobu == 1){
		Main_menu.dialogueLoaded = Main_menu.PD.LoadDialogue("Jobs_Astero");
	}
	if(typjobu == 2){
		Main_menu.dialogueLoaded = Main_menu.PD.LoadDialogue("Jobs_Spaceway");
	}
	if(Main_menu.dialogueLoaded){
		Main_menu.PD.ExecuteDialogue();
	}
	// Choose runs even when no dialogue was loaded.
	Main_menu.PD.Choose(cislojobu - 1);
	Button zatvorbutt = GameObject.Find("JobsButton").GetComponent<Button>();
	zatvorbutt.OnPointerClick(eventData);
	zatvorbutt.OnPointerClick(eventData);
}

}
