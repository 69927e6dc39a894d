// The host's part for the story. Scene 6 is the story's hangar: the hangar objects its launch needs
// (MatchScene.Hangar, whose launch is the training), the start dialogue's buttons and the intro.
// The story flies in scene 2, the training map: MatchScene.Map builds the story's objects there with
// Flight; the enemies and asteroids a test meets are placed with Enemy and Asteroid. Scenes are engine
// assets and are not rebuilt whole; art, sound and layout are plain stand-ins.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class StoryScene
{
	public const int EnemyLayer = MatchScene.FriendlyLayer, ShipLayer = MatchScene.ShipLayer;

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

	/// <summary>Registers the scenes and prefabs: the hangars and maps (MatchScene) and the story's hangar, scene 6.</summary>
	public static void Register ()
	{
		MatchScene.Register ();
		Engine.RegisterScene (6, Hangar);
	}

	/// <summary>From a new start of the player: the menu's new story (StartNewGame, Singlplayer_NewStory) loads scene 6, whose hangar is ready to launch.</summary>
	public static void Start ()
	{
		MenuWindows w = MenuWindows.Build ();
		Engine.Run (0.5f);
		MenuWindows.Click (w.StoryEntry);
		Host.Until (() => GameObject.Find ("Battle") != null);
	}

	/// <summary>The story hangar's launch (btns[0], the training) takes the player to scene 2, until play (game_state 2).</summary>
	public static void Launch ()
	{
		MatchScene.Click ("Battle");
		Host.Until (() => Main_menu.game_state == 2, 30f);
		Engine.Run (0.5f); // the camera takes its place behind the ship
		ship = Object.FindObjectsOfType<Ship> ().Single ();
		main = Camera.main.GetComponent<Main> ();
	}

	/// <summary>Jumps (JumpClick) to <paramref name="area"/> far out of the practice bot's reach, whose torpedoes would down the ship in a long test; the camera takes its place behind the ship.</summary>
	public static void JumpFarOff (int area)
	{
		JumpClick jump = new GameObject ("JumpButton").AddComponent<JumpClick> ();
		jump.jumpspawn = new GameObject ("FarOff");
		jump.jumpspawn.transform.position = new Vector3 (0f, 0f, 20000f);
		jump.JumpTo (area);
		Host.Until (() => Main_menu.space_type == area && ship.transform.position == jump.jumpspawn.transform.position);
		Engine.Run (0.5f);
	}

	/// <summary>
	/// Scene 6: the hangar, whose launch is the training; the start dialogue's buttons (OverMenu 1,
	/// choices 11-13), the position marker, and the intro (Demo) with the areas it jumps its stand-in
	/// ship (FakeShip) through.
	/// </summary>
	static void Hangar ()
	{
		MatchScene.Hangar (true);
		new GameObject ("Position").AddComponent<GamePosition> ().NumberGamePosition = 1;
		foreach (int num in new[] { 1, 11, 12, 13 }) {
			GameObject g = new GameObject ("Over" + num);
			g.AddComponent<BoxCollider> ();
			g.AddComponent<MeshRenderer> ();
			g.AddComponent<OverMenu> ().num = num;
		}
		GameObject canvas = Ui (null, "Canvas");
		Areas (canvas);
		new GameObject ("FakeShip");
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
	}

	/// <summary>
	/// The story's objects of scene 2 (the training map, MatchScene.Map): on its GameController the
	/// item icons, the loot window, the station shop, the achievements list and the orbit jump with
	/// its window; the loot box and enemy shot poolers; the areas.
	/// </summary>
	public static void Flight (GameObject canvas, GameObject controller)
	{
		Controller = controller;
		GameObject loot = Ui (canvas, "LootContainer");
		for (int i = 1; i <= 6; i++) Ui (loot, "Slot" + i);
		// The loot window, the station shop window and the item icons CreateItem makes for them.
		Ui (canvas, "Bod");
		GameObject icon = Engine.NewPrefab ("Item");
		icon.AddComponent<RectTransform> ();
		foreach (string t in new[] { "Cena", "Text" }) Ui (icon, t).AddComponent<Text> ();
		icon.AddComponent<Image> ();
		icon.AddComponent<CanvasGroup> ();
		icon.AddComponent<DragHandler> ();
		controller.AddComponent<CreateItem> ().itemobjekt = Enumerable.Repeat (icon, 120).ToArray ();
		AddContent content = controller.GetComponent<AddContent> ();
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
		AchievementController achievements = controller.GetComponent<AchievementController> ();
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
		GameObject lootbox = Engine.NewPrefab ("LootBox");
		lootbox.AddComponent<AudioSource> ();
		lootbox.AddComponent<Autoloot> ();
		Pooler ("LootPooler", lootbox);
		Pooler ("ObjectPooler2", Shot ("EnemyShot", (1 << ShipLayer) | (1 << MatchScene.TargetLayer))); // the player's ship, and asteroids and turrets in the way
		Areas (canvas);
	}

	/// <summary>The areas (space types 0..11) and the long-jump button's Change_space that switches them.</summary>
	static void Areas (GameObject canvas)
	{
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
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform, false);
		return g;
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
