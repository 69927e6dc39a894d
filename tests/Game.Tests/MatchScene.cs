// The host's part for the match jobs: the hangar (scene 1) objects the battle buttons and the
// network manager read, the map scenes 2-4 (SpaceType + 2) with their spawn points, timers and
// panels, and the "Main_Ship<n>" prefabs with the children Ship.Start reads. Scene 2, the training
// map, is where the story flies too: the maps hold the story's objects (StoryScene.Flight). Scenes
// are engine assets and are not rebuilt whole: only what the match and story flows look up is here.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class MatchScene
{
	/// <summary>Layers of the player's own ship and of the others (bots, other players' ships).</summary>
	public const int ShipLayer = 9, FriendlyLayer = 8;

	/// <summary>The layer of the objects a ship locks that are no ships (turrets, asteroids): one the labels' ray sees (not Default).</summary>
	public const int TargetLayer = 10;

	/// <summary>The layer of the obstacles that block a bot's shot and its eyes' view.</summary>
	public const int ObstacleLayer = 11;

	static readonly GameObject[] hangarShips = new GameObject[4];
	static GameObject tablepanelTB, marker;

	static GameObject Obj (string name, GameObject parent = null)
	{
		GameObject g = new GameObject (name, typeof (RectTransform));
		if (parent != null) g.transform.SetParent (parent.transform, false);
		return g;
	}

	static T Ui<T> (string name, GameObject parent = null) where T : Component { return Obj (name, parent).AddComponent<T> (); }

	static GameObject Inactive (string name, GameObject parent = null)
	{
		GameObject g = Obj (name, parent);
		g.SetActive (false);
		return g;
	}

	/// <summary>A button whose click calls <paramref name="action"/>, as the scene's button is wired.</summary>
	public static Button ButtonTo (string name, UnityEngine.Events.UnityAction action, GameObject parent = null)
	{
		Button b = Ui<Button> (name, parent);
		b.onClick.AddListener (action);
		return b;
	}

	public static void Click (string name)
	{
		GameObject.Find (name).GetComponent<Button> ().OnPointerClick (new PointerEventData (EventSystem.current));
	}

	static void Camera ()
	{
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera> ();
		cam.AddComponent<Grayscale> ();
	}

	/// <summary>Registers the hangar, the three maps and the ship prefabs.</summary>
	public static void Register ()
	{
		Engine.RegisterScene (1, Hangar);
		for (int i = 2; i <= 4; i++) Engine.RegisterScene (i, Map);
		while (Physics.LayerNames.Count <= ShipLayer) Physics.LayerNames.Add ("");
		Physics.LayerNames [FriendlyLayer] = "Friendly";
		Physics.LayerNames [ShipLayer] = "MainShip";
		marker = Engine.NewPrefab ("ShipMarker");
		marker.AddComponent<RectTransform> ();
		marker.AddComponent<Image> ();
		foreach (string t in new[] { "Text1", "Text2", "Text3" }) Ui<Text> (t, marker);
		foreach (string i in new[] { "Podklad", "Image", "Lives", "Image2", "Shield" }) Ui<Image> (i, marker);
		marker.AddComponent<GUI_ShipNames> ().topspr = Ui<Image> ("Top", marker);
		Bot ();
		for (int i = 1; i <= 4; i++) {
			GameObject bonus = Engine.NewPrefab ("Bonus" + i);
			bonus.AddComponent<SphereCollider> ().radius = 10f;
			bonus.AddComponent<Rigidbody> ();
			bonus.AddComponent<MeshRenderer> ();
			bonus.AddComponent<PhotonView> ();
			bonus.AddComponent<RpcCallsScript> ();
			AddMarker pickup = bonus.AddComponent<AddMarker> ();
			pickup.marker = marker;
			pickup.ship_type = 6;
			pickup.bonusnum = 10;
		}
		GameObject laser = Engine.NewPrefab ("Laser");
		laser.AddComponent<LineRenderer> ();
		ParticleSystem iskry = Engine.NewPrefab ("Iskry").AddComponent<ParticleSystem> ();
		tablepanelTB = Engine.NewPrefab ("TablePanelTB");
		Obj ("Name", tablepanelTB).AddComponent<Text> ();
		Obj ("Rank", tablepanelTB).AddComponent<Text> ();
		tablepanelTB.AddComponent<ParentScript> ().ParentWindow = 14;
		for (int n = 0; n < 4; n++) {
			hangarShips [n] = Engine.NewPrefab ("HangarShip" + n);
			Ship (n, laser, iskry);
		}
	}

	/// <summary>A projectile prefab: Strela_local with its shot sound, hitting the given layers.</summary>
	static GameObject Shot (string name, int mask, bool torpedo = false)
	{
		GameObject g = Engine.NewPrefab (name);
		g.AddComponent<AudioSource> ();
		Strela_local s = g.AddComponent<Strela_local> ();
		s._layermask = mask;
		s.torpedo = torpedo;
		return g;
	}

	/// <summary>The training bot "Bot_Ship0": AickaNet (a fighter, ship_type 2, looking with two eyes) and NetScriptBot.</summary>
	static void Bot ()
	{
		GameObject bot = Engine.NewPrefab ("Bot_Ship0");
		bot.tag = "MainShip";
		foreach (string c in new[] { "jets", "Signs", "L", "R" }) new GameObject (c).transform.SetParent (bot.transform, false);
		bot.transform.Find ("L").localPosition = new Vector3 (-3f, 0f, 6f);
		bot.transform.Find ("R").localPosition = new Vector3 (3f, 0f, 6f);
		bot.AddComponent<SphereCollider> ().radius = 5f;
		bot.AddComponent<MeshRenderer> ();
		bot.AddComponent<PhotonView> ();
		AickaNet a = bot.AddComponent<AickaNet> ();
		a.marker = marker;
		a.ship_type = 2;
		a.life = 100;
		a.NetName = "Bot";
		a.useEyes = true;
		a.numEyes = 2;
		a._layermask = 1 << ShipLayer;
		a._blokmask = 1 << ObstacleLayer;
		a._L = bot.transform.Find ("L");
		a._R = bot.transform.Find ("R");
		a.jets = bot.transform.Find ("jets").gameObject;
		a.Signs = bot.transform.Find ("Signs").gameObject;
		a.strelaPrefab = Shot ("BotShot", 1 << ShipLayer);
		a.torpedoPrefab = Shot ("BotTorpedo", 1 << ShipLayer, true);
		a.vybuchPrefab = new[] { Engine.NewPrefab ("BotVybuch") };
		bot.AddComponent<NetScriptBot> ();
	}

	static void Ship (int n, GameObject laser, ParticleSystem iskry)
	{
		GameObject root = Engine.NewPrefab ("Main_Ship" + n);
		root.tag = "MainShip";
		root.layer = ShipLayer;
		root.AddComponent<SphereCollider> ().radius = 5f;
		root.AddComponent<MeshRenderer> ();
		foreach (string c in new[] { "LP1_", "LP2_", "RP1_", "RP2_", "Laser_stred", "jets", "Shield", "Signs", "Campos" })
			new GameObject (c).transform.SetParent (root.transform, false);
		for (int i = 1; i <= 6; i++) new GameObject ("diza" + i).transform.SetParent (root.transform, false);
		for (int i = 1; i <= 3; i++) new GameObject ("sign" + i).transform.SetParent (root.transform.Find ("Signs"), false);
		root.AddComponent<PhotonView> ();
		for (int i = 0; i < 4; i++) root.AddComponent<AudioSource> ();
		root.transform.Find ("LP1_").gameObject.AddComponent<LineRenderer> ();
		root.transform.Find ("RP1_").gameObject.AddComponent<LineRenderer> ();
		for (int i = 1; i <= 6; i++) root.transform.Find ("diza" + i).gameObject.AddComponent<diza> ();
		for (int i = 1; i <= 3; i++) {
			GameObject sign = root.transform.Find ("Signs/sign" + i).gameObject;
			sign.AddComponent<MeshRenderer> ();
			sign.AddComponent<AutoChangeSign> ();
		}
		Ship ship = root.AddComponent<Ship> ();
		root.AddComponent<Camera_move> ();
		ship.laser = laser;
		ship.iskryPrefab = iskry;
		ship.jets = root.transform.Find ("jets").gameObject;
		ship.ShieldObject = root.transform.Find ("Shield").gameObject;
		ship.ShieldObject.AddComponent<MeshRenderer> ();
		ship.ShieldObject.AddComponent<AnimShield> ();
		ship.Signs = root.transform.Find ("Signs").gameObject;
		ship.marker = marker;
		root.transform.Find ("RP1_").localPosition = new Vector3 (3f, 0f, 6f);
		root.transform.Find ("LP1_").localPosition = new Vector3 (-3f, 0f, 6f);
		GameObject strela = Shot ("Strela", 1 << FriendlyLayer);
		ship.strelaPrefab1 = new GameObject[10];
		for (int i = 0; i < 10; i++) ship.strelaPrefab1 [i] = strela;
		ship.torpedoPrefab = Shot ("Torpedo", 1 << FriendlyLayer, true);
		ship.vybuchPrefab = new[] { Engine.NewPrefab ("Vybuch") };
	}

	/// <summary>Scene 1: the manager, the ship picker, the doors and the battle button.</summary>
	public static void Hangar () { Hangar (false); }

	/// <summary>A hangar: in the story's (scene 6) the ship picker's first button, its launch, is the training.</summary>
	public static void Hangar (bool story)
	{
		Camera ();
		new GameObject ("cam_ph_start");
		new GameObject ("CubeRotate");
		Ui<Text> ("ShipName");
		Ui<Text> ("Shiphull");
		Obj ("MultakShipContainer");
		GameObject doors = new GameObject ("SciFiDoorsSep");
		new GameObject ("DoorL").transform.SetParent (doors.transform, false);
		new GameObject ("DoorR").transform.SetParent (doors.transform, false);
		doors.transform.Find ("DoorL").localPosition = Vector3.left;
		doors.transform.Find ("DoorR").localPosition = Vector3.right;
		doors.AddComponent<OpenDoors> ();

		GameObject gc = new GameObject ("GameController");
		gc.SetActive (false);
		Menu_selectship select = gc.AddComponent<Menu_selectship> ();
		for (int n = 0; n < 4; n++) select.lode [n] = hangarShips [n];
		select.lockship = Inactive ("Lockship");
		Ui<Text> ("ShipLock", select.lockship);
		select.ban = Inactive ("Ban");
		select.btns = new[] { Inactive ("Battle"), Inactive ("TeamBattle"), Inactive ("PrivateBattle") };
		AddShipInventory inv = gc.AddComponent<AddShipInventory> ();
		inv.sloty = new GameObject[7];
		inv.selecty = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			inv.sloty [i] = Obj ("SlotFrame" + i);
			inv.selecty [i] = Obj ("SlotSelect" + i);
		}
		gc.SetActive (true);

		MenuScript menu = select.btns [0].AddComponent<MenuScript> ();
		menu.loadlevelobject = Inactive ("LoadLevel");
		select.btns [0].AddComponent<Button> ().onClick.AddListener (story ? (UnityEngine.Events.UnityAction)menu.TrainingBatleButton : menu.BattleButton);
		select.btns [1].AddComponent<Button> ().onClick.AddListener (menu.TeamBattleButton);
		ButtonTo ("Training", menu.TrainingBatleButton);
		GameObject panel = Inactive ("PrivatePanel");
		select.btns [2].AddComponent<Button> ().onClick.AddListener (() => menu.PrivateButton (panel));
		Ui<InputField> ("PrivateRoomName", panel).gameObject.AddComponent<PlayerName> ().its_privateroom = true;
		panel.transform.Find ("PrivateRoomName").GetComponent<PlayerName> ().its_playername = false;
		ButtonTo ("PrivateStartButton", () => menu.PrivateBatleButton (panel), panel);
		new GameObject ("_Manager").AddComponent<NetworkManagerScript> ();
	}

	/// <summary>Scenes 2-4: spawn points, the HUD objects Ship reads, the wait timers and the match manager; the story's objects (StoryScene.Flight).</summary>
	public static void Map ()
	{
		Camera ();
		GameObject canvas = Obj ("Canvas");
		canvas.AddComponent<Canvas> ();
		Obj ("Gui", canvas);
		Fader (canvas, "Respawn", "RespawnText", "Resptext2");
		Fader (canvas, "Hack", "HackText", "HackText2");
		Pooler ("AudioPooler", Engine.NewPrefab ("Blast"));
		Pooler ("EndBlastPooler", Engine.NewPrefab ("EndBlast"));
		GameObject pop = Engine.NewPrefab ("TextPop");
		pop.AddComponent<RectTransform> ();
		pop.AddComponent<Text> ();
		pop.AddComponent<SuccesScript2> ();
		Pooler ("TextPooler", pop);
		for (int i = 1; i <= 2; i++) {
			BotEye eye = new GameObject ("Eye" + i).AddComponent<BotEye> ();
			eye.transform.position = new Vector3 (0f, 300f * i, 0f);
			eye._blokmask = 1 << ObstacleLayer;
		}
		MainHud (canvas);
		Turret ();

		Spawns spawns = new GameObject ("LocalSpawns").AddComponent<Spawns> ();
		spawns.spawnPoint = Points (spawns, "Spawn", 8, new Vector3 (0f, 0f, 0f));
		spawns.Team1spawnPoint = Points (spawns, "Team1Spawn", 8, new Vector3 (0f, 0f, -500f));
		spawns.Team2spawnPoint = Points (spawns, "Team2Spawn", 8, new Vector3 (0f, 0f, 500f));
		spawns.spawnBonus = Points (spawns, "Bonus", 8, new Vector3 (0f, 200f, 0f));
		spawns.spawnFlags = Points (spawns, "Flag", 2, new Vector3 (0f, -200f, 0f));

		GameObject gc = new GameObject ("GameController");
		gc.SetActive (false);
		for (int i = 0; i < 4; i++) gc.AddComponent<AudioSource> ();
		gc.AddComponent<EnergyToShield> ();
		AchievementController achiev = gc.AddComponent<AchievementController> ();
		achiev.daily = true;
		achiev.dailyexp = Inactive ("DailyExp");
		achiev.dailytext = Ui<Text> ("DailyText", achiev.dailyexp);
		achiev.fireworks = Inactive ("Fireworks");
		AddContent content = gc.AddComponent<AddContent> ();
		content.tablepanelTB = tablepanelTB;
		content.tablepanel = TableRow ("TablePanel", 11);
		content.tablepanelBlue = TableRow ("TablePanelBlue", 12);
		content.tablepanelRed = TableRow ("TablePanelRed", 13);
		StoryScene.Flight (canvas, gc);
		gc.SetActive (true);

		// The end of round overlay (FadeScript EndGameFader): the result tables, the awards, the map vote.
		GameObject end = Obj ("EndGameFader", canvas);
		end.SetActive (false);
		end.AddComponent<Image> ().enabled = false;
		end.AddComponent<AudioSource> ();
		FadeScript fade = end.AddComponent<FadeScript> ();
		fade.EndGameFader = true;
		fade.PlayerTable = Inactive ("PlayerTable", end);
		Obj ("PlayersContainer", fade.PlayerTable);
		fade.PlayerTableTeam = Inactive ("PlayerTableTeam", end);
		Obj ("PlayersContainerBlue", fade.PlayerTableTeam);
		Obj ("PlayersContainerRed", fade.PlayerTableTeam);
		content.tablepanelscore = Obj ("TableScore", fade.PlayerTableTeam);
		foreach (string t in new[] { "ScoreB", "ScoreR", "BlueWin", "RedWin" }) Ui<Text> (t, content.tablepanelscore);
		fade.waittext = Inactive ("WaitText", end);
		fade.waitpasik = Inactive ("WaitPasik", end);
		fade.selectpasik = Inactive ("SelectPasik", end);
		fade.selecttext = Inactive ("SelectText", end);
		fade.focuslost = Inactive ("FocusLost", end);
		fade.mapselect = Inactive ("MapSelect", end);
		SelectMap vote = fade.mapselect.AddComponent<SelectMap> ();
		vote.mapstext = new Text[3];
		for (int i = 0; i < 4; i++) {
			Image tile = Ui<Image> ("zelena" + i, fade.mapselect);
			int map = i;
			ButtonTo ("Map" + i, () => vote.ClickToMap (map), tile.gameObject);
			if (i < 3) vote.mapstext [i] = Ui<Text> ("Votes" + i, tile.gameObject);
		}
		fade.reward = Reward (end, "Reward");
		fade.reward2 = Reward (end, "Reward2");
		fade.reward3 = Reward (end, "Reward3");
		fade.fireworks = Inactive ("Fireworks1", end);
		fade.fireworks2 = Inactive ("Fireworks2", end);
		fade.fireworks3 = Inactive ("Fireworks3", end);
		end.SetActive (true);

		GameObject wait = new GameObject ("Text_sender_reciever");
		wait.SetActive (false);
		wait.AddComponent<PhotonView> ();
		for (int i = 0; i < 7; i++) wait.AddComponent<AudioSource> ();
		WaitForPlayersScript timers = wait.AddComponent<WaitForPlayersScript> ();
		timers.progressGame = Ui<Image> ("ProgressGame").gameObject;
		timers.progress = Ui<Image> ("Progress").gameObject;
		timers.gametimer = Ui<Text> ("GameTimer");
		timers.waitttimer = Ui<Text> ("WaitTimer");
		timers.selecttimer = Ui<Text> ("SelectTimer");
		timers.maps = new GameObject[4];
		for (int i = 0; i < 4; i++) timers.maps [i] = Obj ("MapVote" + i);
		timers.loadingmap = Inactive ("LoadingMap");
		wait.SetActive (true);

		// The chat: Windows_controller opens DownTextWin on Enter; its input field sends the line on end of edit.
		new GameObject ("WindowsController").AddComponent<Windows_controller> ();
		GameObject down = Obj ("DownTextWin", canvas);
		Ui<Text> ("Text4", down);
		Ui<Text> ("Text5", down);
		DownTextWinScript chat = down.AddComponent<DownTextWinScript> ();
		chat.go1 = Obj ("ChatInput", down);
		InputField line = chat.go1.AddComponent<InputField> ();
		PlayerName sender = chat.go1.AddComponent<PlayerName> ();
		sender.its_playername = false;
		sender.its_chat = true;
		line.onEndEdit.AddListener (s => sender.ChangeChat ());

		GameObject manager = new GameObject ("_Manager");
		manager.SetActive (false);
		NetworkManagerScript2 net = manager.AddComponent<NetworkManagerScript2> ();
		net.fadewin = new GameObject[3];
		for (int i = 0; i < 3; i++) net.fadewin [i] = Inactive ("WaitFade" + i);
		net.exitpanel = Inactive ("ExitPanel");
		net.players_table = Obj ("PlayersTable");
		Obj ("PlayersContainerTB", net.players_table);
		net.score_table = Obj ("ScoreTable");
		Ui<Text> ("ScoreB", net.score_table);
		Ui<Text> ("ScoreR", net.score_table);
		net.tbc = Obj ("TBC");
		net.tbc.AddComponent<Image> ();
		net.tbc2 = Obj ("TBC2");
		manager.SetActive (true);
		ButtonTo ("ExitButton", net.ExitMultak);
		ButtonTo ("RealExit", net.RealExitMultak, net.exitpanel);
		ButtonTo ("ResumeButton", net.ResumeExitMultak, net.exitpanel);
	}

	/// <summary>
	/// The map's turret (a scene object tagged "Turets", its collider part too, as Main's lock reads it):
	/// TurretAI with gun, body and muzzle; idle until hacked, then it aims at the ships in range but its
	/// owner's and fires "TurretShot".
	/// </summary>
	static void Turret ()
	{
		GameObject t = new GameObject ("Turret") { tag = "Turets" };
		t.transform.position = new Vector3 (0f, 100f, 200f);
		GameObject body = new GameObject ("Body") { tag = "Turets", layer = TargetLayer };
		body.transform.SetParent (t.transform, false);
		body.AddComponent<SphereCollider> ().radius = 10f;
		GameObject gun = new GameObject ("Gun");
		gun.transform.SetParent (t.transform, false);
		GameObject guns = new GameObject ("Guns");
		guns.transform.SetParent (gun.transform, false);
		t.AddComponent<PhotonView> ();
		TurretAI ai = t.AddComponent<TurretAI> ();
		ai.AtackToPlayer = true;
		ai.Range = 1500f;
		ai.dmg = 10;
		ai._layermask = (1 << FriendlyLayer) | (1 << ShipLayer);
		ai.Gun = gun;
		ai.Body = body;
		ai.Guns = guns.transform;
		ai.marker = marker;
		ai.strelaPrefab = Shot ("TurretShot", 1 << FriendlyLayer);
	}

	/// <summary>The death/hack fader: its image with the timer texts, top and progress images.</summary>
	static void Fader (GameObject canvas, string name, string text, string text2)
	{
		GameObject f = Obj (name + "Fader", canvas);
		f.AddComponent<Image> ();
		Ui<Text> (text2, Ui<Text> (text, f).gameObject);
		foreach (string i in new[] { "Top", "prog_down", "prog" }) Ui<Image> (name + i, f);
	}

	/// <summary>A result table row prefab, moved into its container by ParentScript (window 11, 12 or 13).</summary>
	static GameObject TableRow (string name, int window)
	{
		GameObject row = Engine.NewPrefab (name);
		row.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Num", "Name", "Kills", "Deaths", "Asists" }) Ui<Text> (t, row);
		Ranks rank = Ui<Image> ("Image", row).gameObject.AddComponent<Ranks> ();
		rank.rannk_only = true;
		rank.rank = new Sprite[30];
		row.AddComponent<ParentScript> ().ParentWindow = window;
		return row;
	}

	static GameObject Reward (GameObject parent, string name)
	{
		GameObject r = Inactive (name, parent);
		Ui<Text> ("Text", r);
		Ui<Text> ("TextReward", r);
		return r;
	}

	static void Pooler (string name, GameObject pooled)
	{
		NewObjectPoolerScript p = new GameObject (name).AddComponent<NewObjectPoolerScript> ();
		p.pooledObject = pooled;
		p.pooledAmount = 5;
	}

	/// <summary>Main on the main camera (its 35 sounds by index) with the HUD pieces it drives in a match.</summary>
	static void MainHud (GameObject canvas)
	{
		GameObject cam = UnityEngine.Camera.main.gameObject;
		cam.SetActive (false);
		for (int i = 0; i < 35; i++) cam.AddComponent<AudioSource> ();
		Main main = cam.AddComponent<Main> ();
		main.txt1 = Ui<Text> ("txt1", canvas); main.txt2 = Ui<Text> ("txt2", canvas); main.txt3 = Ui<Text> ("txt3", canvas);
		main.txt4 = Ui<Text> ("txt4", canvas); main.txt5 = Ui<Text> ("txt5", canvas); main.txt6 = Ui<Text> ("txt6", canvas);
		main.questprogress = Ui<Text> ("QuestProgress", canvas).gameObject;
		main.SpawnImmunity = Inactive ("SpawnImmunity", canvas);
		Ui<Image> ("Spawnprog", main.SpawnImmunity);
		main.SI_text = Ui<Text> ("SIText", main.SpawnImmunity);
		main.DoubleKill = Inactive ("DoubleKill", canvas);
		Ui<Image> ("Doubleprog", main.DoubleKill);
		main.DK_text = Ui<Text> ("DKText", main.DoubleKill);
		main.DoubleActive = Inactive ("DoubleActive", canvas);
		main.DA_text = Ui<Text> ("DAText", main.DoubleActive);
		main.DoublePlaceholder = Obj ("DoublePlaceholder", canvas);
		main.MNPoint = Inactive ("MNPoint", canvas);
		Ui<Image> ("Minprog", main.MNPoint);
		main.MN_text = Ui<Text> ("MNText", main.MNPoint);
		cam.AddComponent<Fisheye> ().enabled = false;
		// The action slots 5 (hack, scan, jump, AI consumables) and 6 (mining): BScript with its progress bar and the slot's charge gauge.
		GameObject bar = Host.MainParts (main, canvas);
		Obj ("PreProgress", canvas);
		// Slot 3 (rockets): its charge gauge, on only with something in slot 103 and a target locked; beside Weapon3,
		// which Main hides while 103 is empty, so the gauge still turns the slot off.
		Ui<Image> ("WeapImage3", canvas);
		Ui<Image> ("progres3", canvas).gameObject.AddComponent<GUI_progress> ().progress_num = 3;
		// The shield slot: its icon, which blinks while the shield is down, and its gauge.
		Ui<Image> ("progres9", Ui<Image> ("Weaponx9", canvas).gameObject).gameObject.AddComponent<GUI_progress> ().progress_num = 9;
		for (int n = 5; n <= 6; n++) {
			BScript action = main.Weapon [n].AddComponent<BScript> ();
			action.ProgressAction = bar;
			action.typ_progress = n == 6 ? 5 : 0;
			action.AINumber = (byte)(n == 6 ? 10 : 0); // the mining skill, as the mining lasers' consumable names it (Main sets slot 5's from its item)
			Ui<Image> ("WeapImage" + n, canvas);
			Ui<Image> ("progres" + n, main.Weapon [n]).gameObject.AddComponent<GUI_progress> ().progress_num = n;
		}
		cam.SetActive (true);
	}

	static Transform[] Points (Spawns spawns, string name, int count, Vector3 start)
	{
		Transform[] points = new Transform[count];
		for (int i = 0; i < count; i++) {
			points [i] = new GameObject (name + i).transform;
			points [i].SetParent (spawns.transform, false);
			points [i].position = start + new Vector3 (100f * i, 0f, 0f);
		}
		return points;
	}

	/// <summary>From a new start in the menu: skips the intro with a click and presses Multiplayer, which loads the hangar.</summary>
	public static void ToHangar ()
	{
		Register ();
		MenuScene.Build ();
		MenuScript multiplayer = new GameObject ("Multiplayer").AddComponent<MenuScript> ();
		Engine.Tick ();
		Input.Set ("mouse 0", true);
		Engine.Tick ();
		Input.Set ("mouse 0", false);
		Engine.Run (0.2f);
		multiplayer.MultiplayerButton ();
		Host.Until (() => SceneManager.GetActiveScene ().buildIndex == 1 && GameObject.Find ("_Manager") != null);
		Engine.Tick ();
	}
}
