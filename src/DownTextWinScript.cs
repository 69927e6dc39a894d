/*
 * Toggles a chat panel between expanded and collapsed. Start records the original anchored
 * position and size, then collapses: 32 lower, 64 shorter, go1 and Text4 and Text5 hidden.
 * Expanded sits 32 above the original at full size, so with an original y of 100 the panel moves
 * between 68 and 132. Main_menu.chatopen follows the state on each toggle, open and close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class DownTextWinScript: MonoBehaviour, IPointerDownHandler {
	
	GameObject go;
	RectTransform rec;
	Vector2 he;
	Vector2 zaly;
	public GameObject go1;
	private bool bigwin = true;
	
	void Start() {
		rec = GetComponent<RectTransform>();
		zaly = rec.anchoredPosition;
		he= rec.sizeDelta;
		bigwin = false;
		go1.SetActive(false);
		rec.anchoredPosition = new Vector2(zaly.x, zaly.y-32);
		rec.sizeDelta = new Vector2(he.x, he.y-64);
		transform.Find("Text5").GetComponent<Text>().enabled = false;
		transform.Find("Text4").GetComponent<Text>().enabled = false;
	}
	
	public void OnPointerDown(PointerEventData data){
		// Taps toggle only under touch control and once the player's level reaches the chat level;
		// OpenWin and CloseWin check the level alone.
		if (Main_menu.typ_ovladania == (int)Main.Typ.Dotyk && Main_menu.p_levelm >= Main_menu.chat_level_available){
			if (bigwin == true) {
				bigwin = false;
				go1.SetActive(false);
				rec.anchoredPosition = new Vector2(zaly.x, zaly.y-32);
				rec.sizeDelta = new Vector2(he.x, he.y-64);
				transform.Find("Text5").GetComponent<Text>().enabled = false;
				transform.Find("Text4").GetComponent<Text>().enabled = false;
				Main_menu.chatopen = false;
			}
			else
			{
				bigwin = true;
				go1.SetActive(true);
				rec.anchoredPosition = new Vector2(zaly.x, zaly.y+32);
				rec.sizeDelta = new Vector2(he.x, he.y);
				transform.Find("Text5").GetComponent<Text>().enabled = true;
				transform.Find("Text4").GetComponent<Text>().enabled = true;
				Main_menu.chatopen = true;
			}
		}
	}
	/// <summary>
	/// Sets the expanded state whatever bigwin was, so calling it twice is harmless.
	/// </summary>
	public void OpenWin() {
		if (Main_menu.p_levelm >= Main_menu.chat_level_available){
			bigwin = true;
			go1.SetActive(true);
			rec.anchoredPosition = new Vector2(zaly.x, zaly.y+32);
			rec.sizeDelta = new Vector2(he.x, he.y);
			transform.Find("Text5").GetComponent<Text>().enabled = true;
			transform.Find("Text4").GetComponent<Text>().enabled = true;
			Main_menu.chatopen = true;
		}
	}
	public void CloseWin() {
		if (Main_menu.p_levelm >= Main_menu.chat_level_available){
			bigwin = false;
			go1.SetActive(false);
			rec.anchoredPosition = new Vector2(zaly.x, zaly.y-32);
			rec.sizeDelta = new Vector2(he.x, he.y-64);
			transform.Find("Text5").GetComponent<Text>().enabled = false;
			transform.Find("Text4").GetComponent<Text>().enabled = false;
			Main_menu.chatopen = false;
			Debug.Log("dtws:" + (Main_menu.chatopen));
		}
	}
}
