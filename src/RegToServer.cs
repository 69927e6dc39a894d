/*
 * Serves several roles on the login, registration and pin-import panels, picked by the its_*
 * flags: input fields that copy their text into static Main_menu settings, and buttons that start
 * server requests. Tab, Down and Up move focus between fields through the Selectable navigation,
 * wrapping to the field marked first. Server calls are followed by Closewait, which polls
 * Main_menu.closeaktual until a reply arrives. The reply is "OK" or an error text, and the
 * coroutine clears it afterwards so the next request waits afresh.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class RegToServer : MonoBehaviour
{
	public bool its_email;
	public bool its_pass1;
	public bool its_passExport;
	public bool isSelected;
	public bool its_pin;
	public bool its_joinbutton;
	public GameObject joinbutton;
	public GameObject backbutton;
	public GameObject errwin;
	private EventSystem system;
	public bool first;

	void OnEnable()
	{
		// The field marked first is stored globally as the target focus goes to when no neighbour
		// exists below or above.
		if (first)
		MenuScript.Firstinput = GetComponent<InputField>(); 

		if (isSelected)
		{
		GetComponent<InputField>().ActivateInputField();
		GetComponent<InputField>().Select();
		InputField input = GetComponent<InputField>();
		if(input != null)
		input.OnPointerClick(new  PointerEventData(system));  //if it's an input field, also set the text caret
		}

		// Each time the panel is shown, the join button is hidden if already joined, and the email
		// and password fields are refilled from the saved settings.
		if (its_joinbutton && Main_menu.Setting_joined)
		{
			joinbutton.SetActive(false);
		}
		if (its_email)
		{
			GetComponent<InputField>().text = Main_menu.Setting_email;
		}
		if (its_pass1)
		{
			GetComponent<InputField>().text = Main_menu.Setting_password;
		}
		if (its_pin)
		{
			// Opening the pin panel clears both the visible field and the stored pin, so an
			// earlier entry is never reused.
			GetComponent<InputField>().text = string.Empty;
			Main_menu.pinkod = string.Empty;
		}


	}

	void Start() 
	{
		if (its_email)
		{
			GetComponent<InputField>().text = Main_menu.Setting_email;
		}
		if (its_pass1)
		{
			GetComponent<InputField>().text = Main_menu.Setting_password;
		}
		if (its_joinbutton && Main_menu.Setting_joined)
		{
			joinbutton.SetActive(false);
		}
		system = EventSystem.current;
	}

	void Update()
	{
		// Every field runs this Update, so only the focused field acts on Tab, Down or Up.
		if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			bool focused = false;
			var inputfield = GetComponent<InputField>();
			if(inputfield != null)
	        focused = inputfield.isFocused;
			if(focused)
			{
			// Uses the Down neighbour from the selected object's navigation settings. If it is an
			// input field it is clicked so the caret appears, then it becomes the selected object.
			Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

			if (next != null) 
			{
				 
		        InputField inputfield2 = next.GetComponent<InputField>();
		        if (inputfield2 != null)
					inputfield2.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

					system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
			}
			else
			{
					// With no field below, focus returns to the first field of the form.
					MenuScript.Firstinput.OnPointerClick(new PointerEventData(system));
			}
				
			
			
			}
		}


		// Mirrors the Tab/Down handling in the Up direction.
		if (Input.GetKeyDown(KeyCode.UpArrow) && GetComponent<InputField>() != null && GetComponent<InputField>().isFocused)
		{
			
			Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp();

			if (next != null) 
			{
				 
		        InputField inputfield2 = next.GetComponent<InputField>();
		        if (inputfield2 != null)
					inputfield2.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

					system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
			}
			else
			{
					MenuScript.Firstinput.OnPointerClick(new PointerEventData(system));
			}
				
			
			
			
		}
	}


	/// <summary>
	/// The Change*, SetPin handlers are meant to be bound to input events; each copies the field's
	/// current text into its static setting.
	/// </summary>
	public void ChangeEmail()
	{
		Main_menu.Setting_email = GetComponent<InputField>().text;
	}
	public void SetPin()
	{
		Main_menu.pinkod = GetComponent<InputField>().text;
	}

	public void PinButton()
	{
		// Import starts only for a pin of exactly five characters, and the error window is then
		// opened to show the outcome.
		if (Main_menu.pinkod != string.Empty && Main_menu.pinkod.Length ==5 )
		{
			Debug.Log("pin ok ");
			Main_menu.ImportData(this);
			errwin.SetActive(true);
		}
	}

	public void ExportButton()
	{
		Main_menu.ExportData(this);

	}

	public void ChangePass1()
	{
		{
			Main_menu.Setting_password = GetComponent<InputField>().text;
		}
	}

	public void ChangePass2()
	{
		{
			Main_menu.Setting_password2 = GetComponent<InputField>().text;
			// A mismatch between the two passwords is only logged here; SendRegButton is where it
			// blocks sending.
			if(Main_menu.Setting_password == Main_menu.Setting_password2)
			{

			}
			else
			{
				Debug.Log("Password is bad");
			}
		}
	}

	public void JoinButton()
	{

		// Login is sent only when both email and password are non-empty. Closewait(2) then handles
		// the reply.
		if(Main_menu.Setting_email != string.Empty && Main_menu.Setting_password != string.Empty)
		{
			Main_menu.SendGetData(this);
			StartCoroutine(Closewait(2));
		}

	}

	public void UnJoinButton()
	{
		// When a joined account is left, local data is saved, the credentials are cleared and
		// saved, and local data is reloaded. The joined flag is cleared and the join button shown
		// in every case.
		if (Main_menu.Setting_joined && Main_menu.Setting_email != string.Empty)
		{
			Main_menu.SaveAllLocall();
			Main_menu.Setting_email = string.Empty;
			Main_menu.Setting_password = string.Empty;

			Main_menu.SaveOptions();
			Main_menu.LoadAllLocal();
		}
		Main_menu.Setting_joined = false;
		joinbutton.SetActive(true);
	}


	/// <summary>
	/// Waits frame by frame until closeaktual is non-empty. Mode 2 follows login and hides the join
	/// button on "OK". Mode 1 follows registration and swaps the back button for the join button on
	/// "OK". Any other text is shown in the error window.
	/// </summary>
	IEnumerator Closewait(int num)
	{
		while (Main_menu.closeaktual == string.Empty) {yield return null;}
		if (num == 2)
		{
			if (Main_menu.closeaktual == "OK")
			{
				joinbutton.SetActive(false);
			}

			else {
				errwin.SetActive(true);
				errwin.transform.Find("ErrText").GetComponent<Text>().text = Main_menu.closeaktual;
			}
		}

		if (num == 1)
		{
			if (Main_menu.closeaktual == "OK")
			{
				backbutton.SetActive(false);
				joinbutton.SetActive(true);
			}
			
			else {
				errwin.SetActive(true);
				errwin.transform.Find("ErrText").GetComponent<Text>().text = Main_menu.closeaktual;
			}
		}

		// Resetting the reply lets the next request's wait start from empty.
		Main_menu.closeaktual = string.Empty;
	}

	public void SendRegButton()
	{

		// Registration needs both passwords equal and at least 8 characters. A 7-character
		// password is logged as short and nothing is sent.
		if(Main_menu.Setting_password == Main_menu.Setting_password2)
		{
		if (Main_menu.Setting_password.Length < 8)
		{Debug.Log("password is short"+Main_menu.Setting_password.Length);return;}
		Debug.Log("password is ok");
			Main_menu.SendRegistration(this);
			StartCoroutine(Closewait(1));
		}
		else
		{
			Debug.Log("password1 and password not is equal");
		}
	}



}
