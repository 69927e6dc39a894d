/*
 * Backs an InputField whose role is chosen by flags: player name, private room name or chat. Start
 * fills the field from Main_menu, and creates a room name of "room_name" plus a number from 100 to
 * 998 if none exists. The end-edit handlers write the text back and move selection to the Battle
 * or PrivateStartButton object.
 */
using UnityEngine;

public class PlayerName : MonoBehaviour {

	public bool its_playername =true;
	public bool its_privateroom =false;
	public bool its_chat =false;
	public bool isSelected =false;

	GameObject chatwindow;

	
	void Start () {
		if(its_chat){
			chatwindow = GameObject.Find ("Text_sender_reciever");
		}
		if(its_playername){
			GetComponent<UnityEngine.UI.InputField>().text = Main_menu.p_namem;
		}
		if(its_privateroom){
			if(Main_menu.privateroom==string.Empty) Main_menu.privateroom = "room_name"+Random.Range(100, 999);
			GetComponent<UnityEngine.UI.InputField>().text = Main_menu.privateroom;
		}
		if(isSelected){ GetComponent<UnityEngine.UI.InputField>().Select(); }
	}

	void OnEnable() {
		if(isSelected){
			// Activating and selecting on every enable lets typing start as soon as the field
			// appears.
			GetComponent<UnityEngine.UI.InputField>().ActivateInputField(); 
			GetComponent<UnityEngine.UI.InputField>().Select(); 
		}
	}

	void OnDisable() {
	}

	public void ChangeName(){
		Main_menu.p_namem = GetComponent<UnityEngine.UI.InputField>().text;

		// Selection moves only when the event system is not already selecting, and never for an
		// empty name.
		if(Main_menu.p_namem!=string.Empty &&  UnityEngine.EventSystems.EventSystem.current.alreadySelecting==false){
			
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(GameObject.Find ("Battle").gameObject);
		}
	}
	public void ChangePrivateRoomName(){
		Main_menu.privateroom = GetComponent<UnityEngine.UI.InputField>().text;
		
		if(Main_menu.privateroom!=string.Empty &&  UnityEngine.EventSystems.EventSystem.current.alreadySelecting==false){
			
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(GameObject.Find ("PrivateStartButton").gameObject);
		}
	}

	public void WriteToChat(){

		Main_menu.chatstring = GetComponent<UnityEngine.UI.InputField>().text;
	}
		
	public void ChangeChat(){
		string line = GetComponent<UnityEngine.UI.InputField>().text;
		Debug.Log ("Enter end_edit :"+line);
		if(line!=string.Empty){
			GetComponent<UnityEngine.UI.InputField>().text=string.Empty;
			// Sends the line to every player through the Photon RPC "Chat". chatwindow is found
			// only when its_chat is set, so only chat fields may call this.
			chatwindow.GetComponent<PhotonView>().RPC("Chat", PhotonTargets.All, line);
			Main_menu.chatstring = string.Empty;
			line=string.Empty;

		}
	}
	
}
