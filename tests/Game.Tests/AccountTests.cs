/*
 * Tests that drive the account panel and the menu through their buttons, input fields and keys, as
 * a player would, and then check the static state of Main_menu and what the panel shows. Each test
 * begins with Host.NewRun, builds the scenes, and waits with Host.Until or Engine.Run before
 * asserting, because the web requests finish in the background. Passing the string that
 * Host.NewRun returned to a later run makes that run a restart of the earlier one. Every test ends
 * by asserting that Debug.Exceptions is empty, so an exception that was logged fails the test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : IClassFixture<WebServerFixture>
{
	/// <summary>
	/// Runs the engine for 0.2 after building, so that the menu's start-up work is done before the
	/// test acts on the panel.
	/// </summary>
	static AccountScene Menu (string prefs = null)
	{
		Host.NewRun (prefs);
		MenuScene.Build ();
		AccountScene a = AccountScene.Build ();
		Engine.Run (0.2f);
		return a;
	}

	// A save of the player's own: name, money, one item in the bag (slot 2) and one on the ship (slot 103).
	static void Play ()
	{
		Main_menu.p_namem = "Vega";
		Main_menu.moneym = 4321;
		Main_menu.PD.Inventory [0, 2] = 5;
		Main_menu.PD.Inventory [1, 2] = 20000;
		Main_menu.PD.Inventory [0, 103] = 16;
		Main_menu.PD.Inventory [1, 103] = 10;
	}

	/// <summary>
	/// Checks exactly the six values that Play set, so a restored save must bring back the name,
	/// the money and both rows of slots 2 and 103.
	/// </summary>
	static void AssertPlayed ()
	{
		Assert.Equal ("Vega", Main_menu.p_namem);
		Assert.Equal (4321, Main_menu.moneym);
		Assert.Equal (5, Main_menu.PD.Inventory [0, 2]);
		Assert.Equal (20000, Main_menu.PD.Inventory [1, 2]);
		Assert.Equal (16, Main_menu.PD.Inventory [0, 103]);
		Assert.Equal (10, Main_menu.PD.Inventory [1, 103]);
	}

	[Fact]
	public void RegisterLogOutAndLogInGetsTheSaveBack ()
	{
		AccountScene a = Menu ();
		Play ();
		AccountScene.Type (a.Email, "vega@example.org");
		AccountScene.Type (a.Pass1, "secret123");
		AccountScene.Type (a.Pass2, "secret123");
		a.Register.onClick.Invoke ();
		// Waits until the back button is hidden, which is the sign that the registration came
		// back.
		Host.Until (() => !a.BackButton.activeSelf);
		Assert.True (Main_menu.Setting_joined);

		// Logging out is checked with no wait, so the join flag, name and money are reset during
		// the click itself.
		a.UnJoin.onClick.Invoke ();
		Assert.False (Main_menu.Setting_joined);
		Assert.NotEqual ("Vega", Main_menu.p_namem);
		Assert.Equal (0, Main_menu.moneym);

		// Only the first password is typed for logging in, and Join succeeds without the second
		// field.
		AccountScene.Type (a.Email, "vega@example.org");
		AccountScene.Type (a.Pass1, "secret123");
		a.Join.onClick.Invoke ();
		Host.Until (() => !a.JoinPanel.activeSelf);
		Assert.True (Main_menu.Setting_joined);
		AssertPlayed ();
		Assert.False (a.ErrWin.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// Pressing and releasing over two ticks lets the key be seen down in one tick and up in the
	/// next.
	/// </summary>
	static void Up ()
	{
		Input.Set (KeyCode.UpArrow, true);
		Engine.Tick ();
		Input.Set (KeyCode.UpArrow, false);
		Engine.Tick ();
	}

	[Fact]
	public void WrongPasswordsSendNothingAndUnknownAccountShowsError ()
	{
		AccountScene a = Menu ();
		// Up with no field selected does nothing; from the second password it goes to the field just above.
		Up ();
		// The click calls Select, which makes Password2 the selected object of
		// EventSystem.current. Up then picks the nearest selectable above it: Password at y -60 is
		// 30 away, and Email at -30 is 60 away.
		a.Pass2.OnPointerClick (new UnityEngine.EventSystems.PointerEventData (UnityEngine.EventSystems.EventSystem.current));
		Up ();
		Assert.Same (a.Pass1.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		AccountScene.Type (a.Email, "nova@example.org");
		AccountScene.Type (a.Pass1, "secret123");
		AccountScene.Type (a.Pass2, "secret321");
		// The passwords differ, then they are empty, and Join goes out with an empty password.
		// After 0.5, none of the three clicks has hidden the panel, joined or opened the error
		// window.
		a.Register.onClick.Invoke ();
		AccountScene.Type (a.Pass1, "");
		AccountScene.Type (a.Pass2, "");
		a.Register.onClick.Invoke ();
		a.Join.onClick.Invoke ();
		Engine.Run (0.5f);
		Assert.True (a.BackButton.activeSelf);
		Assert.False (Main_menu.Setting_joined);
		Assert.False (a.ErrWin.activeSelf);

		// Nothing was registered: logging in is refused and the refusal is shown.
		AccountScene.Type (a.Pass1, "secret123");
		a.Join.onClick.Invoke ();
		Host.Until (() => a.ErrWin.activeSelf);
		// The stub server answers "ERR R" when no save is stored under the sent key, and the panel
		// shows that refusal as "Parse error".
		Assert.Equal ("Parse error", a.ErrText.text);
		Assert.False (Main_menu.Setting_joined);
		Assert.True (a.JoinPanel.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void ExportGivesPinAndImportOnNextStartRestoresTheSave ()
	{
		// The prefs of this first run are kept, so the later Menu(prefs) is a restart with the
		// same stored data.
		string prefs = Host.NewRun ();
		AccountScene a = Menu (prefs);
		Play ();
		string id = Main_menu.LogPlayerID;
		a.Export.onClick.Invoke ();
		Host.Until (() => a.ExportWin.textpin.text != string.Empty);
		string pin = a.ExportWin.textpin.text;
		// The stub server issues PINs of five characters.
		Assert.Equal (5, pin.Length);
		Assert.Equal (Main_menu.PD.GetText (465), a.ExportWin.text1.text);
		Assert.True (a.ExportWin.text2.activeSelf);
		Engine.Run (0.2f);
		Engine.Quit ();

		// The local save was cleared: the next start has a new player.
		a = Menu (prefs);
		Assert.NotEqual (id, Main_menu.LogPlayerID);
		Assert.NotEqual ("Vega", Main_menu.p_namem);
		Assert.Equal (0, Main_menu.moneym);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 2]);

		AccountScene.Type (a.Pin, pin);
		a.Import.onClick.Invoke ();
		// Import is waited for through the text of text id 469. The restored player id shows that
		// smdog_pid came back with the save.
		Host.Until (() => a.ExportWin.text1.text == Main_menu.PD.GetText (469));
		Assert.Equal (id, Main_menu.LogPlayerID);
		AssertPlayed ();
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void ShortOrUnknownPinImportsNothing ()
	{
		AccountScene a = Menu ();
		string name = Main_menu.p_namem;
		// Four characters: after 0.5, ImportEnd is still 0, so no import was made.
		AccountScene.Type (a.Pin, "ABCD");
		a.Import.onClick.Invoke ();
		Engine.Run (0.5f);
		Assert.Equal (0, Main_menu.ImportEnd);

		// The server draws PINs from an alphabet without the digit 1, so "ZZZZ1" can never have
		// been issued, and the server replies "ERR R".
		AccountScene.Type (a.Pin, "ZZZZ1");
		a.Import.onClick.Invoke ();
		Host.Until (() => Main_menu.ImportEnd == 2);
		// One more tick, so that the panel text reflects ImportEnd 2 before it is read.
		Engine.Tick ();
		Assert.Equal ("<color=#FF0000FF>Import Error</color>", a.ExportWin.text1.text);
		Assert.Equal (name, Main_menu.p_namem);
		Assert.False (Main_menu.Setting_joined);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void MenuShowsNewsAndMailPulsesUntilRead ()
	{
		// Walks five folders up from the test assembly to the stub server's news.txt. The file is
		// trimmed as the server's reply is.
		string news = File.ReadAllText (Path.Combine (Path.GetDirectoryName (typeof (AccountTests).Assembly.Location),
			"..", "..", "..", "..", "..", "stubs", "WebServer", "news.txt")).TrimEnd ();
		string prefs = Host.NewRun ();
		// Two starts on the same prefs: the first has unread mail, and the second sees that the
		// click of the first was remembered.
		for (int run = 0; run < 2; run++) {
			Host.NewRun (prefs);
			Main_menu menu = MenuScene.Build ();
			GameObject button = new GameObject ("MailButton", typeof (RectTransform));
			Image mail = button.AddComponent<Image> ();
			button.AddComponent<EffectButtonBlik> ().posta = true;
			button.AddComponent<Button> ().onClick.AddListener (menu.message_read);
			Text web = menu.web_info.transform.Find ("TextWeb").GetComponent<Text> ();
			Host.Until (() => web.text != string.Empty);
			Assert.Equal (news, web.text);
			float alpha = mail.color.a;
			Engine.Run (0.5f);
			// Unread on the first start; read (and remembered) after the click.
			Assert.Equal (run == 0, alpha != mail.color.a);
			button.GetComponent<Button> ().onClick.Invoke ();
			alpha = mail.color.a;
			Engine.Run (0.5f);
			Assert.Equal (alpha, mail.color.a);
			Engine.Quit ();
		}
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}

/// <summary>The leaderboards with a server of their own, which has seen only this test's pilots.</summary>
public class LeaderboardTests : IClassFixture<WebServerFixture>
{
	/// <summary>
	/// Each pilot gets a run of its own, with name, rank and experience set. The returned prefs let
	/// Start resume that pilot.
	/// </summary>
	static string Pilot (string name, int rank, int exp)
	{
		string prefs = Host.NewRun ();
		MenuScene.Build ();
		Engine.Run (0.2f);
		Main_menu.p_namem = name;
		Main_menu.p_levelm = rank;
		Main_menu.p_expm = exp;
		Engine.Quit ();
		return prefs;
	}

	static Main_menu Start (string prefs)
	{
		Host.NewRun (prefs);
		Main_menu menu = MenuScene.Build ();
		// Waits until the first row of the count board is filled, which means the leaderboard
		// reply has been applied.
		Host.Until (() => menu.lb_count [0].transform.Find ("Name1").GetComponent<Text> ().text != string.Empty);
		return menu;
	}

	static string Row (GameObject[] board, int i, int r) { return board [i].transform.Find ("Name" + r).GetComponent<Text> ().text; }

	static Image Rank (Main_menu menu, int i, int r) { return menu.lb_rank [i].transform.Find ("Image" + r).GetComponent<Image> (); }

	[Fact]
	public void BothLeaderboardsListThePlayersSeenBestFirst ()
	{
		string altair = Pilot ("Altair", 20, 60000);
		string deneb = Pilot ("Deneb", 21, 65000);
		// Both pilots are started, so the server has seen both. It orders by rank and then by
		// experience, so Deneb (rank 21) is row 1 and Altair (rank 20) is row 2 on both boards.
		Start (deneb);
		Main_menu menu = Start (altair);
		for (int i = 0; i < 2; i++) {
			Assert.Equal ("1", Row (menu.lb_count, i, 1));
			Assert.Equal ("2", Row (menu.lb_count, i, 2));
			Assert.Contains ("Deneb", Row (menu.lb_name, i, 1));
			Assert.Contains ("Altair", Row (menu.lb_name, i, 2));
			Assert.Same (menu.rank [21], Rank (menu, i, 1).sprite);
			Assert.Same (menu.rank [20], Rank (menu, i, 2).sprite);
			Assert.True (Rank (menu, i, 2).enabled);
			// Rows 3 to 20 stay empty and their rank images disabled. There are 20 rows, matching
			// the server's limit of 20.
			for (int r = 3; r <= 20; r++) {
				Assert.Equal (string.Empty, Row (menu.lb_name, i, r));
				Assert.False (Rank (menu, i, r).enabled);
			}
		}
		// On board 1 the name cell is the bare name, while board 0 holds more, hence Contains
		// above.
		Assert.Equal ("Altair", Row (menu.lb_name, 1, 2));
		Assert.Contains ("[LNX]", Row (menu.lb_platform, 0, 2));
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}

/// <summary>No web server: the requests fail and the game says so.</summary>
public class AccountOfflineTests
{
	[Fact]
	public void WithoutServerRegisterAndExportShowTheirErrors ()
	{
		// No WebServerFixture here, so the requests fail.
		Host.NewRun ();
		Main_menu menu = MenuScene.Build ();
		AccountScene a = AccountScene.Build ();
		Engine.Run (0.5f);
		Assert.Equal (string.Empty, menu.web_info.transform.Find ("TextWeb").GetComponent<Text> ().text);
		string id = Main_menu.LogPlayerID;
		Main_menu.moneym = 777;

		AccountScene.Type (a.Email, "vega@example.org");
		AccountScene.Type (a.Pass1, "secret123");
		AccountScene.Type (a.Pass2, "secret123");
		a.Register.onClick.Invoke ();
		Host.Until (() => a.ErrWin.activeSelf);
		Assert.NotEqual (string.Empty, a.ErrText.text);
		Assert.False (Main_menu.Setting_joined);

		// The export fails, and the player id and the money stay as they were: a failed export
		// keeps the local save.
		a.Export.onClick.Invoke ();
		Host.Until (() => a.ExportWin.text1.text.Contains ("Export Error"));
		Assert.Equal (id, Main_menu.LogPlayerID);
		Assert.Equal (777, Main_menu.moneym);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
