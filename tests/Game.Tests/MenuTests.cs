/*
 * Each test builds the menu, changes settings or saves through the game's own calls, and then
 * starts a second run from the prefs string the first Host.NewRun returned. That second start
 * reads back what the first run wrote to PlayerPrefs. The tests cover the options and emblem
 * windows, starting and continuing the story, a full local save, and saves kept apart by email.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionsAreSavedOnCloseAndReadBackAtNextStart ()
	{
		// This prefs string is passed to the second NewRun so that the later start sees this run's
		// PlayerPrefs.
		string prefs = Host.NewRun ();
		MenuWindows w = MenuWindows.Build ();
		// The caption holds text 240, and its text follows the chosen language.
		Text caption = MenuScene.Label ("Caption", 240);
		Engine.Run (0.5f);
		// At start the quality effects are on; Quality0 turns them off and Quality3 turns them
		// back on.
		Assert.True (w.Bloom.enabled && w.Shafts.enabled && w.Effect.activeSelf);
		MenuWindows.Click (w.OptionsButton);
		Assert.True (w.Pages [2].activeSelf && !w.Pages [0].activeSelf);
		MenuWindows.Click ("Tab0");
		Engine.Tick ();
		// Each checkbox starts on and is clicked off, and each switcher click picks that value, so
		// this gives language 1, quality 0 and server 1.
		foreach (string t in new[] { "Music", "Sounds", "Voices", "BGUI", "Language1", "Quality0", "Server1" })
			MenuWindows.Click (t);
		Engine.Run (0.5f);
		Assert.Equal ("Hodnosť", caption.text);
		Assert.Equal ("Štít 1 ", Main_menu.DSC.GetTextName (Main_menu.item [30].name));
		Assert.False (w.Bloom.enabled || w.Shafts.enabled || w.Effect.activeSelf);
		// Server 1 shows RegButton and hides ServerPanel.
		Assert.True (w.RegButton.activeSelf && !w.ServerPanel.activeSelf);
		Assert.False (w.ClickSound.isPlaying);
		// With sounds off, a sound object made now comes back inactive.
		Assert.False (MenuWindows.SoundObject ().activeSelf);
		MenuWindows.Click (w.CloseOptions);
		// Closing window 24 writes the options into Options1.
		Assert.Equal (Main_menu.Optionvalue1, PlayerPrefs.GetInt ("Options1"));
		MenuWindows.Click (w.OpenSigns);
		MenuWindows.Click (w.Sign3);
		MenuWindows.Click (w.CloseSigns);
		// The emblem sits in the top 8 bits of Options2, so shifting right by 24 gives the 3
		// chosen with Sign3.
		Assert.Equal (3, PlayerPrefs.GetInt ("Options2") >> 24);
		Engine.Quit ();

		Host.NewRun (prefs);
		w = MenuWindows.Build ();
		caption = MenuScene.Label ("Caption", 240);
		Engine.Run (0.5f);
		Assert.False (Main_menu.Setting_music || Main_menu.Setting_sounds || Main_menu.Setting_voices);
		Assert.True (Main_menu.BiggerGUI);
		// The values read back match the earlier clicks: language 1, quality 0, server 1 and sign
		// 3.
		Assert.Equal (new byte[] { 1, 0, 1, 3 }, new[] { Main_menu.Setting_language, Main_menu.Setting_quality, Main_menu.Setting_server, Main_menu.signselected });
		Assert.Equal ("Hodnosť", caption.text);
		Assert.False (w.Bloom.enabled);
		Assert.False (MenuWindows.SoundObject ().activeSelf);
		MenuWindows.Click (w.OptionsButton);
		MenuWindows.Click ("Tab0");
		Engine.Tick ();
		// The toggles are set again from the saved options.
		Assert.True (GameObject.Find ("Language1").GetComponent<Toggle> ().isOn && !GameObject.Find ("Music").GetComponent<Toggle> ().isOn);
		MenuWindows.Click ("Language0");
		MenuWindows.Click ("Quality3");
		Engine.Tick ();
		Assert.Equal ("Rank", caption.text);
		Assert.Equal ("Shield 1 ", Main_menu.DSC.GetTextName (Main_menu.item [30].name));
		Assert.True (w.Bloom.enabled && w.Shafts.enabled && w.Effect.activeSelf);
		Assert.False (w.ClickSound.isPlaying);
		MenuWindows.Click ("Sounds");
		Engine.Tick ();
		// Turning sounds back on lets the click sound play after one tick.
		Assert.True (w.ClickSound.isPlaying);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void NewStoryThenContinueAfterPositionIsSaved ()
	{
		string prefs = Host.NewRun ();
		MenuWindows w = MenuWindows.Build ();
		Engine.Run (0.5f);
		// Before a position is saved, only StoryEntry is shown.
		Assert.False (w.NewStory.gameObject.activeInHierarchy || w.ContinueStory.gameObject.activeInHierarchy);
		// These values are changed first so that the reset made by a new story can be seen.
		Main_menu.PD.Quest (800, 1);
		Main_menu.aicka [1].level = 5;
		Main_menu.PD.SetInventory (0, 101, 0);
		MenuWindows.Click (w.StoryEntry);
		Assert.Equal (0, Main_menu.PD.Quest (800));
		Assert.Equal (0, Main_menu.aicka [1].level);
		// A new story gives row 0 the counts 1, 58 and 72 in slots 101, 107 and 108.
		Assert.Equal (new[] { 1, 58, 72 }, new[] { Main_menu.PD.Inventory [0, 101], Main_menu.PD.Inventory [0, 107], Main_menu.PD.Inventory [0, 108] });
		Assert.Equal (35, Main_menu.item_size [21]);
		Assert.Equal (Main_menu.PD.GetText (295) + " H17", Main_menu.shop_name [21]);
		Assert.True (PhotonNetwork.offlineMode);
		// Difficulty 2 is the argument the story button passes to Singlplayer_NewStory.
		Assert.Equal (2, Main_menu.difficulty);
		Engine.Tick ();
		Assert.Equal (6, SceneManager.GetActiveScene ().buildIndex);

		MenuWindows.Click ("Over1");
		Engine.Tick ();
		// After Over1, choice 12 is visible and choice 13 is hidden.
		Assert.True (GameObject.Find ("Over12").GetComponent<Renderer> ().enabled && !GameObject.Find ("Over13").GetComponent<Renderer> ().enabled);
		MenuWindows.Click ("Over12");
		Engine.Tick ();
		MenuWindows.Click ("Over11");
		Engine.Tick ();
		Assert.Null (Main_menu.PD.loadedDialogue);
		Assert.Equal (Main_menu.PD.GetText (68), Main_menu.p_name);
		Assert.Equal (Main_menu.PD.GetText (69), Main_menu.p_greeting);
		Assert.Equal (1, Main_menu.p_ship);
		// gpos takes the GamePosition number that scene 6 holds, which is 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("gpos"));
		Engine.Quit ();

		Host.NewRun (prefs);
		w = MenuWindows.Build ();
		Engine.Run (0.5f);
		// Once gpos is saved, the new and continue entries replace the single entry.
		Assert.True (w.NewStory.gameObject.activeInHierarchy && w.ContinueStory.gameObject.activeInHierarchy);
		Assert.False (w.StoryEntry.gameObject.activeInHierarchy);
		MenuWindows.Click (w.ContinueStory);
		Engine.Tick ();
		Assert.Equal (6, SceneManager.GetActiveScene ().buildIndex);
		Assert.True (PhotonNetwork.offlineMode);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void LocalSaveComesBackWholeAtNextStart ()
	{
		string prefs = Host.NewRun ();
		MenuScene.Build ();
		Engine.Run (0.5f);
		Main_menu.money = 4321;
		Main_menu.moneym = 765;
		int[] bag = { 16, 10, 5, 1 }, ship = { 44, 10000, 1, 1 };
		// Rows 0 to 3 of slots 3 and 110 each get their own value, so a mixed-up row would show
		// after the reload.
		for (int p = 0; p < 4; p++) {
			Main_menu.PD.SetInventory (p, 3, bag [p]);
			Main_menu.PD.SetInventory (p, 110, ship [p]);
		}
		Main_menu.achievs_done [2] = true;
		Main_menu.aicka [3].level = 4;
		Main_menu.aicka [3].exp = 150;
		Main_menu.p_namem = "Tester";
		Main_menu.SaveAllLocall ();
		foreach (string key in new[] { "VARS1", "VARS2", "Minv", "Bigminv" })
			Assert.Matches ("^[A-Za-z0-9+/]+=*$", PlayerPrefs.GetString (key));

		Host.NewRun (prefs);
		MenuScene.Build ();
		Engine.Run (0.5f);
		Assert.Equal (new[] { 4321, 765 }, new[] { Main_menu.money, Main_menu.moneym });
		for (int p = 0; p < 4; p++) {
			Assert.Equal (bag [p], Main_menu.PD.Inventory [p, 3]);
			Assert.Equal (ship [p], Main_menu.PD.Inventory [p, 110]);
		}
		Assert.Equal (5, Main_menu.PD.Item (16));
		Assert.True (Main_menu.achievs_done [2] && !Main_menu.achievs_done [1]);
		Assert.Equal (4, Main_menu.aicka [3].level);
		Assert.Equal (150, Main_menu.aicka [3].exp);
		// The AI entry comes back active even though only its level and experience were set.
		Assert.True (Main_menu.aicka [3].active);
		Assert.Equal ("Tester", Main_menu.p_namem);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void SaveUnderOneEmailIsNotReadUnderAnother ()
	{
		string prefs = Host.NewRun ();
		MenuScene.Build ();
		Engine.Run (0.5f);
		Main_menu.Setting_server = 1;
		Main_menu.Setting_email = "b@jalteto.example";
		// The options are saved under the first address, but the full save is written under the
		// second.
		Main_menu.SaveOptions ();
		Main_menu.Setting_email = "a@jalteto.example";
		Main_menu.money = 4321;
		Main_menu.p_namem = "Tester";
		Main_menu.SaveAllLocall ();

		Host.NewRun (prefs);
		MenuScene.Build ();
		Engine.Run (0.5f);
		Assert.Equal ("b@jalteto.example", Main_menu.Setting_email);
		// After restart the email comes from the options, so the save under the other address is
		// not loaded: money is 0 and the name is not Tester.
		Assert.Equal (0, Main_menu.money);
		Assert.NotEqual ("Tester", Main_menu.p_namem);
		Main_menu.Setting_email = "a@jalteto.example";
		// After switching back to the address used for the save, LoadAllLocal brings that save
		// back.
		Main_menu.LoadAllLocal ();
		Assert.Equal (4321, Main_menu.money);
		Assert.Equal ("Tester", Main_menu.p_namem);
	}
}
