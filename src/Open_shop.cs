/*
 * A click that is not over UI toggles panel through the GameController's TogglePanelButton. If
 * window slot win is still closed, panelshop is first filled: win 1 gets shop content and win 7
 * gets jobs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Open_shop : MonoBehaviour {

	public GameObject panel;
	public  GameObject panelshop;
	public  int win=1;
	
	void OnMouseDown() {
		if(!EventSystem.current.IsPointerOverGameObject()){
			if(!Main_menu.WinOpen[win]){
				GameObject go= GameObject.Find ("GameController");
				
				go.GetComponent<TogglePanelButton>().TogglePanel(panel);
				if(win==1){
					go.GetComponent<AddContent>().ReadContent(panelshop);
				}
				if(win==7){
					go.GetComponent<AddContent>().JobsContent(panelshop);
				}
			} else {
				GameObject go= GameObject.Find ("GameController");
				go.GetComponent<TogglePanelButton>().TogglePanel(panel);

			}
		}

	}

}
