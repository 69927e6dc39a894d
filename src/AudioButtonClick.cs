/*
 * Tints a Button's or ToggleButton's image while the pointer hovers over it and restores the color
 * captured at Start when the pointer leaves; any press on the object also sets
 * Main_menu.ButtonClick to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class AudioButtonClick : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {

	
	Image button;

	public Color newcolor;
	Color zalcol;
	/// <summary>
	/// Stays false when neither component is found, so the hover handlers then leave the color
	/// alone.
	/// </summary>
	bool isb;
	
	void Start(){
		if(GetComponent<Button>()){
			button = GetComponent<Button>().image;
			zalcol = button.color;
			newcolor = new Color(0.85f, 0.68f, 1f);
			isb = true;
		}
		
		// When both components exist, this check runs second, so the ToggleButton's image and
		// lighter tint win.
		if(GetComponent<ToggleButton>()){
			button = GetComponent<ToggleButton>().image;
			zalcol = button.color;
			newcolor = new Color(0.92f, 0.7f, 1f);
			isb = true;
		}
	}
	
	public void OnPointerDown(PointerEventData data) {
		Main_menu.ButtonClick = 1;
	}
	
	public void OnPointerEnter(PointerEventData eventData) {
		if(isb){
			button.color = newcolor;
		}
	}
 
	public void OnPointerExit(PointerEventData eventData) {
		if(isb){
			button.color = zalcol;
		}
	}
	
}
