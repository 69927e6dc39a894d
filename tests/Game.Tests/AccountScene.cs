// The account panel of the menu scene: the objects RegToServer and WaitToExportScript read, wired as
// the scene's buttons and input fields call them. Scenes are engine assets and are not rebuilt whole.
using UnityEngine;
using UnityEngine.UI;

public class AccountScene
{
	public InputField Email, Pass1, Pass2, Pin;
	public RegToServer Account, PinField;
	public Button Register, Join, UnJoin, Export, Import;
	public GameObject JoinPanel, BackButton, ErrWin;
	public Text ErrText;
	public WaitToExportScript ExportWin;

	// An input field with its own RegToServer, which the field's end of edit calls.
	static InputField Field (GameObject panel, string name, System.Action<RegToServer> mark, System.Action<RegToServer> onEdit)
	{
		GameObject g = MenuScene.Child (panel, name);
		g.SetActive (false);
		InputField field = g.AddComponent<InputField> ();
		RegToServer reg = g.AddComponent<RegToServer> ();
		mark (reg);
		field.onEndEdit.AddListener (s => onEdit (reg));
		g.SetActive (true);
		return field;
	}

	public static AccountScene Build ()
	{
		AccountScene s = new AccountScene ();
		GameObject panel = new GameObject ("AccountPanel", typeof (RectTransform));
		s.Email = Field (panel, "Email", r => r.its_email = true, r => r.ChangeEmail ());
		s.Pass1 = Field (panel, "Password", r => r.its_pass1 = true, r => r.ChangePass1 ());
		s.Pass2 = Field (panel, "Password2", r => { }, r => r.ChangePass2 ());
		// The fields stand one under another, as the panel lays them out.
		s.Email.transform.localPosition = new Vector3 (0f, -30f, 0f);
		s.Pass1.transform.localPosition = new Vector3 (0f, -60f, 0f);
		s.Pass2.transform.localPosition = new Vector3 (0f, -90f, 0f);

		s.ErrWin = MenuScene.Child (panel, "ErrWin");
		s.ErrText = MenuScene.Child (s.ErrWin, "ErrText").AddComponent<Text> ();
		s.ErrWin.SetActive (false);
		s.JoinPanel = MenuScene.Child (panel, "JoinPanel");
		s.BackButton = MenuScene.Child (panel, "BackButton");
		s.Account = panel.AddComponent<RegToServer> ();
		s.Account.its_joinbutton = true;
		s.Account.joinbutton = s.JoinPanel;
		s.Account.backbutton = s.BackButton;
		s.Account.errwin = s.ErrWin;
		s.Register = Host.Button (panel, "RegButton", s.Account.SendRegButton);
		s.Join = Host.Button (s.JoinPanel, "JoinButton", s.Account.JoinButton);
		s.UnJoin = Host.Button (panel, "UnJoinButton", s.Account.UnJoinButton);
		s.Export = Host.Button (panel, "ExportButton", s.Account.ExportButton);

		GameObject win = MenuScene.Child (panel, "ExportWin");
		s.ExportWin = win.AddComponent<WaitToExportScript> ();
		s.ExportWin.text1 = MenuScene.Child (win, "Text1").AddComponent<Text> ();
		s.ExportWin.text2 = MenuScene.Child (win, "Text2");
		s.ExportWin.textpin = MenuScene.Child (win, "TextPin").AddComponent<Text> ();
		s.ExportWin.button1 = MenuScene.Child (win, "OkButton");
		s.Pin = Field (panel, "Pin", r => { r.its_pin = true; r.errwin = win; }, r => r.SetPin ());
		s.PinField = s.Pin.GetComponent<RegToServer> ();
		s.Import = Host.Button (panel, "PinButton", s.PinField.PinButton);
		return s;
	}

	/// <summary>Types <paramref name="text"/> into <paramref name="field"/> and ends the edit.</summary>
	public static void Type (InputField field, string text)
	{
		field.text = text;
		field.onEndEdit.Invoke (text);
	}
}
