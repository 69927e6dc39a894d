// The host's part for the story scene (scene 6): the objects Main, the player's Ship, Aicka enemies
// and the HUD scripts look up, built as the scene would hold them. Scenes are engine assets and are
// not rebuilt whole; art, sound and layout are plain stand-ins.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class StoryScene
{
	public const int EnemyLayer = 8, ShipLayer = 9;

	public static Main main;
	public static Ship ship;
	public static GameObject Controller, Shop, ShopRow, Orbiter, OrbitRow;
	public static Button OrbitButton;
	public static Toggle[] ShopTabs;

	static GameObject Ui (GameObject parent, string name)
	{
		GameObject g = new GameObject (name, typeof (RectTransform));
		if (parent != null) g.transform.SetParent (parent.transform, false);
		return g;
	}

	static NewObjectPoolerScript Pooler (string name, GameObject pooled)
	{
		NewObjectPoolerScript p = new GameObject (name).AddComponent<NewObjectPoolerScript> ();
		p.pooledObject = pooled;
		p.pooledAmount = 5;
		return p;
	}

	/// <summary>A projectile prefab: Strela_local with its shot sound, hitting the given layers.</summary>
	static GameObject Shot (string name, int mask)
	{
		GameObject g = Engine.NewPrefab (name);
		g.AddComponent<AudioSource> ();
		g.AddComponent<Strela_local> ()._layermask = mask;
		return g;
	}

	/// <summary>Story start as the menu leaves it: a new game (MyNewGame) and the story button, loading scene 6.</summary>
	public static void Start ()
	{
		Engine.RegisterScene (6, Build);
		Main_menu menu = MenuScene.Build ();
		Engine.Run (1f);
		menu.MyNewGame (1);
		GameObject m = new GameObject ("MenuScript");
		m.SetActive (false);
		m.AddComponent<MenuScript> ().Singlplayer_NewStory (0);
		Engine.Tick ();
	}

	public static void Build ()
	{
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject canvas = Ui (null, "Canvas");
		Ui (canvas, "Gui");
		Ui (canvas, "PreProgress");
		foreach (string fader in new[] { "RespawnFader", "HackFader" }) Ui (canvas, fader).AddComponent<Image> ();
		GameObject loot = Ui (canvas, "LootContainer");
		for (int i = 1; i <= 6; i++) Ui (loot, "Slot" + i);

		GameObject controller = Controller = new GameObject ("GameController");
		for (int i = 0; i < 4; i++) controller.AddComponent<AudioSource> ();
		controller.SetActive (false);
		// The loot window, the station shop window and the item icons CreateItem makes for them.
		Ui (canvas, "Bod");
		GameObject icon = Engine.NewPrefab ("Item");
		icon.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Cena", "Text" }) Ui (icon, t).AddComponent<Text> ();
		icon.AddComponent<Image> ();
		icon.AddComponent<CanvasGroup> ();
		icon.AddComponent<DragHandler> ();
		controller.AddComponent<CreateItem> ().itemobjekt = System.Linq.Enumerable.ToArray (System.Linq.Enumerable.Repeat (icon, 120));
		AddContent content = controller.AddComponent<AddContent> ();
		content.lootpanel = Ui (canvas, "Loot");
		content.lootpanel.SetActive (false);
		controller.AddComponent<TogglePanelButton> ();
		Shop = Ui (canvas, "Shop");
		Ui (Shop, "ShopContainer");
		// The station shop's goods row (ReadContent's prefab, window 1), its tabs choosing the goods
		// as the scene's toggles do (ShopToggleChange, then ReadContent), and its tooltip.
		ShopRow = Engine.NewPrefab ("ShopRow");
		ShopRow.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Name", "Basic1", "Kbasic1", "Basic2", "Kbasic2", "Basic3", "Kbasic3" }) Ui (ShopRow, t).AddComponent<Text> ();
		Ui (ShopRow, "Slot");
		Ui (ShopRow, "NoBuy").AddComponent<Image> ();
		ShopRow.AddComponent<Image> ();
		ShopRow.AddComponent<ParentScript> ().ParentWindow = 1;
		ShopRow.AddComponent<AllFunctionButton> ().shop = true;
		GameObject zone = Ui (Shop, "SelectZone");
		ShopToggleChange tabs = zone.AddComponent<ShopToggleChange> ();
		ShopTabs = new Toggle[8];
		for (int i = 1; i <= 7; i++) {
			int tab = i;
			ShopTabs [i] = Ui (zone, "Toggle" + i).AddComponent<Toggle> ();
			ShopTabs [i].onValueChanged.AddListener (on => { if (on) { tabs.ChangeButtonShop (tab); content.ReadContent (ShopRow); } });
		}
		content.TooltipShop = Ui (canvas, "TooltipShop");
		for (int i = 1; i <= 4; i++) foreach (string t in new[] { "Basic", "Kbasic" }) Ui (content.TooltipShop, t + i).AddComponent<Text> ();
		content.TooltipShop.SetActive (false);
		Shop.SetActive (false);
		AchievementController achievements = controller.AddComponent<AchievementController> ();
		achievements.daily = true;
		achievements.dailyexp = Ui (canvas, "DailyExp");
		achievements.dailytext = achievements.dailyexp.AddComponent<Text> ();
		achievements.fireworks = Ui (canvas, "Fireworks");
		achievements.parent = Ui (canvas, "Achievements");
		GameObject achiv = Engine.NewPrefab ("Achievement");
		achiv.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Name", "Description", "Value" }) Ui (achiv, t).AddComponent<Text> ();
		achievements.achiv = achiv;
		// The orbit jump (GoToOrbit) with its flash and jump particles, and the "Orbiter" window: its
		// button opens it and lists the JumpList's destinations (OrbitContent) in rows whose button
		// (GoToOrbitSelect, four levels under the window) starts the jump.
		GoToOrbit orbit = controller.AddComponent<GoToOrbit> ();
		orbit.flashobject = Ui (canvas, "OrbitFlash");
		orbit.flashobject.AddComponent<RawImage> ();
		orbit.flashobject.SetActive (false);
		orbit.JumpParticle = new GameObject ("JumpParticle");
		orbit.JumpParticle.SetActive (false);
		orbit.JumpParticle.AddComponent<ParticleSystem> ();
		orbit.JumpParticle.AddComponent<Jump_particle> ();
		Orbiter = Ui (canvas, "Orbiter");
		Ui (Ui (Orbiter, "Scroll"), "OrbitContainer");
		Orbiter.SetActive (false);
		OrbitRow = Engine.NewPrefab ("OrbitRow");
		OrbitRow.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Title", "Name", "Kbasic3" }) Ui (OrbitRow, t).AddComponent<Text> ();
		Ui (OrbitRow, "Button").AddComponent<GoToOrbitSelect> ();
		OrbitRow.AddComponent<ParentScript> ().ParentWindow = 10;
		OrbitButton = Ui (canvas, "OrbitButton").AddComponent<Button> ();
		OrbitButton.onClick.AddListener (() => { controller.GetComponent<TogglePanelButton> ().TogglePanel (Orbiter); content.OrbitContent (OrbitRow); });
		controller.SetActive (true);

		GameObject text = Engine.NewPrefab ("TextPop");
		text.AddComponent<RectTransform> ();
		text.AddComponent<Text> ();
		text.AddComponent<SuccesScript2> ();
		GameObject lootbox = Engine.NewPrefab ("LootBox");
		lootbox.AddComponent<AudioSource> ();
		lootbox.AddComponent<Autoloot> ();
		Pooler ("AudioPooler", Engine.NewPrefab ("Blast"));
		Pooler ("EndBlastPooler", Engine.NewPrefab ("EndBlast"));
		Pooler ("TextPooler", text);
		Pooler ("LootPooler", lootbox);
		Pooler ("ObjectPooler2", Shot ("EnemyShot", 1 << ShipLayer));
		new GameObject ("LocalSpawns").AddComponent<Spawns> ().spawnPoint = new[] { new GameObject ("Spawn0").transform };

		// Main on the main camera, with the 35 sounds its Start takes by index.
		GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera> ();
		for (int i = 0; i < 35; i++) cam.AddComponent<AudioSource> ();
		cam.AddComponent<UnityStandardAssets.ImageEffects.Fisheye> ().enabled = false;
		cam.SetActive (false);
		main = cam.AddComponent<Main> ();
		Text[] log = new Text[6];
		for (int i = 0; i < 6; i++) log [i] = Ui (canvas, "txt" + (i + 1)).AddComponent<Text> ();
		main.txt1 = log [0]; main.txt2 = log [1]; main.txt3 = log [2]; main.txt4 = log [3]; main.txt5 = log [4]; main.txt6 = log [5];
		main.questprogress = Ui (canvas, "QuestProgress");
		main.questprogress.AddComponent<Text> ();
		main.DoubleActive = Ui (canvas, "DoubleActive");
		main.DoublePlaceholder = Ui (canvas, "DoublePlaceholder");
		// The action slots 5 (scanner, hack, jump, AI consumables) and 6 (mining): BScript with its progress bar.
		GameObject bar = Host.MainParts (main, canvas);
		for (int n = 5; n <= 6; n++) {
			BScript action = main.Weapon [n].AddComponent<BScript> ();
			action.ProgressAction = bar;
			action.typ_progress = n == 6 ? 5 : 0;
			action.AINumber = (byte)(n == 6 ? 10 : 0); // the mining skill, as the mining lasers' consumable names it (Main sets slot 5's from its item)
			Ui (canvas, "WeapImage" + n).AddComponent<Image> ();
			GameObject gauge = Ui (main.Weapon [n], "progres" + n);
			gauge.AddComponent<Image> ();
			gauge.AddComponent<GUI_progress> ().progress_num = n;
		}
		cam.SetActive (true);

		// The areas (space types 0..11) and the long-jump button's Change_space that switches them.
		GameObject jump = new GameObject ("button_long_jump");
		jump.AddComponent<AudioSource> ();
		jump.SetActive (false);
		Change_space change = jump.AddComponent<Change_space> ();
		change.obj = new GameObject[12];
		change.efekty = new GameObject[12];
		change.colx = new Color[12];
		change.mat = new Material[12];
		change.sname = new int[12];
		for (int i = 0; i < 12; i++) {
			change.obj [i] = new GameObject ("Space" + i);
			change.sname [i] = 91;
		}
		change.flashobject = Ui (canvas, "Flash");
		change.flashobject.AddComponent<RawImage> ();
		change.namefade = Ui (canvas, "SpaceName");
		change.namefade.SetActive (false);
		change.namefade.AddComponent<Text> ();
		change.namefade.AddComponent<SpaceNameFade> ();
		jump.SetActive (true);

		ship = BuildShip ();
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform, false);
		return g;
	}

	/// <summary>The player's ship as Ship and Camera_move find it: guns, diza jets, camera point, signs.</summary>
	static Ship BuildShip ()
	{
		GameObject s = new GameObject ("Main_Ship0") { tag = "MainShip", layer = ShipLayer };
		s.SetActive (false);
		s.AddComponent<SphereCollider> ().radius = 5f;
		s.AddComponent<MeshRenderer> ();
		for (int i = 0; i < 4; i++) s.AddComponent<AudioSource> ();
		foreach (string gun in new[] { "LP1_", "LP2_", "RP1_", "RP2_" }) {
			GameObject g = Child (s, gun);
			g.transform.localPosition = new Vector3 (gun.StartsWith ("L") ? -3f : 3f, 0f, 4f);
			if (gun.Contains ("1")) g.AddComponent<LineRenderer> ();
		}
		Child (s, "Laser_stred").transform.localPosition = new Vector3 (0f, 0f, 5f);
		for (int i = 1; i <= 6; i++) Child (s, "diza" + i).AddComponent<diza> ();
		Child (s, "Campos").transform.localPosition = new Vector3 (0f, 3f, -10f);
		s.AddComponent<PhotonView> ();
		Ship ship = s.AddComponent<Ship> ();
		s.AddComponent<Camera_move> ();
		ship.Signs = Child (s, "Signs");
		for (int i = 1; i <= 3; i++) {
			GameObject sign = Child (ship.Signs, "sign" + i);
			sign.AddComponent<MeshRenderer> ();
			sign.AddComponent<AutoChangeSign> ();
		}
		ship.ShieldObject = Child (s, "Shield");
		ship.jets = Child (s, "jets");
		GameObject laser = Engine.NewPrefab ("Laser");
		laser.AddComponent<LineRenderer> ();
		ship.laser = laser;
		ship.iskryPrefab = Engine.NewPrefab ("Iskry").AddComponent<ParticleSystem> ();
		ship.strelaPrefab1 = new[] { Shot ("Strela0", 1 << EnemyLayer), Shot ("Strela1", 1 << EnemyLayer) };
		ship.torpedoPrefab = Shot ("Torpedo", 1 << EnemyLayer);
		ship.vybuchPrefab = new[] { Engine.NewPrefab ("Vybuch0") };
		s.SetActive (true);
		return ship;
	}

	/// <summary>
	/// The flight state. Nothing in the story's own code takes scene 6 from game_state 0 (as the
	/// story menu leaves it) to 2, nor gives the player the "Team" property Ship.Update reads: the
	/// match start does both (NetworkManagerScript*, WaitForPlayersScript). The host stands in here.
	/// </summary>
	public static void Fly ()
	{
		PhotonNetwork.player.SetCustomProperties (new ExitGames.Client.Photon.Hashtable { { "Team", (byte)0 } });
		Main_menu.game_state = 2;
	}

	/// <summary>The scripted intro (Demo): its canvas with the black flash and two captions, the spawn points it jumps to.</summary>
	public static Demo Intro ()
	{
		GameObject canvas = GameObject.Find ("Canvas");
		GameObject d = new GameObject ("Demo");
		d.SetActive (false);
		Demo demo = d.AddComponent<Demo> ();
		demo.Democanvas = Ui (canvas, "Democanvas");
		demo.Democanvas.SetActive (false);
		demo.FlashBlack = Ui (demo.Democanvas, "FlashBlack");
		demo.FlashBlack.AddComponent<RawImage> ().color = new Color (0f, 0f, 0f, 0f);
		demo.napis = Ui (demo.Democanvas, "Napis").AddComponent<Text> ();
		demo.napis2 = Ui (demo.Democanvas, "Napis2").AddComponent<Text> ();
		demo.start1 = new GameObject ("Start1");
		demo.start5 = new GameObject ("Start5");
		for (int i = 1; i <= 7; i++) new GameObject ("Demo_spawn" + i).transform.position = new Vector3 (1000f * i, 0f, 0f);
		d.SetActive (true);
		foreach (int num in new[] { 1, 11, 12, 13 }) {
			GameObject g = new GameObject ("Over" + num);
			g.AddComponent<BoxCollider> ();
			g.AddComponent<MeshRenderer> ();
			g.AddComponent<OverMenu> ().num = num;
		}
		return demo;
	}

	/// <summary>The HUD label prefab (GUI_ShipNames) that Aicka and AddMarker put on the canvas.</summary>
	static GameObject Marker ()
	{
		GameObject marker = Engine.NewPrefab ("EnemyMarker");
		marker.AddComponent<RectTransform> ();
		marker.AddComponent<Image> ();
		foreach (string t in new[] { "Text1", "Text2", "Text3" }) Ui (marker, t).AddComponent<Text> ();
		foreach (string i in new[] { "Podklad", "Image", "Lives", "Image2", "Shield" }) Ui (marker, i).AddComponent<Image> ();
		GUI_ShipNames names = marker.AddComponent<GUI_ShipNames> ();
		names.topspr = Ui (marker, "Top").AddComponent<Image> ();
		return marker;
	}

	/// <summary>An asteroid as the action slots scan and mine it: tagged "Asteroid", with its drops and its HUD label of a lockable type.</summary>
	public static AAAProcessing Asteroid (Vector3 position, params AAAProcessing.Drop[] drops)
	{
		GameObject a = new GameObject ("Asteroid") { tag = "Asteroid", layer = MatchScene.TargetLayer };
		a.transform.position = position;
		a.SetActive (false);
		a.AddComponent<SphereCollider> ().radius = 20f;
		a.AddComponent<MeshRenderer> ();
		a.AddComponent<PhotonView> ();
		AddMarker label = a.AddComponent<AddMarker> ();
		label.marker = Marker ();
		label.ship_type = 7;
		AAAProcessing ap = a.AddComponent<AAAProcessing> ();
		ap.drop = drops;
		a.SetActive (true);
		return ap;
	}

	/// <summary>An Aicka fighter (ship_type 2) in combat state, with its marker, guns, shield and loot.</summary>
	public static Aicka Enemy (Vector3 position, int life, params AAAProcessing.Drop[] drops)
	{
		GameObject marker = Marker ();

		GameObject e = new GameObject ("Aicka") { tag = "Enemak", layer = EnemyLayer };
		e.transform.position = position;
		e.SetActive (false);
		e.AddComponent<SphereCollider> ().radius = 10f;
		e.AddComponent<PhotonView> ();
		Aicka a = e.AddComponent<Aicka> ();
		a.marker = marker;
		a.ship_type = 2;
		a.detected = true;
		a.life = life;
		a.state = 10;
		a.speed = 0f;
		a._layermask = 1 << ShipLayer;
		a._L = Child (e, "L").transform;
		a._R = Child (e, "R").transform;
		a.ShieldObject = Child (e, "Shield");
		a.ShieldObject.AddComponent<MeshRenderer> ();
		a.ShieldObject.AddComponent<AnimShield> ();
		a.vybuchPrefab = new[] { Engine.NewPrefab ("AickaVybuch") };
		e.AddComponent<AAAProcessing> ().drop = drops;
		e.SetActive (true);
		return a;
	}
}
