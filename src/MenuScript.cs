/*
 * Runs the menu and hangar buttons, using static state on Main_menu as the only link to the rest
 * of the game. Each battle button copies slots 101 to 110 of Main_menu.PD.Inventory into this
 * ship's row of Main_menu.MultakInv, sets the fade, opens the doors and shows loadlevelobject. It
 * then starts a coroutine that waits two seconds, sets the room-mode flags and asks
 * NetworkManagerScript on "_Manager" to connect. The scene-changing buttons clear WinOpen entries
 * 0 to 30 before loading a scene by build index. The pointer handlers enlarge the attached Text on
 * hover and, on press, branch on menu_button_num.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;

public class MenuScript : MonoBehaviour,IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    
	public GameObject panel;
       
   
	/// <summary>
	/// OnPointerDown acts on 10, 5, 4, 6 and 2; value 1 and any other value do nothing.
	/// </summary>
	public int menu_button_num;
	public static InputField Firstinput = null;
	private Text te;

	/// <summary>
	/// Font size read in Start, so OnPointerExit can restore it after the hover enlargement; it
	/// stays 0 when there is no Text.
	/// </summary>
	private int zalsize;
	public GameObject menuCanvas;
	public GameObject menuObjects;
	public GameObject roomObjects;
	public GameObject loadlevelobject;

	/// <summary>
	/// When true, Start shows or hides the story objects according to Main_menu.gamepos.
	/// </summary>
	public bool storySwitch;
	public GameObject story;
	public GameObject storyNew;
	public GameObject storyContinue;
	public GameObject storyEmpty1;
	public GameObject storyEmpty2;

	void Start()
	{
		te = GetComponent<Text> ();
		if ( te) { zalsize=te.fontSize;}

		// CloseAllWin is set true by every battle button, so loading this menu again clears it.
		Main_menu.CloseAllWin = false;
		Main_menu.shopbutton = 0;

		if(storySwitch){
			// These changes apply only while story is active. With a nonzero gamepos, story is
			// swapped for the continue, new and two empty objects. With gamepos 0, only
			// storyEmpty1 is added.
			if(Main_menu.gamepos != 0 && story.activeSelf){ //no new game
				story.SetActive(false);
				storyContinue.SetActive(true);
				storyNew.SetActive(true);
				storyEmpty1.SetActive(true);
				storyEmpty2.SetActive(true);
			}
			if(Main_menu.gamepos == 0 && story.activeSelf){ // new game
				storyEmpty1.SetActive(true);
			}
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the connect waits two game seconds and never happens
	/// while timeScale is 0. The three mode flags are written before the connect call, and all
	/// three are false for a plain room.
	/// </summary>
	IEnumerator waittodoor()
	{
		yield return new WaitForSeconds(2f);
		Main_menu.private_room     = false;
		Main_menu.TeamBattle       = false;
		Main_menu.training         = false;


		GameObject.Find ("_Manager").GetComponent<NetworkManagerScript> ().StartConnectRoom ();
	}

	public void BattleButton()
	{
	                // Only this battle button saves hangar data and advances FirstState; the team,
	                // training and private buttons skip both steps.
	                HangarScript.SaveData ();
		if (Main_menu.FirstState == 3) Main_menu.FirstState=4;
		Main_menu.multakfade = true; 
		GameObject.Find ("SciFiDoorsSep").GetComponent<OpenDoors> ().Open_Doors=true;
		// The loop copies slots b = 1..10 from inventory columns 100+b, for rows 0 to 3, into
		// MultakInv[p_shipm+1, row, b]. For example, with p_shipm 2, Inventory[1,105] goes to
		// MultakInv[3,1,5].
		for(int b=1; b<11; b++){ 
			Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
		}
		Main_menu.CloseAllWin = true;
		loadlevelobject.SetActive (true);
		// A coroutine stops if this GameObject is deactivated or destroyed, and the connect call
		// would then never run.
		StartCoroutine (waittodoor ());

	}

	IEnumerator waittodoorteam()
	{
		yield return new WaitForSeconds(2f);
		Main_menu.private_room     = false;
		Main_menu.TeamBattle       = true;
		Main_menu.training         = false;
		// Team rooms also get the fixed teamroom name "teamgame" before StartConnectRoomTeam.
		Main_menu.teamroom         = "teamgame";
		GameObject.Find ("_Manager").GetComponent<NetworkManagerScript> ().StartConnectRoomTeam ();
	}

	public void TeamBattleButton()
	{
		Main_menu.multakfade = true; 
		GameObject.Find ("SciFiDoorsSep").GetComponent<OpenDoors> ().Open_Doors=true;
		for(int b=1; b<11; b++){ 
			Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
		}
		Main_menu.CloseAllWin = true;
		loadlevelobject.SetActive (true);
		StartCoroutine (waittodoorteam ());
	
	}

	IEnumerator waittodoorprivate()
	{
		yield return new WaitForSeconds(2f);
		Main_menu.private_room     = true;
		Main_menu.TeamBattle       = false;
		Main_menu.training         = false;
		GameObject.Find ("_Manager").GetComponent<NetworkManagerScript> ().StartConnectRoomPrivate ();
	}

	IEnumerator waittodoortraining()
	{
		yield return new WaitForSeconds(2f);
		Main_menu.training = true;
		Main_menu.private_room = false;
		Main_menu.TeamBattle = false;
		GameObject.Find ("_Manager").GetComponent<NetworkManagerScript> ().StartConnectRoomTraining ();

	}
	
	/// <summary>
	/// Here training is set at once rather than after the delay. The disconnect comes before
	/// offlineMode is turned on, because PUN will not enter offline mode while connected.
	/// </summary>
	public void TrainingBatleButton()
	{
		Main_menu.training = true;
		Main_menu.WinOpen[27] = false;
		if (PhotonNetwork.connected) { PhotonNetwork.Disconnect (); }

		PhotonNetwork.offlineMode = true;
		Main_menu.multakfade = true; 
		GameObject.Find ("SciFiDoorsSep").GetComponent<OpenDoors> ().Open_Doors=true;

		for(int b=1; b<11; b++){ 
			Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
		}
		Main_menu.CloseAllWin = true;
		loadlevelobject.SetActive (true);
		StartCoroutine (waittodoortraining ());	
	}
	
	/// <summary>
	/// The parameter hides the panel field. When Main_menu.privateroom is empty, nothing happens.
	/// </summary>
	public void PrivateBatleButton(GameObject panel)
	{
		if (Main_menu.privateroom != string.Empty) {
			Main_menu.WinOpen[27] = false;
			panel.SetActive(false);
			Main_menu.multakfade = true; 
			GameObject.Find ("SciFiDoorsSep").GetComponent<OpenDoors> ().Open_Doors=true;
			for(int b=1; b<11; b++){ 
				Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
			}
			Main_menu.CloseAllWin = true;
			loadlevelobject.SetActive (true);
			StartCoroutine (waittodoorprivate ());
		}
	}

	/// <summary>
	/// The panel passed in is tracked by WinOpen entry 27 and inwin. ClosePrivateButton clears that
	/// entry.
	/// </summary>
	public void PrivateButton(GameObject panel)
	{
		Main_menu.WinOpen [27] = true;
		Main_menu.inwin = 27;
		panel.SetActive(true);
	}
	public void ClosePrivateButton(GameObject panel) // panel vstupu do mŕstnosti
	{
		Main_menu.WinOpen[27] = false;
		panel.SetActive(false);
	}
	
	public void ExitGameButton()
	{
		Application.Quit();
	}

	/// <summary>
	/// game_state 5 is set before the disconnect and the load of scene 0.
	/// </summary>
	public void ExitHangarButton()
	{
		Main_menu.game_state = 5;
		PhotonNetwork.Disconnect ();
		for(int r=0; r<31; r++){ 
			Main_menu.WinOpen[r] = false; 
		}
		
		SceneManager.LoadScene(0);
		 
	}
	
	/// <summary>
	/// Differs from Singlplayer_ContinueStory only in storing difficulty; both go offline and load
	/// scene 6.
	/// </summary>
	public void Singlplayer_NewStory(int difficulty)
	{
		Main_menu.difficulty = difficulty;
		Main_menu.mselect = 2;
		PhotonNetwork.offlineMode = true;
		Main_menu.game_state = 0;
		for(int r=0; r<31; r++){ 
			Main_menu.WinOpen[r] = false; 
		}
		SceneManager.LoadScene(6);
	}

	public void Singlplayer_ContinueStory()
	{
		Main_menu.mselect = 2;
		PhotonNetwork.offlineMode = true;
		Main_menu.game_state = 0;
		for(int r=0; r<31; r++){ 
			Main_menu.WinOpen[r] = false; 
		}
		SceneManager.LoadScene(6);
	}

	public void MultiplayerButton()
	{
		// Clicks are ignored until introtimer exceeds 10. The cross variant below differs in
		// CrossThis (1), VERSIONCROSS and scene 5 instead of 1.
		if (Main_menu.introtimer <= 10f) { return; }
		Main_menu.CrossThis=0;
		if (PhotonNetwork.connected) { PhotonNetwork.Disconnect (); }
		Main_menu.VERSION = Main_menu.VERSIONTHIS;
		Main_menu.space_type = 11;
		Main_menu.mselect = 3; 
		Main_menu.game_state = 0;
		for(int r=0; r<31; r++){ 
			Main_menu.WinOpen[r] = false; 
		}
		SceneManager.LoadScene(1);
	}
	
	public void MultiplayerButtonCross()
	{
		if (Main_menu.introtimer <= 10f) { return; }
		Main_menu.CrossThis=1;
		if (PhotonNetwork.connected) { PhotonNetwork.Disconnect (); }
		Main_menu.VERSION = Main_menu.VERSIONCROSS;
		Main_menu.space_type = 11;
		Main_menu.mselect = 3; 
		Main_menu.game_state = 0;
		
		for(int r=0; r<31; r++){ 
			Main_menu.WinOpen[r] = false; 
		}
		SceneManager.LoadScene(5);
	}

	public void OnPointerDown(PointerEventData data)
	{
		// Each branch is a separate if, and each one tests a different value, so only one branch
		// can run. Unlike BattleButton, button 10 connects immediately, with no door delay, no
		// loading object and no save.
		if (menu_button_num == 10) {
			for(int b=1; b<11; b++){ 
				Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
				Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
			}
			Main_menu.multakfade = true;
			Main_menu.private_room     = false;
			Main_menu.TeamBattle       = false;
			Main_menu.training         = false;
			GameObject.Find ("_Manager").GetComponent<NetworkManagerScript> ().StartConnectRoom ();
		}

		// SetAsLastSibling draws menuObjects after its siblings, so it sits on top; button 4 does
		// the same and also reads achievements.
		if (menu_button_num == 5) {
			menuObjects.SetActive(true);
			menuObjects.transform.SetAsLastSibling();
			Main_menu.WinOpen [24] = true;
		
		}
		if (menu_button_num == 4) {

			menuObjects.SetActive(true);
			menuObjects.transform.SetAsLastSibling();
			Main_menu.WinOpen [23] = true;
			GameObject.Find("GameController").GetComponent<AddContent>().ReadContentAchiev();;
		}

		if (menu_button_num == 6) {
			Application.Quit();
		}

		// In offline mode, PUN's JoinRandomRoom creates a local room, and only after that is
		// MyLoadGame called on the main camera's Main_menu.
		if (menu_button_num == 2) {
			Main_menu.space_type = 1;
			Main_menu.mselect = 2;
			PhotonNetwork.offlineMode = true;	
			PhotonNetwork.JoinRandomRoom();
			Camera.main.GetComponent<Main_menu>().MyLoadGame();
			Debug.Log ("start host");
		}
		if (menu_button_num == 1) {
		}

	}
    
	/// <summary>
	/// Hover adds 10 to the stored size, so 20 becomes 30, and exit sets it back to 20.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData)
	{
		te.fontSize=zalsize + 10;
	}
    
	public void OnPointerExit(PointerEventData eventData)
	{
		te.fontSize=zalsize; 
	}
}
