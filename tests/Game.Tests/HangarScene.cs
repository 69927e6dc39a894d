// The host's part for the hangar (scene 1): the objects the hangar's scripts look up by name and the
// prefabs they instantiate, built as the scene would hold them; the menu's MultiplayerButton loads it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The fields hold the objects made by the latest Build, so tests can reach them after the scene
/// has loaded; each Build overwrites them.
/// </summary>
public static class HangarScene
{
	public static GameObject Controller, ShipSlots, BagSlots, Shop, Camera, LockShip, LootBox, RanksGo, MenuObjects, Station;
	/// <summary>
	/// Tabs (1-7), StationTabs and StationRows (both 1-3) are indexed from 1, and slot 0 stays
	/// null.
	/// </summary>
	public static GameObject[] ShipButtons, Tabs, RewardButtons, StationRows, StationTabs;
	public static Button StationButton;
	public static Transform CamLeft;
	public static ViewHelperButton Sell, Buy, Unequip;
	public static StartHelp Help;
	public static Text Money;

	static GameObject Child (GameObject parent, string name) { return MenuScene.Child (parent, name); }

	static Text Label (GameObject parent, string name)
	{
		return Child (parent, name).AddComponent<Text> ();
	}

	static GameObject Texts (GameObject root, params string[] names)
	{
		foreach (string n in names) Label (root, n);
		return root;
	}

	/// <summary>
	/// The component type is looked up by name in the game's assembly. It is added while the object
	/// is inactive, so set can assign its fields before Unity runs its Awake and OnEnable on
	/// reactivation. The object's earlier active state is then restored.
	/// </summary>
	static Component Inactive (GameObject g, string type, Action<Component> set)
	{
		bool was = g.activeSelf;
		g.SetActive (false);
		Component c = g.AddComponent (typeof (Main_menu).Assembly.GetType (type));
		set (c);
		g.SetActive (was);
		return c;
	}

	/// <summary>An item icon as CreateItem instantiates it: DragHandler with the "Cena" and "Text" labels.</summary>
	static GameObject ItemPrefab ()
	{
		// The labels are made before DragHandler is added, so they already exist when that
		// component is attached.
		GameObject p = Engine.NewPrefab ("Item");
		p.AddComponent<RectTransform> ();
		Label (p, "Cena");
		Label (p, "Text");
		p.AddComponent<Image> ();
		p.AddComponent<CanvasGroup> ();
		p.AddComponent<DragHandler> ();
		return p;
	}

	/// <summary>
	/// ParentScript.ParentWindow records which window number the row belongs to, for example 21 for
	/// the shop rows.
	/// </summary>
	static GameObject Row (string name, int window, params string[] texts)
	{
		GameObject p = Engine.NewPrefab (name);
		p.AddComponent<RectTransform> ();
		Texts (p, texts);
		Child (p, "Slot");
		p.AddComponent<Image> ();
		p.AddComponent<ParentScript> ().ParentWindow = window;
		return p;
	}

	/// <summary>
	/// Slots run from `from` to `to` inclusive, and each gets Slot.SlotNum = i; for example,
	/// 101-110 gives ten ship slots. The kind callback marks each AllFunctionButton as a ship or
	/// bag slot.
	/// </summary>
	static GameObject Slots (GameObject parent, string name, int from, int to, Action<AllFunctionButton> kind)
	{
		GameObject c = Child (parent, name);
		for (int i = from; i <= to; i++) {
			GameObject s = Child (c, "Slot" + i);
			s.AddComponent<Image> ();
			s.AddComponent<Slot> ().SlotNum = i;
			kind (s.AddComponent<AllFunctionButton> ());
		}
		return c;
	}

	static WinManager Window (GameObject canvas, GameObject panel, int num)
	{
		// The object is named WinsManager_<num> so that Open(num) can find it with
		// GameObject.Find. Tbuttony is left empty.
		return Host.Add<WinManager> (Child (canvas, "WinsManager_" + num), w => { w.panelWin = panel; w.panelNum = num; w.Tbuttony = new GameObject[0]; });
	}

