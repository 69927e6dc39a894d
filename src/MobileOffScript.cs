/*
 * Adapts UI objects to build and control type. Awake enlarges the mobile menus; Start deactivates
 * this object according to its flags and turns on the desktop or mobile object list; Update keeps
 * hiding the Button and Image while their conditions hold.
 */
using UnityEngine;

public class MobileOffScript : MonoBehaviour {

	public GameObject[] ON_desktop;
	public GameObject[] ON_mobile;
	public bool BiggestMobile;
	public bool MobileOff;
	public bool DesktopOff;
	public bool WebglOff;
	public bool AndrOff;
	public bool ConnectOff;
	bool typ;

	/// <summary>
	/// Awake runs before Start, so the 1.3 scale is applied to Menuright and Menuleft1 even when
	/// Start later deactivates this object.
	/// </summary>
	void Awake (){
		if (BiggestMobile == true && Main_menu.BiggerGUI == true) {
			for (int i = 0; i < ON_mobile.Length; i++) { 
				ON_mobile [i].transform.Find ("Menuright").transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				ON_mobile [i].transform.Find ("Menuleft1").transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			}
		}
	}
	void Update ()
	{   
	    // Nothing here enables them again, so once hidden they stay hidden for this object's life.
	    if(AndrOff == true && Main_menu.andctrl == false){
			GetComponent<UnityEngine.UI.Button>().enabled = false;   
			GetComponent<UnityEngine.UI.Image>().enabled = false; }
		if(ConnectOff == true && PhotonNetwork.offlineMode == true){
			GetComponent<UnityEngine.UI.Button>().enabled = false;   
			GetComponent<UnityEngine.UI.Image>().enabled = false; }
	}
	void Start () {
		if (Main_menu.ver == "17" && WebglOff == true)
		{   gameObject.SetActive(false); }

		 // SetActive(false) does not end Start, so the ON_desktop or ON_mobile lists below are
		 // still activated.
		 if (Main_menu.typ_ovladania == (int)Main.Typ.Dotyk && MobileOff == true)
		   {   gameObject.SetActive(false); }
		   if (Main_menu.typ_ovladania == (int)Main.Typ.Mys && DesktopOff == true)
		   {   gameObject.SetActive(false); }
		
		if (Main_menu.typ_ovladania == (int)Main.Typ.Mys) {
			for (int i = 0; i < ON_desktop.Length; i++) { ON_desktop [i].SetActive (true); } 
		}
		if (Main_menu.typ_ovladania == (int)Main.Typ.Dotyk) {
			for (int i = 0; i < ON_mobile.Length; i++) { ON_mobile [i].SetActive (true); } } 

	}

}
