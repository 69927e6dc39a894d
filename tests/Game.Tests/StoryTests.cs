using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	static string Errors () { return string.Join ("\n", System.Linq.Enumerable.Select (UnityEngine.Debug.Exceptions, x => x.GetType ().Name + ": " + x.Message + " @ " + (x.StackTrace ?? "").Split ((char)10)[0])); }

	/// <summary>Ticks until <paramref name="done"/> holds; fails with the game's exceptions if it never does.</summary>
	static void Until (System.Func<bool> done, float seconds = 15f)
	{
		Assert.True (Engine.RunUntil (done, seconds), "timed out\n" + Errors ());
	}

	/// <summary>J20: the new story's hangar launches into play (the welcome); a patrolling Aicka flies its waypoints in turn; speed up, lock an Aicka and fire the charged laser at it until it explodes, its loot goes to the bag and the quest, experience is given; the Aicka fires back.</summary>
	[Fact]
	public void FlightFightKillsAickaForLootAndExperience ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 101, 1);
		Main_menu.PD.SetInventory (1, 101, Main_menu.item [1].durability);
		Main_menu.PD.SetInventory (3, 101, 1);
		Main_menu.PD.Quest (802, 1);
		StoryScene.Launch ();
		Assert.Contains (Object.FindObjectsOfType<Text> (), t => t.text.Contains (Main_menu.PD.GetText (252, false))); // the story's welcome
		StoryScene.JumpFarOff (Main_menu.space_type);
		Transform behind = Camera.main.transform;
		Aicka patrol = StoryScene.Enemy (behind.position - behind.forward * 1000f, 30);
		patrol.state = 1;
		patrol.speed = 20f;
		patrol.idle = 0.5f;
		patrol.points = new[] { new GameObject ("Waypoint1").transform, new GameObject ("Waypoint2").transform };
		patrol.points [0].position = patrol.transform.position + patrol.transform.forward * 20f;
		patrol.points [1].position = patrol.transform.position + patrol.transform.forward * 60f;
		Until (() => Vector3.Distance (patrol.transform.position, patrol.points [1].position) < 0.5f, 10f); // waits at the first, then flies on
		foreach (KeyCode key in new[] { KeyCode.W, KeyCode.S }) {
			Input.Set (key, true);
			Engine.Tick ();
			Input.Set (key, false);
			Assert.Equal (key == KeyCode.W ? 1 : 0, Camera_move.setSpeed);
		}
		new GameObject ("SpeedButtons").AddComponent<SetSpeed> ().ChangeSpeed (2);
		Until (() => Camera_move.Speed > 0.2f);
		Camera_move.setSpeed = 0;
		Until (() => Camera_move.Speed == 0f);
		Until (() => !Main_menu.spawn_immnunity); // the ship's ten seconds of immunity after its spawn

		Transform cam = Camera.main.transform;
		Aicka enemy = StoryScene.Enemy (cam.position + cam.forward * 300f, 60,
			new AAAProcessing.Drop { item_id = 100, value = 1, chance = 100 },
			new AAAProcessing.Drop { item_id = 280, value = 3, chance = 100, instant_loot = true });
		enemy.transform.LookAt (StoryScene.ship.transform.position);
		short hull = StoryScene.ship.p_hull_min;
		int exp = Main_menu.p_exp;
		Until (() => Main.zamerany_obj == enemy.gameObject, 5f); // ahead, in the lock area: it locks by itself
		Assert.Contains (Object.FindObjectsOfType<LockCursor> (), m => m.Target == enemy.gameObject && m.typ_lock == 1); // an enemy's lock: the aim slowed on it

		KeyController fire = new GameObject ("FireButton").AddComponent<KeyController> ();
		fire.startstrelba ();
		int hits = 0, life = enemy.life;
		Until (() => {
			if (enemy.life < life) { hits++; life = enemy.life; }
			return !enemy.gameObject.activeSelf;
		}, 30f);
		fire.stopstrelba ();
		Until (() => Main_menu.Loot_size == 0);

		Assert.True (hits >= 2);
		Assert.Equal (exp + enemy.expa, Main_menu.p_exp);
		Assert.Equal (3, Main_menu.PD.Item (280));
		Assert.Equal (2, Main_menu.PD.Quest (802)); // its requirement (3) met at once
		Assert.Equal (1, Main_menu.PD.Item (100));
		Assert.Equal (StoryScene.ship.transform, enemy.Target);
		Assert.True (StoryScene.ship.p_hull_min < hull);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>J20: an Aicka's shot that meets an asteroid on its way to the player ends there.</summary>
	[Fact]
	public void AickaShotEndsAtAnAsteroidInItsWay ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		StoryScene.Launch ();
		Transform ship = StoryScene.ship.transform;
		AAAProcessing rock = StoryScene.Asteroid (ship.position + ship.forward * 150f);
		Aicka enemy = StoryScene.Enemy (ship.position + ship.forward * 300f, 60);
		enemy.transform.LookAt (ship.position);
		Strela_local shot = null;
		Until (() => (shot = System.Linq.Enumerable.FirstOrDefault (Object.FindObjectsOfType<Strela_local> (),
			s => s.name.StartsWith ("EnemyShot") && Vector3.Distance (s.transform.position, rock.transform.position) < 30f)) != null, 10f);
		Engine.Run (0.1f);
		Assert.True (shot == null);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>J20: a turret that guards against enemies (it attacks no player) fires at an Aicka in its range.</summary>
	[Fact]
	public void GuardTurretFiresAtAnAickaInRange ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		StoryScene.Launch ();
		TurretAI turret = Object.FindObjectOfType<TurretAI> ();
		turret.AtackToPlayer = false;
		Aicka enemy = StoryScene.Enemy (turret.transform.position + new Vector3 (0f, 0f, 300f), 60);
		Until (() => enemy.life < 60, 10f);
		Assert.Equal (enemy.transform, turret.Target);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J20: the damage texts of a skilled gunner's laser hits on an Aicka (the critical skill at level
	/// 250: most hits critical) come from the text pool and are shown again and again: each shows at
	/// twice the text's size for a critical, at its size otherwise, and rises from its hit's spot, as
	/// often as it is shown.
	/// </summary>
	[Fact]
	public void DamageTextsShownAgainKeepTheirSizeAndRiseFromTheirSpot ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 101, 1);
		Main_menu.PD.SetInventory (1, 101, Main_menu.item [1].durability);
		Main_menu.PD.SetInventory (3, 101, 1);
		Main_menu.aicka [1].level = 250;
		StoryScene.Launch ();
		StoryScene.JumpFarOff (Main_menu.space_type);
		Until (() => !Main_menu.spawn_immnunity);
		Transform cam = Camera.main.transform;
		Aicka enemy = StoryScene.Enemy (cam.position + cam.forward * 300f, 30000);
		Until (() => Main.zamerany_obj == enemy.gameObject, 5f);
		int size = Main.textpooler.pooledObject.GetComponent<Text> ().fontSize;
		var away = new System.Collections.Generic.Dictionary<SuccesScript2, float> (); // each text's distance from its spot at the last tick it was shown
		var before = new SuccesScript2[0];
		int shows = 0;

		KeyController fire = new GameObject ("FireButton").AddComponent<KeyController> ();
		fire.startstrelba ();
		for (float t = 0f; t < 10f; t += 0.02f) {
			Engine.Tick ();
			SuccesScript2[] texts = System.Array.FindAll (Object.FindObjectsOfType<SuccesScript2> (), s => s.strelec == 1);
			foreach (SuccesScript2 s in texts) {
				if (System.Array.IndexOf (before, s) < 0) shows++;
				Assert.Equal (s.critical ? 2 * size : size, s.GetComponent<Text> ().fontSize);
				float off = Vector3.Distance (s.transform.position, Camera.main.WorldToScreenPoint (s.position));
				if (away.TryGetValue (s, out float was) && was < 1f) Assert.True (off < 10f, "the text jumped " + off + " from its spot");
				away [s] = off;
			}
			before = texts;
		}
		fire.stopstrelba ();
		Assert.True (shows > away.Count); // texts were shown again
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>J22: JumpClick.JumpTo switches the area through Change_space: its objects (Objekty), sun (Suns) and name (SpaceNameFade).</summary>
	[Fact]
	public void JumpToAnotherAreaSwitchesItsObjectsSunAndName ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		StoryScene.Launch ();
		GameObject rock = new GameObject ("Rock2");
		MeshRenderer rockRenderer = rock.AddComponent<MeshRenderer> ();
		rock.AddComponent<Objekty> ().VisibleIn = 2;
		rock.GetComponent<Objekty> ().VisibleIn2 = 2;
		Light sun = new GameObject ("Sun2").AddComponent<Light> ();
		sun.enabled = false;
		sun.gameObject.AddComponent<Suns> ().VisibleIn = 2;
		GameObject target = new GameObject ("Arrival");
		target.transform.position = new Vector3 (5000f, 0f, 0f);
		Engine.Run (0.5f);
		Assert.False (rockRenderer.enabled);

		JumpClick jump = new GameObject ("JumpButton").AddComponent<JumpClick> ();
		jump.jumpspawn = target;
		jump.JumpTo (2);
		Engine.Run (0.5f);

		Assert.Equal (2, Main_menu.space_type);
		Assert.True (rockRenderer.enabled);
		Assert.True (sun.enabled);
		Assert.Equal (target.transform.position, StoryScene.ship.transform.position);
		Text name = GameObject.Find ("SpaceName").GetComponent<Text> ();
		Assert.Equal (Main_menu.PD.GetText (91), name.text);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J22: the Orbiter window lists the JumpList's destinations beyond 1 km (OrbitContent); a row's
	/// button (GoToOrbitSelect) starts GoToOrbit.Navigation: without the energy nothing is spent; with
	/// it the ship turns to the target, pays the jump drive's cost from the energy slot 107, jumps
	/// under the lens (Fisheye) to the target's orbit, where Orbit shows its detail.
	/// </summary>
	[Fact]
	public void OrbitJumpFliesToTheChosenTargetForEnergy ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 107, 58);
		Main_menu.PD.SetInventory (1, 107, 500);
		Main_menu.PD.SetInventory (0, 108, 72);
		Main_menu.PD.SetInventory (1, 108, Main_menu.item [72].durability);
		StoryScene.Launch ();
		GameObject station = new GameObject ("Alpha");
		station.transform.position = new Vector3 (8000f, 0f, 20000f);
		Orbit orbit = Child (station, "Orbit").AddComponent<Orbit> ();
		orbit.go_detail = Child (station, "Detail");
		JumpLists list = new GameObject ("JumpList").AddComponent<JumpLists> ();
		list.jumpObjects = new[] { station, new GameObject ("Near") };
		list.NameNum = new[] { 3, 5 };
		Engine.Run (1.5f);
		Assert.False (orbit.go_detail.activeSelf);
		Vector3 from = StoryScene.ship.transform.position;
		UnityStandardAssets.ImageEffects.Fisheye lens = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye> ();

		StoryScene.OrbitButton.onClick.Invoke ();
		Engine.Tick ();
		Transform rows = GameObject.Find ("OrbitContainer").transform;
		Assert.Equal (1, rows.childCount);
		Assert.Equal ("Station", rows.GetChild (0).Find ("Title").GetComponent<Text> ().text);
		Assert.Equal ((int)Vector3.Distance (from, station.transform.position) / 1000 + " Km", rows.GetChild (0).Find ("Kbasic3").GetComponent<Text> ().text);
		rows.GetChild (0).Find ("Button").GetComponent<GoToOrbitSelect> ().OnPointerClick (null);
		Assert.False (StoryScene.Orbiter.activeSelf);
		Until (() => Main.local_jump_status == 0);
		Assert.Equal (500, Main_menu.PD.Inventory [1, 107]);

		Main_menu.PD.SetInventory (1, 107, 2000);
		StoryScene.OrbitButton.onClick.Invoke ();
		Engine.Tick ();
		GameObject.Find ("OrbitContainer").transform.GetChild (0).Find ("Button").GetComponent<GoToOrbitSelect> ().OnPointerClick (null);
		Until (() => lens.enabled, 10f);
		Assert.Equal (1000, Main_menu.PD.Inventory [1, 107]);
		Until (() => lens.strengthX > 0.5f);
		Until (() => Main.local_jump_status == 0 && !lens.enabled, 10f);
		float dist = Vector3.Distance (StoryScene.ship.transform.position, station.transform.position);
		Assert.InRange (dist, orbit.Orbit_value - 100f, orbit.Orbit_value + 1f);
		Engine.Run (1.5f);
		Assert.True (orbit.go_detail.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J22: near a Jump_ship point (its own distance check) thunder sounds, its four particle systems
	/// start and half a second later its hidden Aicka appears there, already detected; a jump gate
	/// (Portal, which only keeps turned away from the camera, with JumpClick's trigger) takes the
	/// ship that flies into it to the gate's area.
	/// </summary>
	[Fact]
	public void EnemyJumpsInAndGateTakesTheShipToItsArea ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		StoryScene.Launch ();
		Transform s = StoryScene.ship.transform;
		Aicka enemy = StoryScene.Enemy (s.position + s.forward * 2000f, 30);
		enemy.detected = false;
		enemy.gameObject.SetActive (false);
		GameObject point = new GameObject ("JumpPoint");
		point.transform.position = s.position + s.forward * 150f + s.right * 60f;
		point.AddComponent<AudioSource> ().clip = new AudioClip { length = 3f };
		Jump_ship jumper = point.AddComponent<Jump_ship> ();
		ParticleSystem[] parts = new ParticleSystem[4];
		for (int i = 0; i < 4; i++) parts [i] = Child (point, "Part" + i).AddComponent<ParticleSystem> ();
		jumper.part1 = parts [0]; jumper.part2 = parts [1]; jumper.part3 = parts [2]; jumper.part4 = parts [3];
		jumper.ship = enemy.gameObject;
		GameObject gate = new GameObject ("JumpGate");
		gate.transform.position = s.position + s.forward * 150f;
		SphereCollider ring = gate.AddComponent<SphereCollider> ();
		ring.radius = 30f;
		ring.isTrigger = true;
		gate.AddComponent<Rigidbody> ();
		gate.AddComponent<Portal> ();
		gate.AddComponent<JumpClick> ().jumptrigger = 2;

		Until (() => enemy.gameObject.activeSelf, 5f);
		Assert.True (point.GetComponent<AudioSource> ().isPlaying);
		Assert.All (parts, p => Assert.True (p.isPlaying));
		Assert.Equal (point.transform.position, enemy.transform.position);
		Assert.True (enemy.detected);
		Vector3 away = (gate.transform.position - Camera.main.transform.position).normalized;
		Assert.True (Vector3.Dot (gate.transform.forward, away) > 0.99f);

		new GameObject ("SpeedButtons").AddComponent<SetSpeed> ().ChangeSpeed (2);
		Until (() => Main_menu.space_type == 2, 30f);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform, false);
		return g;
	}

	/// <summary>
	/// J21: the action slots on a locked asteroid: the scanner (slot 5, BScript 4) charges, runs its
	/// progress bar and, once its chance comes up, marks the asteroid scanned with its drops on the
	/// label; the quest mining laser (slot 6, BScript 5, item 87) then mines its drop and, with its
	/// quest (801) active, one quest item (88) into the loot window.
	/// </summary>
	[Fact]
	public void ScannerAndMiningSlotsScanAndMineALockedAsteroid ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 105, 90);
		Main_menu.PD.SetInventory (1, 105, Main_menu.item [90].durability);
		Main_menu.PD.SetInventory (0, 106, 87);
		Main_menu.PD.SetInventory (1, 106, Main_menu.item [87].durability);
		Main_menu.PD.Quest (801, 1);
		foreach (int item in new[] { 90, 87 }) { // skilled (learned, level 250): each first try succeeds, before the practice bot can down the ship
			Main_menu.aicka [Main_menu.item [item].consumable].active = true;
			Main_menu.aicka [Main_menu.item [item].consumable].level = 250;
		}
		StoryScene.Launch ();
		Transform cam = Camera.main.transform;
		AAAProcessing rock = StoryScene.Asteroid (cam.position + cam.forward * 200f, new AAAProcessing.Drop { item_id = 100, value = 2, chance = 100 });
		Until (() => Main.zamerany_obj == rock.gameObject, 5f);
		GameObject bar = null;
		BScript scanner = StoryScene.main.Weapon [5].GetComponent<BScript> ();
		Until (() => {
			bar = bar ?? GameObject.Find ("ProgressBar(Clone)");
			if (!Main.scanning) scanner.OnPointerClick (null);
			return rock.isActive;
		}, 60f);
		Assert.NotNull (bar);
		GUI_ShipNames label = System.Linq.Enumerable.Single (Object.FindObjectsOfType<GUI_ShipNames> (), g => g.go == rock.gameObject);
		Assert.Equal ("100% " + Main_menu.DSC.GetText (Main_menu.item [100].name), label.desc1);

		BScript miner = StoryScene.main.Weapon [6].GetComponent<BScript> ();
		Until (() => {
			if (!Main.minning) miner.OnPointerClick (null);
			return Main_menu.Loot_size > 0;
		}, 60f);
		Assert.Equal (100, Main_menu.Loot [0, 0]);
		Assert.Equal (88, Main_menu.Loot [0, 1]);
		Assert.Equal (2, Main_menu.Loot_size);
		Engine.Run (0.1f);
		Assert.True (StoryScene.Controller.GetComponent<AddContent> ().lootpanel.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J26: the flight tutorial (Helps) in its area (0) from its start through steps 0..8: the "terc1"
	/// hit, the weapons armed, the tutorial enemy shot down, the weapons off, the "terc_10" target
	/// reached, each paid from help_money's countdown.
	/// </summary>
	[Fact]
	public void TutorialRunsItsStepsWithRewards ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 101, 1); // a laser and five rockets
		Main_menu.PD.SetInventory (1, 101, Main_menu.item [1].durability);
		Main_menu.PD.SetInventory (3, 101, 1);
		Main_menu.PD.SetInventory (0, 103, 16);
		Main_menu.PD.SetInventory (1, 103, Main_menu.item [16].durability);
		Main_menu.PD.SetInventory (3, 103, 5);
		StoryScene.Launch ();
		StoryScene.JumpFarOff (0); // the tutorial area
		Transform cam = Camera.main.transform;
		GameObject help = new GameObject ("Help");
		for (int i = 0; i < 4; i++) help.AddComponent<AudioSource> ();
		Helps controller = help.AddComponent<Helps> ();
		controller.poradie = -2;
		controller.enemak = StoryScene.Enemy (cam.position + cam.forward * 300f, 30).gameObject;
		foreach (string t in new[] { "terc1", "terc2" }) new GameObject (t).AddComponent<MeshRenderer> ();
		GameObject rotor = new GameObject ("Rotor");
		rotor.AddComponent<NewRotateAroundPointScript> ().tercrotate = true;
		rotor.GetComponent<NewRotateAroundPointScript> ().stred = rotor.transform;
		GameObject kolider = new GameObject ("Cube_kolider");
		GameObject terc = new GameObject ("terc_10");
		terc.transform.position = new Vector3 (0f, 0f, 500f);
		terc.AddComponent<MeshRenderer> ();
		terc.AddComponent<BoxCollider> ();
		terc.AddComponent<Helps> ().poradie = 6;

		Until (() => Main.Help_status == 2, 30f);
		Assert.True (Main_menu.zalmoney > 90);
		Until (() => Main.Help_status == 3);
		Until (() => Main.zamerany_obj == controller.enemak); // ahead: the game locks it, so slot 3's gauge turns on
		Until (() => Main.Help_status == 4);
		// There, before step 6, the ship keeps its speed, but its guns fire: the tutorial enemy ahead is shot down.
		new GameObject ("SpeedButtons").AddComponent<SetSpeed> ().ChangeSpeed (2);
		KeyController fire = new GameObject ("FireButton").AddComponent<KeyController> ();
		fire.startstrelba ();
		Until (() => Main.Help_status == 5, 30f);
		fire.stopstrelba ();
		Assert.Equal (0f, Camera_move.Speed);
		Assert.InRange (Main_menu.zalmoney, 190, 199);
		Main_menu.PD.SetInventory (0, 101, 0); // both weapons off, as the inventory's drag leaves them
		Main_menu.PD.SetInventory (0, 103, 0);
		Until (() => Main.Help_status == 6);
		kolider.transform.position = terc.transform.position;
		Until (() => Main.Help_status == 7);
		Assert.True (Main_menu.zalmoney > 490);
		Until (() => Main.Help_status == 8, 30f);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>J27: in the new story's hangar the start dialogue ends and the scripted intro (Demo) begins: it fades to black, jumps to its first view and shows its caption; an Aicka that appears meanwhile, with no marker then, runs without one; one that appears after the intro has its marker.</summary>
	[Fact]
	public void IntroFollowsTheStartDialogue ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Demo demo = Object.FindObjectOfType<Demo> ();
		foreach (string button in new[] { "Over1", "Over12", "Over11" }) {
			Engine.Call (GameObject.Find (button).GetComponent<OverMenu> (), "OnMouseDown");
			Engine.Tick ();
		}
		Assert.Equal (1, Main_menu.p_ship);
		Until (() => Main_menu.space_type == 5);
		StoryScene.Enemy (new Vector3 (0f, 0f, 3000f), 30); // appears during the intro: it gets no marker
		Assert.True (demo.Democanvas.activeSelf);
		Assert.StartsWith ("V roku 2287", demo.napis.text);
		Assert.Equal (GameObject.Find ("Demo_spawn1").transform.position, GameObject.Find ("FakeShip").transform.position);
		Until (() => demo.FlashBlack.GetComponent<RawImage> ().color.a == 0f);

		// Once the intro has ended, an Aicka that appears gets its marker.
		Until (() => GameObject.Find ("Demo_spawn7").transform.position == GameObject.Find ("FakeShip").transform.position, 120f);
		Engine.Run (15f);
		Aicka after = StoryScene.Enemy (new Vector3 (0f, 0f, 3000f), 30);
		Assert.Contains (Object.FindObjectsOfType<GUI_ShipNames> (), m => m.go == after.gameObject);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// J23 (with J9's station shop): flying into a station's docking point (Apoint) opens its shop and
	/// recharges the energy slot 107 for money; the dock's Open_shop opens the shop window, whose tab
	/// lists shop 2's goods with their prices (ReadContent) and a double click buys one into the bag;
	/// leaving closes it.
	/// </summary>
	[Fact]
	public void DockingPointOpensItsShopAndRechargesEnergyForMoney ()
	{
		Host.NewRun ();
		StoryScene.Start ();
		Main_menu.PD.SetInventory (0, 107, 58);
		Main_menu.PD.SetInventory (1, 107, 0);
		Main_menu.PD.SetInventory (3, 107, 1);
		StoryScene.Launch ();
		Engine.Run (3f);
		int money = Main_menu.zalmoney;
		GameObject dock = new GameObject ("Dock");
		dock.transform.position = StoryScene.ship.transform.position + new Vector3 (0f, 0f, 30f);
		Open_shop button = new GameObject ("ShopButton").AddComponent<Open_shop> ();
		button.panel = StoryScene.Shop;
		button.panelshop = StoryScene.ShopRow;
		GameObject door = new GameObject ("Door");
		door.SetActive (false);
		Apoint point = dock.AddComponent<Apoint> ();
		point.num = 2;
		point.energylamp = true;
		point.shopopen = button.gameObject;
		point.vysuvac = door;
		Apoint plain = new GameObject ("PlainDock").AddComponent<Apoint> (); // a shop, but no part to slide out
		plain.transform.position = dock.transform.position + new Vector3 (0f, 0f, 2000f);
		plain.shopopen = new GameObject ("PlainShopButton");
		Engine.Tick ();
		Assert.False (button.gameObject.activeSelf);
		Assert.False (plain.shopopen.activeSelf);

		Until (() => Main_menu.PD.Inventory [1, 107] == 1500);
		Assert.Equal (money - 30, Main_menu.zalmoney);
		Assert.True (button.gameObject.activeSelf);
		Assert.Equal (2, Main_menu.cisloshopu);
		Assert.True (door.activeSelf);
		Engine.Call (button, "OnMouseDown");
		Assert.True (StoryScene.Shop.activeSelf && Main_menu.WinOpen [1]);

		Main_menu.money = Main_menu.moneym = 5000; // the list marks prices above money; the double click buys up to moneym
		StoryScene.ShopTabs [5].OnPointerClick (new UnityEngine.EventSystems.PointerEventData (UnityEngine.EventSystems.EventSystem.current));
		Engine.Tick ();
		Transform list = StoryScene.Shop.transform.Find ("ShopContainer");
		Assert.Equal (new[] { 58, 59, 60, 61, 62 }, System.Linq.Enumerable.Select (list.GetComponentsInChildren<DragHandler> (), d => d.itemID));
		GameObject row = list.GetChild (0).gameObject;
		int cena = Main_menu.item [58].avg_price;
		Assert.Equal (Main_menu.DSC.GetTextName (Main_menu.item [58].name), row.transform.Find ("Name").GetComponent<Text> ().text);
		Assert.Equal (Main_menu.PD.Currency (cena), row.transform.Find ("Kbasic3").GetComponent<Text> ().text);
		money = Main_menu.zalmoney;
		HangarScene.DoubleClick (row);
		Assert.Equal (money - cena, Main_menu.zalmoney);
		Assert.Equal (58, Main_menu.PD.Inventory [0, 1]);

		dock.transform.position += new Vector3 (0f, 0f, 400f);
		Until (() => !button.gameObject.activeSelf);
		Until (() => !door.activeSelf);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}
}