	public static ViewHelperButton Helper (GameObject parent, string name, int shoptype, int toSlot = 0)
	{
		GameObject b = Child (parent, name);
		Label (b, "Text");
		b.AddComponent<Image> ();
		b.AddComponent<Button> ();
		ViewHelperButton v = b.AddComponent<ViewHelperButton> ();
		v.shoptype = shoptype;
		v.ToSlot = toSlot;
		return v;
	}

	/// <summary>
	/// Each tooltip has a Name label plus Basic1-7 and Kbasic1-7, 15 labels in all, and starts
	/// hidden.
	/// </summary>
	static GameObject Tooltip (GameObject canvas, string name)
	{
		GameObject t = Child (canvas, name);
		Label (t, "Name");
		for (int i = 1; i <= 7; i++) { Label (t, "Basic" + i); Label (t, "Kbasic" + i); }
		t.SetActive (false);
		return t;
	}

	static GameObject ButtonObject (GameObject parent, string name)
	{
		GameObject b = Child (parent, name);
		b.AddComponent<Image> ();
		b.AddComponent<Button> ();
		return b;
	}

	public static void Build ()
	{
		// The EventSystem is created first, so the pointer events built by Pointer and the clicks
		// in the tests have an EventSystem to refer to.
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject item = ItemPrefab ();
		GameObject[] ships = new GameObject[4];
		// Each of the four ship prefabs gets a Sign child with AutoChangeSign; the array becomes
		// Menu_selectship.lode.
		for (int i = 0; i < 4; i++) {
			ships [i] = Engine.NewPrefab ("Ship" + i);
			GameObject sign = new GameObject ("Sign");
			sign.transform.SetParent (ships [i].transform);
			sign.AddComponent<MeshRenderer> ();
			sign.AddComponent<AutoChangeSign> ();
			ships [i].AddComponent<Ship_in_dock> ();
		}
		GameObject cink = Engine.NewPrefab ("Cink");
		cink.AddComponent<Text> ();

		Camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		Camera.AddComponent<Camera> ();
		new GameObject ("cam_ph_start").transform.position = new Vector3 (0f, 2f, -10f);
		new GameObject ("CubeRotate").transform.position = new Vector3 (0f, 0f, 5f);
		Transform[] views = new Transform[4];
		// The views sit at x = 0, 10, 20 and 30, and view 1 is kept as CamLeft.
		for (int i = 0; i < 4; i++) (views [i] = new GameObject ("CamView" + i).transform).position = new Vector3 (i * 10f, 1f, 0f);
		CamLeft = views [1];
		Host.Add<Docking_camera> (Camera, d => { d.camCenter = views [0]; d.camLeft = views [1]; d.camRight = views [2]; d.camDoor = views [3]; });

		GameObject canvas = new GameObject ("Canvas", typeof (RectTransform));
		// Bod is placed at (-1000, -1000), far outside the canvas area.
		Child (canvas, "Bod").transform.position = new Vector3 (-1000f, -1000f, 0f);
		Child (canvas, "PreProgress");
		GameObject moneyGo = Child (canvas, "MoneyM");
		moneyGo.AddComponent<AudioSource> ();
		Money = moneyGo.AddComponent<Text> ();
		Host.Add<GUI_names> (moneyGo, g => g.isit_moneym = true);

		// Ship choice: name, hull, lock, action buttons, ship slots 101-110.
		Label (canvas, "ShipName");
		Label (canvas, "Shiphull");
		for (int i = 1; i <= 3; i++) Label (canvas, "Player" + i + "_name");
		LockShip = Child (canvas, "LockShip");
		Label (LockShip, "ShipLock");
		ShipButtons = new[] { ButtonObject (canvas, "Battle"), ButtonObject (canvas, "TeamBattle"), ButtonObject (canvas, "Private") };
		GameObject ban = Child (canvas, "Ban");
		ban.SetActive (false);
		// Ship slots are numbered 101-110 and bag slots 1-18, which is the split Slot(num) relies
		// on with its num > 100 test.
		ShipSlots = Slots (canvas, "MultakShipContainer", 101, 110, b => b.shipinv = true);
		// Seven frames and seven selection marks go to AddShipInventory as sloty and selecty.
		GameObject[] frames = Enumerable.Range (1, 7).Select (i => Child (canvas, "SlotFrame" + i)).ToArray ();
		GameObject[] selects = Enumerable.Range (1, 7).Select (i => Child (canvas, "SlotSelect" + i)).ToArray ();

		// Bag (window 22), shop (window 21), upgrade (window 6), emblems (28), achievements (23).
		GameObject bag = Child (canvas, "InventoryMultak");
		BagSlots = Slots (bag, "MultakInventoryContainer", 1, 18, b => b.inventory = true);
		bag.SetActive (false);
		Window (canvas, bag, 22);
		Shop = Child (canvas, "MultakShop");
		Shop.transform.position = new Vector3 (200f, 600f, 0f);
		((RectTransform)Shop.transform).sizeDelta = new Vector2 (400f, 300f);
		Texts (Child (Shop, "DragZone"), "Text");
		GameObject zone = Child (Shop, "SelectZone");
		ToggleGroup group = zone.AddComponent<ToggleGroup> ();
		// The eight-entry array leaves index 0 unused, so toggle i sits at Tabs[i]. All seven
		// share one ToggleGroup.
		Tabs = new GameObject[8];
		for (int i = 1; i <= 7; i++) {
			Tabs [i] = Child (zone, "Toggle" + i);
			Image look = Tabs [i].AddComponent<Image> ();
			Inactive (Tabs [i], "ToggleButton", t => { Toggle toggle = (Toggle)t; toggle.targetGraphic = look; toggle.group = group; });
		}
		Child (Shop, "MultakShopContainer");
		// The panels are switched off only after their children exist; their WinManager opens them
		// later.
		Shop.SetActive (false);
		WinManager shopWin = Window (canvas, Shop, 21);
		GameObject upgrade = Child (canvas, "UpgradeMultak");
		Child (upgrade, "MultakUpgradeContainer");
		upgrade.SetActive (false);
		Window (canvas, upgrade, 6);
		GameObject signs = Child (canvas, "SignMultak");
		Child (signs, "SignContainer");
		signs.SetActive (false);
		Window (canvas, signs, 28);
		MenuObjects = Child (canvas, "Achievs");
		Child (MenuObjects, "AchievContainer");
		MenuObjects.SetActive (false);
		Window (canvas, MenuObjects, 23);
		Station = Child (canvas, "RepairRecycleUpgrade");
		Child (Station, "RepairContainer");
		GameObject stationZone = Child (Station, "SelectZone");
		ToggleGroup stationGroup = stationZone.AddComponent<ToggleGroup> ();
		StationTabs = new GameObject[4];
		for (int i = 1; i <= 3; i++) {
			StationTabs [i] = Child (stationZone, "Toggle2" + i);
			Image look = StationTabs [i].AddComponent<Image> ();
			Inactive (StationTabs [i], "ToggleButton", t => { Toggle toggle = (Toggle)t; toggle.targetGraphic = look; toggle.group = stationGroup; });
		}
		Station.SetActive (false);
		StationButton = ButtonObject (canvas, "StationButton").GetComponent<Button> ();

		Sell = Helper (canvas, "SellButton", 100);
		Buy = Helper (canvas, "BuyButton", 101);
		Unequip = Helper (canvas, "UnequipButton", 102);

		Controller = new GameObject ("GameController");
		for (int i = 0; i < 4; i++) Controller.AddComponent<AudioSource> ();
		// All 120 entries point to the same item prefab.
		Controller.AddComponent<CreateItem> ().itemobjekt = Enumerable.Repeat (item, 120).ToArray ();
		Controller.AddComponent<AddShipInventory> ();
		AddShipInventory shipInv = Controller.GetComponent<AddShipInventory> ();
		shipInv.sloty = frames;
		shipInv.selecty = selects;
		Controller.AddComponent<AddInventory> ();
		AddContent content = Controller.AddComponent<AddContent> ();
		// The shop row's Kbasic3 label also carries CenaScript, and its NoBuy child has an image.
		content.shoppanelPrefab = Row ("ShopRow", 21, "Name", "Basic1", "Kbasic1", "Basic2", "Kbasic2", "Basic3", "Kbasic3");
		content.shoppanelPrefab.AddComponent<AllFunctionButton> ().shop = true;
		content.shoppanelPrefab.transform.Find ("Kbasic3").gameObject.AddComponent<CenaScript> ();
		Child (content.shoppanelPrefab, "NoBuy").AddComponent<Image> ();
		content.upgradepanel = Row ("UpgradeRow", 6, "Name", "Basic1", "Kbasic1", "Kbasic12", "Basic2", "Kbasic2", "Basic3", "Kbasic3");
		content.upgradepanel.AddComponent<AllFunctionButton> ().upgr = true;
		content.signpanel = Row ("SignRow", 28);
		content.signpanel.AddComponent<Button> ();
		Child (content.signpanel, "Image").AddComponent<Image> ();
		content.achievpanel = Row ("AchievRow", 23, "Name", "Description", "Value");
		GameObject prevalue = Child (content.achievpanel, "Prevalue");
		prevalue.AddComponent<Image> ();
		prevalue.AddComponent<AchievProggresScript> ();
		// Eight sign sprites are made, named sign0 to sign7.
		content.signs = Enumerable.Range (0, 8).Select (i => new Sprite { name = "sign" + i }).ToArray ();
		content.TooltipInv = Tooltip (canvas, "TooltipInv");
		content.TooltipShop = Tooltip (canvas, "TooltipShop");
		content.TooltipShip = Tooltip (canvas, "TooltipShip");
		content.TooltipUpgrade = Tooltip (canvas, "TooltipUpgrade");

		// Station rows (repair, upgrade, recycle) with their BScript action button and progress bar.
		GameObject bar = Engine.NewPrefab ("ProgressBar");
		bar.AddComponent<RectTransform> ();
		Label (bar, "Text_name");
		Child (bar, "prog").AddComponent<Image> ();
		StationRows = new GameObject[4];
		for (int typ = 1; typ <= 3; typ++) {
			// Each station row type 1-3 has a BScript button with typ_progress set to that type,
			// and all three share the ProgressBar prefab.
			GameObject row = StationRows [typ] = Engine.NewPrefab ("StationRow" + typ);
			row.AddComponent<RectTransform> ();
			Texts (row, "Name", "Basic1", "Basic2", "Kbasic2", "Basic3", "Kbasic3");
			Child (row, "Slot");
			GameObject button = Child (row, "Button");
			BScript action = button.AddComponent<BScript> ();
			action.typ_progress = typ;
			action.ProgressAction = bar;
		}
		// Window 6's tabs (repair, upgrade, recycle) choose the list as the scene's toggles do; its button opens it.
		System.Action<GameObject>[] lists = { null, content.RepairContent, content.UpgradeContent, content.RecycleContent };
		ShopToggleChange stationToggles = stationZone.AddComponent<ShopToggleChange> ();
		for (int typ = 1; typ <= 3; typ++) {
			int tab = typ;
			// Only the toggle that turns on acts, so switching tabs within the group rebuilds the
			// list once and not also for the tab turning off.
			StationTabs [typ].GetComponent<Toggle> ().onValueChanged.AddListener (on => { if (on) { stationToggles.ChangeButtonRepair (tab); lists [tab] (StationRows [tab]); } });
		}

		GameObject popup = Engine.NewPrefab ("AchievPopup");
		popup.AddComponent<RectTransform> ();
		Texts (popup, "Name", "Description", "Value");
		Child (popup, "FlashAch").AddComponent<Image> ();
		popup.AddComponent<AchievScript> ();
		GameObject daily = Child (canvas, "DailyExp");
		Text dailyText = Label (daily, "Text");
		daily.SetActive (false);
		GameObject fireworks = Child (canvas, "Fireworks");
		fireworks.SetActive (false);
		Host.Add<AchievementController> (Controller, a => {
			a.achiv = popup; a.parent = canvas; a.dailyexp = daily; a.fireworks = fireworks; a.dailytext = dailyText; a.daily = true;
		});

		// Loot boxes: reward buttons HangarScript enables, the reward window TogglePanelButton fills.
		RewardButtons = new[] { ButtonObject (canvas, "Reward1"), ButtonObject (canvas, "Reward2"), ButtonObject (canvas, "Reward3") };
		// The three reward buttons come with the point thresholds 10, 50 and 100.
		Host.Add<HangarScript> (Controller, h => { h.cinkmoney = cink; h.RewardButtons = RewardButtons; h.RewardPointNeed = new[] { 10, 50, 100 }; });
		LootBox = Child (canvas, "LootBox");
		for (int i = 0; i < 4; i++) LootBox.AddComponent<AudioSource> ();
		// The loot box's CreateItem shares the controller's icon array instead of making its own.
		LootBox.AddComponent<CreateItem> ().itemobjekt = Controller.GetComponent<CreateItem> ().itemobjekt;
		GameObject rewardWin = Child (canvas, "RewardWin");
		Text rewardText = Label (rewardWin, "RewardText");
		Text numberText = Label (rewardWin, "Number");
		GameObject imgslot = Child (rewardWin, "ImgSlot");
		rewardWin.SetActive (false);
		GameObject fade = Child (canvas, "Fade");
		fade.SetActive (false);
		Host.Add<TogglePanelButton> (LootBox, t => { t.reward_text = rewardText; t.number_text = numberText; t.imgslot = imgslot; t.RewardWin = rewardWin; t.fade = fade; });
		// The station window is toggled through the LootBox's TogglePanelButton, the one that
		// carries the reward fields.
		StationButton.onClick.AddListener (() => LootBox.GetComponent<TogglePanelButton> ().TogglePanel (Station));

		RanksGo = Child (canvas, "Rank");
		RanksGo.AddComponent<Image> ();
		RanksGo.AddComponent<AudioSource> ();
		GameObject rankWin = Child (canvas, "RankReward");
		Label (rankWin, "Text");
		rankWin.SetActive (false);
		GameObject emblems = ButtonObject (canvas, "EmblemsButton"), loot = ButtonObject (canvas, "LootButton");
		Host.Add<Ranks> (RanksGo, r => {
			// One rank sprite is made for each entry of Main_menu.expm_need.
			r.rank = Enumerable.Range (0, Main_menu.expm_need.Length).Select (i => new Sprite { name = "rank" + i }).ToArray ();
			r.fireworks = fireworks; r.rewardwin = rankWin; r.emblems = emblems; r.loot = loot;
		});

		ShopToggleChange tabs = zone.AddComponent<ShopToggleChange> ();
		for (int i = 1; i <= 7; i++) {
			int tab = i;
			// A shop tab that turns on records its number through ChangeButtonShop and then
			// reloads the shop list.
			Tabs [i].GetComponent<Toggle> ().onValueChanged.AddListener (on => { if (on) { tabs.ChangeButtonShop (tab); content.ReadContentMultak (); } });
		}

		Host.Add<Menu_selectship> (Controller, m => { m.lode = ships; m.lockship = LockShip; m.ban = ban; m.btns = ShipButtons; });
		// The battle button with its doors, and StartHelp's hint windows and arrows for tutorial states 0-3.
		new GameObject ("SciFiDoorsSep").AddComponent<OpenDoors> ();
		MenuScript battle = ShipButtons [0].AddComponent<MenuScript> ();
		battle.loadlevelobject = Child (canvas, "LoadLevel");
		battle.loadlevelobject.SetActive (false);
		ShipButtons [0].GetComponent<Button> ().onClick.AddListener (battle.BattleButton);
		Help = Child (canvas, "StartHelp").AddComponent<StartHelp> ();
		// Both arrays have four entries, indexed 0-3.
		Help.okno = Enumerable.Range (0, 4).Select (i => Child (canvas, "HelpWin" + i)).ToArray ();
		Help.sipka = Enumerable.Range (0, 4).Select (i => Child (canvas, "HelpArrow" + i)).ToArray ();
		Host.Add<NetworkManagerScript> (new GameObject ("_Manager"), n => { });
	}

