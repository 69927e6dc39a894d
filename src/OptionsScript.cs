/*
 * Binds a UI Toggle to the Main_menu setting chosen by Save_name. In CheckBox mode the toggle
 * mirrors a bool setting. In Switcher mode toggles sharing a byte setting are each on when the
 * setting equals their own val. For Server, which panels show depends on val and on whether an
 * email is stored.
 */
using UnityEngine;

public class OptionsScript : MonoBehaviour {

	public string Save_name= string.Empty;

	public bool Switcher=false; //Menu s ktorého je možné vždy dať len jednu hodnotu
	public bool CheckBox=true; //Punktík - varianty áno/nie
	public byte val=0; // Hodnota ak je nastavovanie od 0 do ...

	public GameObject panel_regbutton;
	public GameObject panel_server;
	public GameObject panel_regpanel;

	public void Start(){

		if(CheckBox){
			// isOn is set before the listener is added, so loading does not fire UpdateValue and
			// write the value back.
			LoadValue (GetValues ());
			GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(delegate(bool value) {
				UpdateValue (value);
			});
		}

		if(Switcher){
			LoadValue (GetValuesNum());
			GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(delegate(bool value) {
				UpdateValueNum (value);
			});
		}
	}
	
	public void LoadValue(bool value)
	{
		GetComponent<UnityEngine.UI.Toggle>().isOn = value;

	}
	
	public void UpdateValue(bool value)
	{
		Main_menu.ButtonClick=2;
		Debug.Log (Save_name +": "+ value);
		SetValues(value);
	}

	public void UpdateValueNum(bool value)
	{
		Main_menu.ButtonClick=2;
		// Only the toggle that turns on writes. The one turning off in the same group is ignored,
		// so the setting ends as the newly chosen val.
		if(value) SetValuesNum(val);
		
		// Example: turning on val 1 with an empty Setting_email shows panel_regbutton and hides
		// panel_server; with an email it is the reverse. Val 0 hides both.
		if(Save_name=="Server"){
			if(val==1 && value==true){
				if(Main_menu.Setting_email==string.Empty){
					panel_regbutton.SetActive(true);
					panel_server.SetActive(false);
				} else {
					panel_regbutton.SetActive(false);
					panel_server.SetActive(true);
				}
			}
			if(val==0 && value==true){
				panel_regbutton.SetActive(false);
				panel_server.SetActive(false);
			}
		}
	}

	
	void SetValues(bool value){
		if(Save_name=="Music"){
			Main_menu.Setting_music = value;

		}
		if(Save_name =="Sounds"){
			Main_menu.Setting_sounds = value;

		}
		if(Save_name =="Voices"){
			Main_menu.Setting_voices = value;

		}
		if(Save_name =="BGUI"){
			Main_menu.BiggerGUI = value;
			
		}

	}
	
	public bool GetValues(){
		// An unrecognised Save_name returns false.
		bool isOn= false;
		if(Save_name=="Music"){
			isOn=Main_menu.Setting_music;
		}
		if(Save_name =="Sounds"){
			isOn=Main_menu.Setting_sounds;
		}
		if(Save_name =="Voices"){
			isOn=Main_menu.Setting_voices;
		}
		if(Save_name =="BGUI"){
			isOn=Main_menu.BiggerGUI;
		}
		return isOn;
	}


	void SetValuesNum(byte value){
		if(Save_name=="Language"){
			Main_menu.Setting_language = value;
			Main_menu.Change_Language2(value);
		}
		if(Save_name =="Quality"){
			Main_menu.Setting_quality = value;
			// The true argument lets Unity apply expensive changes, such as anti-aliasing,
			// immediately.
			QualitySettings.SetQualityLevel (value,true);
		}

		if(Save_name =="Server"){
			Main_menu.Setting_server= value;

		}

		
	}
	
	public bool GetValuesNum(){
		bool isOn= false;
		if(Save_name=="Language"){
			isOn=Main_menu.Setting_language == val;
		}
		if(Save_name =="Quality"){
			// Quality is read from the live QualitySettings level, not from
			// Main_menu.Setting_quality.
			isOn=QualitySettings.GetQualityLevel() == val;
		}
		if(Save_name =="Server"){
			isOn=Main_menu.Setting_server == val;
		}
		// Because Start calls this, the server panels are set to match the stored server before
		// any click.
		if(Save_name =="Server"){
			if(val==1 && isOn==true){
				if(Main_menu.Setting_email==string.Empty){
					panel_regbutton.SetActive(true);
					panel_server.SetActive(false);
				} else {
					panel_regbutton.SetActive(false);
					panel_server.SetActive(true);
				}
			}
			if(val==0 && isOn==true){
				panel_regbutton.SetActive(false);
				panel_server.SetActive(false);
			}
		}
		return isOn;
	}
}	
