/*
 * Tests the hangar by driving its real components. Each test enters the hangar scene through
 * HangarScene.Enter, passing a PlayerPrefs file from Host.NewRun when saved state matters. It then
 * changes Main_menu statics or clicks UI components and advances the clock with Engine.Tick or
 * Engine.Run. Assertions check both the data and the rebuilt UI; the data is
 * Main_menu.PD.Inventory, indexed by row (0 item, 1 durability, 2 count, 3 level) and by slot
 * number. Money is asserted only after Settle, because purchases and sales apply their change over
 * time until zalmoney is 0. Every test ends by requiring that no exception was logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HangarTests
{
	/// <summary>
	/// Reads the displayed string of the named UI object; the expected values come from PD.GetText,
	/// so the checks hold for whichever text table is loaded.
	/// </summary>
	static string Text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }

	[Fact]
	public void HangarConnectsAndShipChoiceShowsNameHullLockAndLoadout ()
	{
		HangarScene.Enter ();
		// The hangar must come up connected in offline mode, with its own connected flag set,
		// before any ship or item UI is checked.
		Assert.True (PhotonNetwork.connected && PhotonNetwork.offlineMode && Main_menu.hangar_connected);
		// Ship 0 is current on entry: name text 75, hull 150 followed by text 290.
		Assert.Equal (Main_menu.PD.GetText (75), Text ("ShipName"));
		Assert.Equal ("150 " + Main_menu.PD.GetText (290), Text ("Shiphull"));
		// The starting loadout is already placed in ship slots 101, 107 and 108.
		Assert.Equal (1, HangarScene.ItemIn (101).itemID);
		Assert.Equal (58, HangarScene.ItemIn (107).itemID);
		Assert.Equal (72, HangarScene.ItemIn (108).itemID);
		Assert.True (HangarScene.ShipButtons [0].activeSelf);

		Menu_selectship select = HangarScene.Controller.GetComponent<Menu_selectship> ();
		// These two calls plus one Tick leave p_shipm at 1.
		select.GetNextShip_Multak ();
		select.GetNextShip ();
		Engine.Tick ();
		Assert.Equal (1, Main_menu.p_shipm);
		Assert.Equal (Main_menu.PD.GetText (76), Text ("ShipName"));
		Assert.Equal ("300 " + Main_menu.PD.GetText (290), Text ("Shiphull"));
		// Ship 1 is locked, so the lock panel shows text 236 plus " 5", and the first ship button
		// is hidden.
		Assert.True (HangarScene.LockShip.activeSelf);
		Assert.Equal (Main_menu.PD.GetText (236) + " 5", Text ("ShipLock"));
		Assert.False (HangarScene.ShipButtons [0].activeSelf);
		Assert.Equal (Main_menu.PD.GetText (187), Text ("Player2_name"));

		// Stepping back twice from 1 goes 1 → 0 → 3, so the index wraps from 0 to the last ship,
		// 3; one step forward from 3 wraps back to 0.
		select.GetPreviousShip_Multak ();
		select.GetPreviousShip_Multak ();
		Assert.Equal (3, Main_menu.p_shipm);
		select.GetNextShip_Multak ();
		Engine.Tick ();
		Assert.Equal (0, Main_menu.p_shipm);
		Assert.False (HangarScene.LockShip.activeSelf);
		Assert.Equal (1, HangarScene.ItemIn (101).itemID);
		// Switching ships replaces the docked model, leaving exactly one Ship_in_dock.
		Assert.Single (GameObject.FindObjectsOfType<Ship_in_dock> ());

		Quaternion before = Main_menu.main_ship_hangar.transform.rotation;
		Docking_camera dock = HangarScene.Camera.GetComponent<Docking_camera> ();
		// Setting gotoCam to 1 makes the camera reach CamLeft within 1.2 s, turns the docked ship,
		// and resets gotoCam to 0 when done.
		dock.gotoCam = 1;
		Engine.Run (1.2f);
		Assert.NotEqual (before, Main_menu.main_ship_hangar.transform.rotation);
		Assert.Equal (HangarScene.CamLeft.position, HangarScene.Camera.transform.position);
		Assert.Equal (0, dock.gotoCam);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// The price a shop row charges, read from its Kbasic3 CenaScript, so money checks never
	/// hard-code prices.
	/// </summary>
	static int Cena (GameObject row) { return row.transform.Find ("Kbasic3").GetComponent<CenaScript> ().cena; }

	/// <summary>
	/// Waits (15 s by default) until the running money change has finished, then runs 0.1 s more so
	/// the UI catches up.
	/// </summary>
	static void Settle () { Host.Until (() => Main_menu.zalmoney == 0); Engine.Run (0.1f); }

	[Fact]
	public void ShopBuysAtTheListedPriceIntoAFreeSlotAndSells ()
	{
		HangarScene.Enter ();
		Main_menu.moneym = 5000;
		HangarScene.Open (22);
		// The bag grid is built before the shop opens, so bought items have slot objects to appear
		// in (checked through ItemIn).
		HangarScene.Controller.GetComponent<AddInventory> ().ReadInventoryMultak ();
		HangarScene.Open (21);
		Engine.Run (0.1f);
		Assert.Equal (8, HangarScene.Shop.transform.Find ("MultakShopContainer").childCount);
		GameObject row3 = HangarScene.ShopRow (3), row5 = HangarScene.ShopRow (5);
		Assert.Equal (Main_menu.DSC.GetTextName (1003), row3.transform.Find ("Name").GetComponent<Text> ().text);
		// At 5000 money row 5 is unaffordable: its price is red and its NoBuy cover is shown,
		// while row 3's is not.
		Assert.Equal (Color.red, row5.transform.Find ("Kbasic3").GetComponent<Text> ().color);
		Assert.True (row5.transform.Find ("NoBuy").gameObject.activeSelf);
		Assert.False (row3.transform.Find ("NoBuy").gameObject.activeSelf);

		// double click on a row: bought at its listed price into the first free bag slot
		int cena = Cena (row3);
		HangarScene.DoubleClick (row3);
		Settle ();
		Assert.Equal (5000 - cena, Main_menu.moneym);
		// Slot 1 is the first free bag slot, so row 0 (item id) of slot 1 gets item 3.
		Assert.Equal (3, Main_menu.PD.Inventory [0, 1]);
		Assert.Equal (3, HangarScene.ItemIn (1).itemID);

		// too little money: nothing is bought
		HangarScene.DoubleClick (row5);
		Settle ();
		Assert.Equal (5000 - cena, Main_menu.moneym);
		// The refused purchase leaves slot 2, the next free one, empty.
		Assert.Equal (0, Main_menu.PD.Inventory [0, 2]);

		// dropped from the shop onto a bag slot
		int money = Main_menu.moneym;
		GameObject row1 = HangarScene.ShopRow (1);
		int cena1 = Cena (row1);
		// A drop onto a chosen bag slot uses that slot (5), not the first free one (2).
		HangarScene.Drag (row1.transform.Find ("Slot").GetComponentInChildren<DragHandler> (), new Vector2 (100f, 100f), HangarScene.Slot (5).GetComponent<Slot> ());
		Settle ();
		Assert.Equal (money - cena1, Main_menu.moneym);
		Assert.Equal (1, Main_menu.PD.Inventory [0, 5]);

		// another tab, bought with the buy button
		HangarScene.Tabs [2].GetComponent<Toggle> ().OnPointerClick (HangarScene.Pointer ());
		Engine.Run (0.1f);
		GameObject row16 = HangarScene.ShopRow (16);
		Assert.Null (HangarScene.ShopRow (3));
		money = Main_menu.moneym;
		// The row is selected and a Tick runs before the buy click; item 16 goes to slot 2, which
		// is the first free slot at that point.
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (row16);
		Engine.Tick ();
		HangarScene.Buy.OnPointerClick (HangarScene.Pointer ());
		Settle ();
		Assert.Equal (money - Cena (row16), Main_menu.moneym);
		Assert.Equal (16, Main_menu.PD.Inventory [0, 2]);

		// sold with the sell button
		money = Main_menu.moneym;
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (HangarScene.Slot (1).gameObject);
		// inventory_cena is read right after selecting slot 1 and must be positive; the sale must
		// add exactly that amount.
		int sold = Main_menu.inventory_cena;
		Assert.True (sold > 0);
		Engine.Tick ();
		HangarScene.Sell.OnPointerClick (HangarScene.Pointer ());
		Settle ();
		Assert.Equal (money + sold, Main_menu.moneym);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 1]);
		Assert.Null (HangarScene.ItemIn (1));

		// dragged into the shop window: sold; dropped below it: kept
		money = Main_menu.moneym;
		// Position (300, 500) lies over the shop window, so the item in slot 5 is sold for cena1,
		// the price paid for it.
		HangarScene.Drag (HangarScene.ItemIn (5), new Vector2 (300f, 500f));
		Settle ();
		Assert.Equal (money + cena1, Main_menu.moneym);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 5]);
		Assert.Null (HangarScene.ItemIn (5));
		money = Main_menu.moneym;
		// Position (300, 100) lies below the window: money and slot 2 stay as they were.
		HangarScene.Drag (HangarScene.ItemIn (2), new Vector2 (300f, 100f));
		Settle ();
		Assert.Equal (money, Main_menu.moneym);
		Assert.Equal (16, Main_menu.PD.Inventory [0, 2]);
		Assert.Equal (16, HangarScene.ItemIn (2).itemID);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>
	/// Fills all four inventory rows of a bag slot: item id, that item's full durability, count
	/// pocet, and level 1.
	/// </summary>
	static void Put (int slot, int itemID, int pocet)
	{
		Main_menu.PD.SetInventory (0, slot, itemID);
		Main_menu.PD.SetInventory (1, slot, Main_menu.item [itemID].durability);
		Main_menu.PD.SetInventory (2, slot, pocet);
		Main_menu.PD.SetInventory (3, slot, 1);
	}

	/// <summary>
	/// Item ids of bag slots 1-18; slot i is at index i - 1.
	/// </summary>
	static int[] Bag () { return Enumerable.Range (1, 18).Select (i => Main_menu.PD.Inventory [0, i]).ToArray (); }

	[Fact]
	public void EquipAndUnequipByItemTypeRebuildGridsAndAreSaved ()
	{
		// The same prefs file is entered again at the end to check that the changes were saved.
		string prefs = Host.NewRun ();
		HangarScene.Enter (prefs);
		Put (1, 2, 1);
		Put (5, 16, 2);
		Put (6, 16, 3);
		Put (4, 44, 1);
		HangarScene.Open (22);
		HangarScene.Controller.GetComponent<AddInventory> ().ReadInventoryMultak ();
		Engine.Tick ();
		Assert.Equal (16, HangarScene.ItemIn (6).itemID);

		// double click: an engine goes to ship slot 110
		HangarScene.DoubleClick (HangarScene.Slot (4).gameObject);
		Assert.Equal (44, Main_menu.PD.Inventory [0, 110]);
		Assert.Equal (44, HangarScene.ItemIn (110).itemID);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 4]);
		Assert.Null (HangarScene.ItemIn (4));

		// the equip button swaps the weapon in 101 with the one selected in the bag
		ViewHelperButton toSlot = HangarScene.Helper (GameObject.Find ("Canvas"), "Equip101", 1, 101);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (HangarScene.Slot (1).gameObject);
		toSlot.OnPointerClick (HangarScene.Pointer ());
		Engine.Tick ();
		Assert.Equal (2, Main_menu.PD.Inventory [0, 101]);
		Assert.Equal (1, Main_menu.PD.Inventory [0, 1]);
		Assert.Equal (2, HangarScene.ItemIn (101).itemID);
		Assert.Equal (1, HangarScene.ItemIn (1).itemID);

		// unequip: the button for a selected ship slot, a double click on another
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (HangarScene.Slot (110).gameObject);
		Engine.Tick ();
		// Unequipped item 44 goes to slot 2, the first free bag slot; then the weapon from 101
		// goes to slot 3, because slot 2 is now taken.
		HangarScene.Unequip.OnPointerClick (HangarScene.Pointer ());
		Engine.Tick ();
		Assert.Equal (0, Main_menu.PD.Inventory [0, 110]);
		Assert.Equal (44, Main_menu.PD.Inventory [0, 2]);
		HangarScene.DoubleClick (HangarScene.Slot (101).gameObject);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 101]);
		Assert.Equal (2, Main_menu.PD.Inventory [0, 3]);

		// grids rebuilt from the data
		HangarScene.Controller.GetComponent<AddInventory> ().ReadInventoryMultak ();
		HangarScene.Controller.GetComponent<AddShipInventory> ().ReadInventoryMultak ();
		Engine.Tick ();
		int[] bag = Bag ();
		// After both grids are rebuilt, each bag slot's shown item id (0 when empty) equals the
		// data.
		for (int i = 1; i <= 18; i++) Assert.Equal (bag [i - 1], HangarScene.ItemIn (i) ? HangarScene.ItemIn (i).itemID : 0);
		Assert.Null (HangarScene.ItemIn (101));
		Assert.Equal (58, HangarScene.ItemIn (107).itemID);
		Assert.Empty (UnityEngine.Debug.Exceptions);

		// dropped on the same stackable item: one stack; dropped on another item: swapped
		HangarScene.Drag (HangarScene.ItemIn (5), new Vector2 (100f, 100f), HangarScene.Slot (6).GetComponent<Slot> ());
		Engine.Tick ();
		Assert.Equal (5, Main_menu.PD.Inventory [2, 6]);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 5]);
		// Dropping a different item swaps the two slots: slot 1 gets the 16 stack and slot 6 gets
		// item 1.
		HangarScene.Drag (HangarScene.ItemIn (1), new Vector2 (100f, 100f), HangarScene.Slot (6).GetComponent<Slot> ());
		Assert.Equal (new[] { 16, 1 }, new[] { Main_menu.PD.Inventory [0, 1], Main_menu.PD.Inventory [0, 6] });
		Assert.Equal (16, HangarScene.ItemIn (1).itemID);
		Assert.Empty (UnityEngine.Debug.Exceptions);
		bag = Bag ();

		// a new run reads the saved bag back
		HangarScene.Enter (prefs);
		Assert.Equal (bag, Bag ());
		Assert.Equal (5, Main_menu.PD.Inventory [2, 1]);
	}

	[Fact]
	public void LootPointsEnableRewardsAndExperienceRaisesTheRank ()
	{
		HangarScene.Enter ();
		// Experience in the buffer is moved over within 3 s, giving level 1, emblem 1, the emblems
		// button and the rank1 sprite.
		Main_menu.p_expm_buffer += 100;
		Engine.Run (3f);
		Assert.Equal (1, Main_menu.p_levelm);
		Assert.Equal (1, Main_menu.signnum);
		Assert.True (GameObject.Find ("EmblemsButton").GetComponent<Button> ().interactable);
		Assert.Equal ("rank1", HangarScene.RanksGo.GetComponent<Image> ().sprite.name);

		// 12 loot points enable the first reward button but not the second.
		Main_menu.p_lootpoints = 12;
		Engine.Tick ();
		Assert.True (HangarScene.RewardButtons [0].GetComponent<Button> ().interactable);
		Assert.False (HangarScene.RewardButtons [1].GetComponent<Button> ().interactable);
		// Total experience counts the stored value, the buffer and 1000 per level, so moving
		// experience out of the buffer leaves the sum unchanged.
		int money = Main_menu.moneym, exp = Main_menu.p_expm + Main_menu.p_expm_buffer + Main_menu.p_levelm * 1000;
		HangarScene.LootBox.GetComponent<TogglePanelButton> ().GetReward (1);
		// Spending 10 of the 12 points leaves 2; the first reward may add 1-3 more.
		Assert.InRange (Main_menu.p_lootpoints, 2, 5); // 10 spent; the first reward may be 1-3 loot points
		Engine.Run (13f);
		Host.Until (() => Main_menu.zalmoney == 0);
		Assert.False (GameObject.Find ("Fade"));
		// Everything gained is added up: the money difference, the experience difference, loot
		// points above 2, and occupied bag slots. The sum must be at least 5.
		int gained = Main_menu.moneym - money + Main_menu.p_expm + Main_menu.p_expm_buffer + Main_menu.p_levelm * 1000 - exp
			+ Main_menu.p_lootpoints - 2 + Bag ().Count (i => i != 0);
		Assert.True (gained >= 5, "five rewards");
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void ChosenEmblemShowsOnTheShip ()
	{
		HangarScene.Enter ();
		// With signnum 2 the list shows emblems 0-2, so it has 3 rows, and row 2 uses sprite
		// sign2.
		Main_menu.signnum = 2;
		HangarScene.Open (28);
		HangarScene.Controller.GetComponent<AddContent> ().ReadContentSign ();
		Engine.Tick ();
		Transform list = GameObject.Find ("SignContainer").transform;
		Assert.Equal (3, list.childCount);
		Assert.Equal ("sign2", list.GetChild (2).Find ("Image").GetComponent<Image> ().sprite.name);
		list.GetChild (2).GetComponent<Button> ().OnPointerClick (HangarScene.Pointer ());
		Engine.Tick ();
		Assert.Equal (2, Main_menu.signselected);
		Material sign = Main_menu.main_ship_hangar.GetComponentInChildren<MeshRenderer> ().material;
		// Choosing emblem 2 sets this texture offset on the docked ship's material.
		Assert.Equal (new Vector2 (0.25f, 0.875f), sign.mainTextureOffset);
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	[Fact]
	public void AchievementIsGrantedShownCountedAndSavedWithTheDailyBonus ()
	{
		string prefs = Host.NewRun ();
		HangarScene.Enter (prefs);
		// A new run on an empty prefs file gets the daily bonus: money 15, today's date stored,
		// and the experience text beginning "25 ".
		Assert.Equal (15, Main_menu.moneym); // the bonus the panel announces
		Assert.Equal (Main_menu.newStringDate, PlayerPrefs.GetString ("PlayDateNew"));
		Assert.StartsWith ("25 ", GameObject.Find ("Canvas").transform.Find ("DailyExp/Text").GetComponent<Text> ().text);

		Main_menu.STAT_Kills = 10;
		// 10 kills meet achievement 0: it is marked done and its pop-up shows the name from text
		// id achievs[0,0].
		HangarScene.Controller.GetComponent<AchievementController> ().Achievements ();
		Engine.Run (0.2f);
		Assert.True (Main_menu.achievs_done [0]);
		Text name = GameObject.Find ("AchievPopup(Clone)").transform.Find ("Name").GetComponent<Text> ();
		Assert.Equal (Main_menu.PD.GetText (Main_menu.achievs [0, 0], false), name.text);

		// The achievement button is built in code with menu index 4 and the scene's menu objects;
		// pressing it lists 23 achievements.
		MenuScript list = new GameObject ("AchievButton").AddComponent<MenuScript> ();
		list.menu_button_num = 4;
		list.menuObjects = HangarScene.MenuObjects;
		list.OnPointerDown (HangarScene.Pointer ());
		Engine.Tick ();
		Assert.Equal (23, GameObject.Find ("AchievContainer").transform.childCount);
		// Only achievement 0 is done, so the point total equals its points, achievs[0,2].
		Assert.Equal (Main_menu.achievs [0, 2], Main_menu.Achiev_points);
		// Saved explicitly before re-entering, so the next run can read achievement 0 back as done
		// and 1 as not done.
		HangarScript.SaveData ();
		Assert.Empty (UnityEngine.Debug.Exceptions);

		HangarScene.Enter (prefs);
		Assert.True (Main_menu.achievs_done [0]);
		Assert.False (Main_menu.achievs_done [1]);
	}

	[Fact]
	public void UpgradeToolRaisesTheLevelAndStationRowsChargeTheirCostAndChance ()
	{
		HangarScene.Enter ();
		// Item 3 at level 1 in slot 1 and the upgrade tool, item 106, in slot 2.
		Put (1, 3, 1);
		Put (2, 106, 1);
		HangarScene.Open (22);
		HangarScene.Controller.GetComponent<AddInventory> ().ReadInventoryMultak ();
		Engine.Tick ();
		// a click on the upgrade tool opens the list of items it can raise
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (HangarScene.Slot (2).gameObject);
		HangarScene.Slot (2).GetComponent<AllFunctionButton> ().OnPointerClick (HangarScene.Pointer ());
		Engine.Run (0.4f);
		Transform list = GameObject.Find ("MultakUpgradeContainer").transform;
		Assert.Single (list.Cast<Transform> ());
		// The single row offers item 3, and its Kbasic3 shows the level it would reach: 1 + 1 = 2.
		Assert.Equal ("2", list.GetChild (0).Find ("Kbasic3").GetComponent<Text> ().text);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (list.GetChild (0).gameObject);
		// Upgrading the selected row sets row 3 (level) of slot 1 to 2 and uses up the tool in
		// slot 2.
		HangarScene.Controller.GetComponent<AddContent> ().UpgradeButton ();
		Engine.Tick ();
		Assert.Equal (2, Main_menu.PD.Inventory [3, 1]);
		Assert.Equal (2, HangarScene.ItemIn (1).lvl);
		Assert.Equal (0, Main_menu.PD.Inventory [0, 2]);
		Assert.Null (HangarScene.ItemIn (2));

		// station window 6: its button opens the repair tab; two damaged items repaired at once are both charged
		Put (4, 5, 1);
		// Slot 1 gets durability 5000, and slot 4 gets item 5 at durability 10000 and level 2,
		// giving two repair rows.
		Main_menu.PD.SetInventory (1, 1, 5000);
		Main_menu.PD.SetInventory (1, 4, 10000);
		Main_menu.PD.SetInventory (3, 4, 2);
		Main_menu.moneym = Main_menu.money = 10000;
		HangarScene.StationButton.onClick.Invoke ();
		Assert.True (HangarScene.Station.activeSelf && Main_menu.WinOpen [6]);
		BScript[] rows = GameObject.FindObjectsOfType<BScript> ();
		Assert.Equal (2, rows.Length);
		int cost = rows.Sum (r => r.cena);
		// Integer division per row: 1000·2/3 = 666 and 4000·2/3 = 2666, so the total is 3332.
		Assert.Equal (1000 * 2 / 3 + 4000 * 2 / 3, cost);
		// Chance = 50 − 2·5 + truncated AIValue(2), and the row's Kbasic2 text shows it followed
		// by "%".
		Assert.Equal (50 - 2 * 5 + (int)Main.AIValue (2), rows [0].Chance);
		Assert.Equal (rows [0].Chance + "%", rows [0].transform.parent.Find ("Kbasic2").GetComponent<Text> ().text);
		foreach (BScript r in rows) r.OnPointerClick (HangarScene.Pointer ());
		Engine.Run (1.5f);
		Host.Until (() => Main_menu.zalmoney == 0);
		Assert.Equal (10000 - cost, Main_menu.moneym);

		// upgrade tab: half the price per try; a failed try raises the pity buffer (46, 69, 92, 115: the
		// fourth try at the latest succeeds), success raises the item's level and drops the row
		Put (5, 4, 1);
		Main_menu.moneym = Main_menu.money = 100000;
		HangarScene.StationTabs [2].GetComponent<Toggle> ().isOn = true;
		BScript up = Action (2, 5);
		// Item 4 in slot 5: each try costs 10000/2 = 5000; for example, 3 tries leave 100000 −
		// 15000 = 85000.
		Assert.Equal (10000 / 2, up.cena);
		Assert.Equal (45 + (int)Main.AIValue (4), up.Chance);
		int tries = Try (up);
		Assert.Equal (100000 - tries * 5000, Main_menu.moneym);
		Assert.Equal (2, Main_menu.PD.Inventory [3, 5]);

		// recycle tab: 10 per level; a chance of 0 or less never succeeds, the row stays; success empties the item's slot
		Put (6, 4, 1);
		Main_menu.PD.SetInventory (3, 6, 12);
		Main_menu.moneym = Main_menu.money = 1000;
		HangarScene.StationTabs [3].GetComponent<Toggle> ().isOn = true;
		BScript lost = Action (3, 6), re = Action (3, 5);
		// At level 12 recycling costs 10·12 = 120, and the chance is 0 or less.
		Assert.Equal (120, lost.cena);
		Assert.True (lost.Chance <= 0);
		// The failed try is still charged (1000 − 120 = 880), the row survives, and Main.success
		// shows text 179.
		lost.OnPointerClick (HangarScene.Pointer ());
		Engine.Run (1.5f);
		Settle ();
		Assert.True (lost);
		Assert.Equal (Main_menu.PD.GetText (179), Main.success);
		Assert.Equal (880, Main_menu.moneym);
		// The recycle price follows slot 5's current level, 2 after the upgrade (so 20). Success
		// zeroes all four inventory rows of slot 5.
		Assert.Equal (10 * Main_menu.PD.Inventory [3, 5], re.cena);
		tries = Try (re);
		Assert.Equal (880 - tries * re.cena, Main_menu.moneym);
		Assert.Equal (new int[4], Enumerable.Range (0, 4).Select (r => Main_menu.PD.Inventory [r, 5]).ToArray ());
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	/// <summary>Which of StartHelp's hint windows (and the same arrows) show.</summary>
	static bool[] Hints ()
	{
		// Each arrow must be shown exactly when its window is, so one array describes both.
		bool[] okno = HangarScene.Help.okno.Select (o => o.activeSelf).ToArray ();
		Assert.Equal (okno, HangarScene.Help.sipka.Select (o => o.activeSelf).ToArray ());
		return okno;
	}

	[Fact]
	public void FirstHangarTutorialShowsItsHintsAdvancesAndIsSaved ()
	{
		// A new player: the menu turns state 0 into 4 with a starter ship, so the hangar shows no hint.
		string prefs = Host.NewRun ();
		// On a fresh save the menu stores state 4 under "eft" and puts item 1 in slot 101, so no
		// hint shows.
		HangarScene.Enter (prefs);
		Assert.Equal (4, Main_menu.FirstState);
		Assert.Equal (4, PlayerPrefs.GetInt ("eft", 0));
		Assert.Equal (1, Main_menu.PD.Inventory [0, 101]);
		Assert.Equal (new bool[4], Hints ());

		// A save at state 1 (nothing writes 1-3 now): the bag hint, then with the bag open the shop hint.
		prefs = Host.NewRun ();
		// Written to the file before Enter so that the run it starts reads state 1.
		Main_menu.SaveInt ("eft", 1, true);
		PlayerPrefs.Save ();
		HangarScene.Enter (prefs);
		Assert.Equal (1, Main_menu.FirstState);
		Assert.Equal (new[] { true, false, false, false }, Hints ());
		// Opening the bag moves the tutorial from hint 0 to hint 1.
		HangarScene.Open (22);
		HangarScene.Controller.GetComponent<AddInventory> ().ReadInventoryMultak ();
		Engine.Tick ();
		Assert.Equal (new[] { false, true, false, false }, Hints ());

		// buying item 1 gives state 2, equipping it in slot 101 gives 3, which is saved
		Main_menu.moneym = 1000;
		HangarScene.Open (21);
		Engine.Run (0.1f);
		HangarScene.DoubleClick (HangarScene.ShopRow (1));
		Settle ();
		Assert.Equal (2, Main_menu.FirstState);
		Assert.Equal (new[] { false, false, true, false }, Hints ());
		// Finds whichever bag slot the purchase filled with item 1 and double-clicks it to equip
		// it.
		HangarScene.DoubleClick (HangarScene.Slot (System.Array.IndexOf (Bag (), 1) + 1).gameObject);
		Assert.Equal (3, Main_menu.FirstState);
		Assert.Equal (new[] { false, false, false, true }, Hints ());
		// State 3 is written to PlayerPrefs right away, not only on exit.
		Assert.Equal (3, PlayerPrefs.GetInt ("eft", 0));
		Assert.Empty (UnityEngine.Debug.Exceptions);

		// the next start reads state 3 back; the battle button ends the tutorial
		Engine.Quit ();
		HangarScene.Enter (prefs);
		Assert.Equal (3, Main_menu.FirstState);
		Assert.Equal (new[] { false, false, false, true }, Hints ());
		// Pressing the first ship button sets state 4, saves it and hides every hint.
		HangarScene.ShipButtons [0].GetComponent<Button> ().onClick.Invoke ();
		Engine.Tick ();
		Assert.Equal (4, Main_menu.FirstState);
		Assert.Equal (new bool[4], Hints ());
		Assert.Equal (4, PlayerPrefs.GetInt ("eft", 0));
		Assert.Empty (UnityEngine.Debug.Exceptions);
	}

	static BScript Action (int typ, int slot)
	{
		// The station row for tab typ and bag slot slot, or null when there is no such row.
		return GameObject.FindObjectsOfType<BScript> ().FirstOrDefault (b => b.typ_progress == typ && b.ActionSlotButton == slot);
	}

	/// <summary>Clicks the row's action until it succeeds (its row is gone); returns the number of tries.</summary>
	static int Try (BScript action)
	{
		int tries = 0;
		// The row object is destroyed on success, and Unity's bool test on it then turns false.
		// The loop is capped at 4 tries, so if the row is still alive the Assert.False fails.
		while (action && tries < 4) {
			action.OnPointerClick (HangarScene.Pointer ());
			Engine.Run (1.2f);
			Settle ();
			tries++;
		}
		Assert.False (action);
		return tries;
	}
}