	/// <summary>A new run from the menu: the intro skipped, MultiplayerButton pressed, the hangar loaded and started.</summary>
	public static void Enter (string prefs = null)
	{
		// The order matters: the builder for scene 1 is registered before the menu exists, so
		// loading build index 1 later runs Build.
		Host.NewRun (prefs);
		Engine.RegisterScene (1, Build);
		MenuScene.Build ();
		MenuScript multiplayer = new GameObject ("Multiplayer").AddComponent<MenuScript> ();
		// Return is held for exactly one tick and then released.
		Input.Set (KeyCode.Return, true);
		Engine.Tick ();
		Input.Set (KeyCode.Return, false);
		// The wait lasts until the menu's intro timer passes 10, and only then is the multiplayer
		// button pressed.
		Host.Until (() => Main_menu.introtimer > 10f);
		multiplayer.MultiplayerButton ();
		// The wait needs both the active scene index 1 and Main_menu.main_ship_hangar set, so the
		// hangar's scripts have started.
		Host.Until (() => SceneManager.GetActiveScene ().buildIndex == 1 && Main_menu.main_ship_hangar != null);
		Engine.Run (1.2f);
		// The wait lasts until Main_menu.zalmoney has dropped to 0.
		Host.Until (() => Main_menu.zalmoney == 0);
	}

