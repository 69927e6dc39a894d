// The host's part for the menu's windows (J2-J4): the options window 24 with its pages, toggles and
// switchers, the emblem window 28, the story entries with their buttons, the main camera's quality
// effects, and a story scene (6) with the start dialogue's buttons and a GamePosition; built as the
// scenes would hold them, with the buttons wired to the game's own methods as the scene wires them.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuWindows
{
	public Main_menu Menu;
	public AudioSource ClickSound;
	public BloomPro Bloom;
	public UnityStandardAssets.ImageEffects.SunShafts Shafts;
	public GameObject Effect, Options, RegButton, ServerPanel, Story;
	public GameObject[] Pages;
	public Button CloseOptions, OpenSigns, Sign3, CloseSigns, StoryEntry, NewStory, ContinueStory;
	public MenuScript OptionsButton, StoryEntries;

	static WinManager Window (GameObject canvas, int num, GameObject panel)
	{
		return Host.Add<WinManager> (MenuScene.Child (canvas, "WinsManager_" + num), w => {
			w.panelWin = panel;
			w.panelNum = num;
			w.Tbuttony = new GameObject[0];
		});
	}

	void Option (GameObject page, string save, bool switcher, byte val, ToggleGroup group)
	{
		GameObject g = MenuScene.Child (page, switcher ? save + val : save);
		g.AddComponent<Toggle> ().group = group;
		OptionsScript o = g.AddComponent<OptionsScript> ();
		o.Save_name = save;
		o.Switcher = switcher;
		o.CheckBox = !switcher;
		o.val = val;
		o.panel_regbutton = RegButton;
		o.panel_server = ServerPanel;
	}

	public static MenuWindows Build ()
	{
		MenuWindows w = new MenuWindows ();
		w.Menu = MenuScene.Build ();
		GameObject cam = w.Menu.gameObject;
		foreach (AudioSource a in cam.GetComponents<AudioSource> ()) a.clip = new AudioClip { length = 0.1f };
		w.ClickSound = cam.GetComponents<AudioSource> () [1];
		w.Bloom = cam.AddComponent<BloomPro> ();
		w.Shafts = cam.AddComponent<UnityStandardAssets.ImageEffects.SunShafts> ();
		w.Effect = new GameObject ("Flare");
		cam.AddComponent<QualitySwitcher> ().effects = new[] { w.Effect };
		cam.GetComponent<QualitySwitcher> ().MinimalQLevels = new byte[] { 1 };
		cam.GetComponent<QualitySwitcher> ().MinimalQualityLevel = 2;

		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		// Window 24: the options, opened by the menu's options button (MenuScript 5), three pages.
		w.Options = MenuScene.Child (canvas, "Options");
		w.Options.SetActive (false);
		w.Pages = new GameObject[3];
		GameObject[] heads = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			w.Pages [i] = MenuScene.Child (w.Options, "Page" + i);
			heads [i] = MenuScene.Child (w.Options, "Head" + i);
		}
		OptionsPanelSwitcher pages = w.Options.AddComponent<OptionsPanelSwitcher> ();
		pages.Scrlview = w.Pages;
		pages.HeadImage = heads;
		for (int i = 0; i < 3; i++) {
			int n = i;
			Host.Button (w.Options, "Tab" + i, () => pages.ChangePanel (n));
		}
		w.RegButton = MenuScene.Child (w.Options, "RegButton");
		w.ServerPanel = MenuScene.Child (w.Options, "ServerPanel");
		foreach (string save in new[] { "Music", "Sounds", "Voices", "BGUI" })
			w.Option (w.Pages [0], save, false, 0, null);
		foreach (var s in new[] { ("Language", 1), ("Quality", 3), ("Server", 1) }) {
			ToggleGroup group = MenuScene.Child (w.Pages [0], s.Item1).AddComponent<ToggleGroup> ();
			for (int v = 0; v <= s.Item2; v++) w.Option (group.gameObject, s.Item1, true, (byte)v, group);
		}
		WinManager options = Window (canvas, 24, w.Options);
		w.CloseOptions = Host.Button (w.Options, "Close", options.CloseWin);
		w.OptionsButton = Host.Add<MenuScript> (MenuScene.Child (canvas, "OptionsButton"), m => {
			m.menu_button_num = 5;
			m.menuObjects = w.Options;
		});

		// Window 28: the emblems; a sign button calls AddContent.SetSign on the GameController.
		AddContent content = new GameObject ("GameController").AddComponent<AddContent> ();
		GameObject signs = MenuScene.Child (canvas, "Signs");
		signs.SetActive (false);
		WinManager signWin = Window (canvas, 28, signs);
		w.OpenSigns = Host.Button (canvas, "SignsButton", signWin.OpenWin);
		w.Sign3 = Host.Button (signs, "Sign3", () => content.SetSign (3));
		w.CloseSigns = Host.Button (signs, "Close", signWin.CloseWin);

		// The story entries: one entry at first, continue and new once a position is saved.
		Menu_selectship select = new GameObject ("Selectship").AddComponent<Menu_selectship> ();
		w.Story = MenuScene.Child (canvas, "Story");
		GameObject[] entries = new GameObject[5];
		string[] names = { "StoryEntry", "StoryNew", "StoryContinue", "StoryEmpty1", "StoryEmpty2" };
		for (int i = 0; i < 5; i++) {
			entries [i] = MenuScene.Child (w.Story, names [i]);
			entries [i].SetActive (i == 0);
		}
		w.StoryEntries = Host.Add<MenuScript> (w.Story, m => {
			m.storySwitch = true;
			m.story = entries [0];
			m.storyNew = entries [1];
			m.storyContinue = entries [2];
			m.storyEmpty1 = entries [3];
			m.storyEmpty2 = entries [4];
		});
		UnityEngine.Events.UnityAction newStory = () => { select.StartNewGame (); w.StoryEntries.Singlplayer_NewStory (2); };
		w.StoryEntry = Host.Button (entries [0], "Button", newStory);
		w.NewStory = Host.Button (entries [1], "Button", newStory);
		w.ContinueStory = Host.Button (entries [2], "Button", w.StoryEntries.Singlplayer_ContinueStory);
		StoryScene.Register ();
		return w;
	}

	/// <summary>An object that plays a sound in a later scene, as the scenes hold them with OffSoundScript.</summary>
	public static GameObject SoundObject ()
	{
		GameObject g = new GameObject ("Sound");
		g.AddComponent<AudioSource> ();
		g.AddComponent<OffSoundScript> ();
		return g;
	}

	public static void Click (GameObject g)
	{
		PointerEventData e = new PointerEventData (EventSystem.current);
		if (g.GetComponent<Toggle> ()) g.GetComponent<Toggle> ().OnPointerClick (e);
		else if (g.GetComponent<MenuScript> ()) g.GetComponent<MenuScript> ().OnPointerDown (e);
		else if (g.GetComponent<Button> ()) g.GetComponent<Button> ().OnPointerClick (e);
		else g.SendMessage ("OnMouseDown");
	}

	public static void Click (string name) { Click (GameObject.Find (name)); }

	public static void Click (Component c) { Click (c.gameObject); }
}