	public static Transform Slot (int num)
	{
		// Numbers above 100 look in the ship slots and the rest in the bag; a number with no such
		// slot, such as 0 or 19, gives null.
		return (num > 100 ? ShipSlots : BagSlots).transform.Find ("Slot" + num);
	}

	/// <summary>The item icon in slot <paramref name="num"/>, or null.</summary>
	public static DragHandler ItemIn (int num)
	{
		// FirstOrDefault(d => d) uses Unity's object-to-bool test, so a destroyed icon still in
		// the hierarchy is skipped; the result is null when there is no live icon.
		return Slot (num).GetComponentsInChildren<DragHandler> ().FirstOrDefault (d => d);
	}

	/// <summary>The shop row (window 21) that offers item <paramref name="itemID"/>.</summary>
	public static GameObject ShopRow (int itemID)
	{
		// The children of MultakShopContainer are enumerated as Transforms; the result is the
		// first row whose Slot icon has that itemID, or null.
		return Shop.transform.Find ("MultakShopContainer").Cast<Transform> ().Select (r => r.gameObject)
			.FirstOrDefault (r => r.transform.Find ("Slot").GetComponentInChildren<DragHandler> ().itemID == itemID);
	}

	public static void Open (int window)
	{
		// GameObject.Find only sees active objects; the WinsManager_ objects are never deactivated
		// in Build.
		GameObject.Find ("WinsManager_" + window).GetComponent<WinManager> ().OpenWin ();
	}

	public static PointerEventData Pointer (Vector2 at = default (Vector2))
	{
		return new PointerEventData (EventSystem.current) { position = at };
	}

	/// <summary>Selects <paramref name="target"/> and clicks it twice within the double-click wait.</summary>
	public static void DoubleClick (GameObject target)
	{
		// The target is made the EventSystem's selection before the two clicks, which are one tick
		// apart. The 0.4 s run afterwards lets what the clicks started play out.
		EventSystem.current.SetSelectedGameObject (target);
		AllFunctionButton b = target.GetComponent<AllFunctionButton> ();
		b.OnPointerClick (Pointer ());
		Engine.Tick ();
		b.OnPointerClick (Pointer ());
		Engine.Run (0.4f);
	}

	/// <summary>Drags <paramref name="item"/> to the screen point <paramref name="at"/> and drops it on <paramref name="slot"/> (or nothing).</summary>
	public static void Drag (DragHandler item, Vector2 at, Slot slot = null)
	{
		item.OnBeginDrag (Pointer ());
		// The mouse position is set as well as the event position, so code that reads either one
		// sees the same point.
		Input.mousePosition = at;
		item.OnDrag (Pointer (at));
		// With no slot given, no OnDrop runs and the item is released over nothing.
		if (slot != null) slot.OnDrop (Pointer (at));
		item.OnEndDrag (Pointer (at));
		Engine.Tick ();
	}
}
