/*
 * Builds and refreshes the item, workshop, job, quest, orbit and score-table lists of a game UI
 * from static state on Main_menu and Main and from Photon player properties, and applies inventory
 * purchases and upgrades. Most list methods first check a flag in Main_menu.WinOpen, and some also
 * compare a cached selector with its Main_menu counterpart. They then destroy the container's old
 * children, instantiate one prefab per matching entry, fill its named Text children and ask the
 * CreateItem component for an item visual. SetTooltip fills one of four tooltip panels and stores
 * its computed cena in Main_menu.shop_cena or inventory_cena, and BuyItemSelected later subtracts
 * shop_cena from Main_menu.zalmoney. The fields atacheditem, shopbutton and cena are shared by
 * many methods, so a method's result can depend on what an earlier call left there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// The class has no Unity message methods of its own, so nothing here runs unless one of its public
/// methods is called.
/// </summary>
public class AddContent : MonoBehaviour {
	/// <summary>
	/// Scratch reference reused by nearly every method: the prefab instance being filled, or the
	/// tooltip panel chosen in SetTooltip. Because it is a field and not a local, its value carries
	/// over from one call to the next.
	/// </summary>
	private GameObject atacheditem;
	/// <summary>
	/// Last shop number a list was built for. ReadContent compares it with Main_menu.cisloshopu,
	/// while ReadContentMultak stores Main_menu.cisloshopu plus Main_menu.CrossThis here, so the
	/// two methods overwrite each other's cached value.
	/// </summary>
	private int cisloshopu = 0;
	/// <summary>
	/// Last category value a list was built for. ReadContent and ReadContentMultak store
	/// Main_menu.shopbutton here, while RepairContent, UpgradeContent and RecycleContent store
	/// Main.repairbutton. Each of them skips its rebuild whenever the incoming value equals
	/// whatever the last of these methods left here.
	/// </summary>
	private int shopbutton = 0;
	/// <summary>
	/// Category for which ReadUpgradeMultak last built its list; compared with
	/// Main_menu.upgradebutton to decide whether to rebuild.
	/// </summary>
	private int upgradebutton = 0;
	/// <summary>
	/// Container found by name for the list being rebuilt; go2 is only used by TableContentTeam for
	/// its second container.
	/// </summary>
	private GameObject go;
	private GameObject go2;
	/// <summary>
	/// Value computed per row by the shop and workshop list methods; SetTooltip declares its own
	/// local of the same name instead.
	/// </summary>
	private int cena;
	/// <summary>
	/// Prefabs instantiated once per row by the list methods, alongside scene panels such as
	/// lootpanel and tablepanelscore that are shown or filled directly.
	/// </summary>
	public GameObject shoppanelPrefab;
	public GameObject lootpanel;
	public GameObject tablepanel;
	public GameObject achievpanel;
	public GameObject signpanel;
	public GameObject upgradepanel;
	public GameObject tablepanelRed;
	public GameObject tablepanelBlue;
	public GameObject tablepanelTB;
	public GameObject tablepanelscore;
	/// <summary>
	/// Tooltip panels that SetTooltip activates and fills, one per InvOrShop code 1 to 4, and that
	/// ClearTooltip hides.
	/// </summary>
	public GameObject TooltipInv;
	public GameObject TooltipShop;
	public GameObject TooltipShip;
	public GameObject TooltipUpgrade;
	/// <summary>
	/// Sprites indexed by sign number; ReadContentSign reads entries 0 through Main_menu.signnum,
	/// so the array needs at least signnum + 1 entries.
	/// </summary>
	public Sprite[] signs;


	/// <summary>
	/// Raises the level held in row 3 of Main_menu.PD.Inventory for slot Main_menu.upgrade_go by
	/// one. It then empties every row of slot Main_menu.inventory_slotnum, destroys
	/// Main_menu.inventory_go and saves.
	/// </summary>
	public void UpgradeButton() {
		// Row 3 of Inventory is the same value that is copied into DragHandler.lvl below, so the
		// stored level and the displayed object stay in step.
		int lvl = Main_menu.PD.Inventory[3,Main_menu.upgrade_go];
		lvl++;
		Main_menu.PD.SetInventory(3,Main_menu.upgrade_go,lvl);
		// Expects a scene object named Slot followed by the slot number. Find returns null when
		// none exists, and the .gameObject access on the same line would then throw.
		GameObject slot = GameObject.Find("Slot" + Main_menu.upgrade_go).gameObject;
		// Every child carrying a DragHandler gets the new level, so a visual item already sitting
		// in the slot reports the same level as the stored data.
		for (int i = 0; i < slot.transform.childCount; i++) {
			if (slot.transform.GetChild(i).GetComponent<DragHandler>()) {
				slot.transform.GetChild(i).GetComponent<DragHandler>().lvl = lvl;
			}
		}
		// Zero is written to item, durability, count and level of the other slot. A zero in row 0
		// is what the inventory scans in this class treat as an empty slot.
		Main_menu.PD.SetInventory(0,Main_menu.inventory_slotnum,0);
		Main_menu.PD.SetInventory(1,Main_menu.inventory_slotnum,0);
		Main_menu.PD.SetInventory(2,Main_menu.inventory_slotnum,0);
		Main_menu.PD.SetInventory(3,Main_menu.inventory_slotnum,0);
		DestroyObject(Main_menu.inventory_go);
		// The save runs after both changes, so the saved state includes the raised level as well
		// as the emptied slot.
		Main_menu.SaveAllLocall();
	}

	/// <summary>
	/// Rebuilds the list of inventory items that can still be levelled up in category
	/// Main_menu.upgradebutton. It runs only while Main_menu.WinOpen[6] is set, and only when the
	/// category differs from the cached upgradebutton or is 0.
	/// </summary>
	public void ReadUpgradeMultak() {
		if ((Main_menu.upgradebutton != upgradebutton)||(Main_menu.upgradebutton == 0)) {
			if (Main_menu.WinOpen[6]) {
				// A category of 0 is replaced with 1, so the first open shows category 1. Because
				// the outer test also passes on 0, this case rebuilds even if the cache already
				// matched.
				if (Main_menu.upgradebutton == 0) {
					Main_menu.upgradebutton = 1;
				}
				upgradebutton = Main_menu.upgradebutton;
				go = GameObject.Find("MultakUpgradeContainer");
				// Old rows are destroyed from the last child to the first. Unity delays the actual
				// destruction until after the current update loop, so the children still exist
				// while this loop runs.
				for (int i = (go.transform.childCount - 1); i >= 0; i--) {
					GameObject child = go.transform.GetChild(i).gameObject;
					DestroyObject(child);
				}
				GameObject priotyp = null;
				int prio = 0;
				// Scans inventory slots 1 to 18; slot 0 is never listed. A slot qualifies when row
				// 0 holds an item, its level in row 3 is below Main_menu.Maxlevel_items, and the
				// item's shop_type equals the chosen category.
				for (int i = 1; i < 19; i++) {
					if ((Main_menu.PD.Inventory[0,i] != 0)&&(Main_menu.PD.Inventory[3,i] < Main_menu.Maxlevel_items)&&(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type == Main_menu.upgradebutton)) {
						int itemid = Main_menu.PD.Inventory[0,i];
						atacheditem = null;
						atacheditem = (GameObject)Instantiate (upgradepanel, new Vector3(0,0,0), Quaternion.identity);
						if (atacheditem) {
							// prio counts the rows created so far, so the first one can be
							// remembered and given focus after the loop.
							prio++;
							if (prio == 1) {
								priotyp = atacheditem;
							}
							// ainum records the inventory slot index on the row's
							// AllFunctionButton.
							atacheditem.transform.GetComponent<AllFunctionButton>().ainum = i;
							atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[itemid].name);
							if ((Main_menu.item[itemid].shop_type == 1)||(Main_menu.item[itemid].shop_type == 2)) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(299)+":";
								// Stat shown for shop types 1 and 2: the mean of damage_min and
								// damage_max times speed, then times the current level for Kbasic1
								// and the next level for Kbasic12. For damage 10 to 20 and speed 2
								// the base is 15 × 2 = 30, so level 3 shows 90 and level 4 shows
								// 120.
								int dmg = (int)(((Main_menu.item[itemid].damage_min + Main_menu.item[itemid].damage_max)/2)*Main_menu.item[itemid].speed);
								int dmg2 = dmg;
								dmg *= (Main_menu.PD.Inventory[3,i]);
								dmg2 *= (Main_menu.PD.Inventory[3,i]+1);
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = dmg + " " + Main_menu.PD.GetText(300);
								atacheditem.transform.Find("Kbasic12").GetComponent<Text>().text = dmg2 + " " + Main_menu.PD.GetText(300);
							}
							if (Main_menu.item[itemid].shop_type == 3) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(301)+":";
								// The numbers are added before the percent sign is appended,
								// because the + chain is evaluated left to right. For example,
								// damage_min 5 at level 2 shows 7% now and 8% at the next level.
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = Main_menu.item[itemid].damage_min + Main_menu.PD.Inventory[3,i] + "%";
								atacheditem.transform.Find("Kbasic12").GetComponent<Text>().text = Main_menu.item[itemid].damage_min + (Main_menu.PD.Inventory[3,i]+1) + "%";
							}
							if (Main_menu.item[itemid].shop_type == 4) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(302)+":";
								// Shop type 4 multiplies damage_min by the level: damage_min 3
								// shows +6 at level 2 and +9 at level 3.
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "+" + (Main_menu.item[itemid].damage_min * Main_menu.PD.Inventory[3,i]) + " " + Main_menu.PD.GetText(307);
								atacheditem.transform.Find("Kbasic12").GetComponent<Text>().text = "+" + (Main_menu.item[itemid].damage_min * (Main_menu.PD.Inventory[3,i]+1)) + " " + Main_menu.PD.GetText(307);
							}
							atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(394)+":";
							// Kbasic2 shows the current level and Kbasic3 the level the item would
							// reach after upgrading.
							atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "" + Main_menu.PD.Inventory[3,i];
							atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(394)+":";
							atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = ""+(Main_menu.PD.Inventory[3,i]+1);
							// The item visual is created inside the row's child named Slot.
							CreateItem createItem = gameObject.GetComponent<CreateItem>();
							createItem.CreateObject(Main_menu.item[itemid].item_type,itemid,true,atacheditem.transform.Find("Slot").transform,0);
						}
					}
				}
				// Focus goes to the first created row, and WinsManager_6 keeps it as
				// first_selected. When nothing matched, priotyp stays null and both are left as
				// they were.
				if (priotyp) {
					EventSystem.current.SetSelectedGameObject(priotyp);
					GameObject.Find("WinsManager_6").GetComponent<WinManager>().first_selected = priotyp;
				}
			}
		}

	}

	/// <summary>
	/// Hides the tooltip for codes 1, 3 and 4. Code 2 and any other value change nothing.
	/// </summary>
	public void ClearTooltip(int InvOrShop) {
		if (InvOrShop == 1) {
			TooltipInv.SetActive(false);
		}
		if (InvOrShop == 3) {
			TooltipShip.SetActive(false);
		}
		if (InvOrShop == 4) {
			TooltipUpgrade.SetActive(false);
		}
	}

	/// <summary>
	/// Fills one tooltip panel for an item. InvOrShop picks the panel: 1 TooltipInv, 2 TooltipShop,
	/// 3 TooltipShip, 4 TooltipUpgrade. itemID indexes Main_menu.item, and durab, pocet and lvl are
	/// the instance values that are shown and fed into the cena calculation. Codes 1 and 3 exclude
	/// each other: showing one hides the other.
	/// </summary>
	public void SetTooltip(int InvOrShop, int itemID, int durab, int pocet, int lvl) {
		if (InvOrShop == 1) {
			atacheditem = TooltipInv;
			TooltipInv.SetActive(true);
			TooltipShip.SetActive(false);
			// SetAsLastSibling makes the inventory tooltip draw above the other children of its
			// parent.
			TooltipInv.GetComponent<RectTransform>().SetAsLastSibling();
		}
		if (InvOrShop == 2) {
			atacheditem = TooltipShop;
			TooltipShop.SetActive(true);
		}
		if (InvOrShop == 3) {
			atacheditem = TooltipShip;
			TooltipInv.SetActive(false);
			TooltipShip.SetActive(true);
		}
		if (InvOrShop == 4) {
			atacheditem = TooltipUpgrade;
			TooltipUpgrade.SetActive(true);
		}
		// atacheditem is a field, so for a code outside 1 to 4 it still holds whatever the last
		// method assigned, and that object would be filled here.
		if (atacheditem) {
			// The shop tooltip (code 2) keeps its name text as it is; every other code rewrites
			// the name, with or without a (Rare) prefix.
			if (InvOrShop != 2) {
				// For shop type 1, an even itemID gets the coloured (Rare) prefix; for shop types
				// 2 to 4, an odd itemID gets it; shop types 5 and up never do. So itemID 12 of
				// type 1 is tagged, while itemID 12 of type 3 is not.
				if (Main_menu.item[itemID].shop_type == 1) {
					if (((itemID % 2) == 0)) {
						atacheditem.transform.Find("Name").GetComponent<Text>().text = "<color=#ff00ffff>(Rare) " + Main_menu.DSC.GetTextName(Main_menu.item[itemID].name) + "</color>";
					}
					else {
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[itemID].name);
					}
				}
				if ((Main_menu.item[itemID].shop_type > 1)&&(Main_menu.item[itemID].shop_type < 5)) {
					if (((itemID % 2) == 0)) {
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[itemID].name);
					}
					else {
						atacheditem.transform.Find("Name").GetComponent<Text>().text = "<color=#ff00ffff>(Rare) " + Main_menu.DSC.GetTextName(Main_menu.item[itemID].name) + "</color>";
					}
				}
				if (Main_menu.item[itemID].shop_type >= 5) {
					atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[itemID].name);
				}
			}
			int cena = 0;
			// cena starts from avg_price plus item_avrg percent of it for the current shop,
			// rounded. For example, avg_price 200 with item_avrg 10 gives 200 + 2 × 10 = 220, and
			// a negative item_avrg lowers it in the same way.
			cena = (int)Mathf.Round(Main_menu.item[itemID].avg_price+((Main_menu.item[itemID].avg_price/100f)*Main_menu.item_avrg[Main_menu.cisloshopu,itemID]));
			// Stockable items are then scaled by pocet, and every item by lvl: with pocet 5 and
			// lvl 2, the 220 becomes 2200. A lvl of 0 makes the result 0.
			if (Main_menu.item[itemID].stockable) {
				cena*=pocet;
			}
			cena *= lvl;
			// Outside the shop, the value is scaled by remaining durability: durab 50 of
			// durability 100 turns 2200 into 1100. The shop tooltip skips this step and shows the
			// full value.
			if (InvOrShop != 2) {
				cena = (int)(cena*((1.0f/Main_menu.item[itemID].durability)*durab));
			}
			// The result is kept for later use. Code 2 writes Main_menu.shop_cena, which
			// BuyItemSelected subtracts from Main_menu.zalmoney, and code 1 writes
			// Main_menu.inventory_cena; codes 3 and 4 store nothing.
			if (InvOrShop == 2) {
				Main_menu.shop_cena = cena;
			}
			if (InvOrShop == 1) {
				Main_menu.inventory_cena = cena;
			}
			if ((Main_menu.item[itemID].shop_type == 1)||(Main_menu.item[itemID].shop_type == 2)) {
				// Same mean-damage-times-speed stat as in ReadUpgradeMultak, scaled here by lvl.
				// min and max are each scaled by lvl too, so damage 10 to 20 at lvl 3 reads 30 -
				// 60.
				int damP = (int)(((Main_menu.item[itemID].damage_min + Main_menu.item[itemID].damage_max)/2)*Main_menu.item[itemID].speed);
				damP *= lvl;
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(299);
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = damP + " " + Main_menu.PD.GetText(300);
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(314)+":";
				int min = Main_menu.item[itemID].damage_min * lvl;
				int max = Main_menu.item[itemID].damage_max * lvl;
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = min + " - " + max;
				// Rows 2 and 3 are the same for types 1 and 2. Row 4 shows durab for type 1, but
				// pocet with its own label for type 2.
				if (Main_menu.item[itemID].shop_type == 1) {
					atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = min + " - " + max;
					atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(319)+":";
					atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = ""+Main_menu.item[itemID].speed + " "+Main_menu.PD.GetText(317)+"/s";
					atacheditem.transform.Find("Basic4").GetComponent<Text>().text = Main_menu.PD.GetText(318)+":";
					atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "" + durab + " " + Main_menu.PD.GetText(317);
				}
				if (Main_menu.item[itemID].shop_type == 2) {
					atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = min + " - " + max;
					atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(319)+":";
					atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = ""+Main_menu.item[itemID].speed + " "+Main_menu.PD.GetText(317)+"/s";
					atacheditem.transform.Find("Basic4").GetComponent<Text>().text = Main_menu.PD.GetText(320)+":";
					atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "" + pocet + " " + Main_menu.PD.GetText(321);
				}
			}
			// Types 3 to 6 each set rows 1 to 4 themselves. Types 3 to 5 blank rows 3 and 4 so
			// that text from an earlier tooltip does not stay on the reused panel.
			if (Main_menu.item[itemID].shop_type == 3) {
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(301)+":";
				// Same left-to-right numeric addition as in ReadUpgradeMultak: damage_min plus
				// lvl, then the percent sign.
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = Main_menu.item[itemID].damage_min + lvl + "%";
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(322)+":";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = Main_menu.item[itemID].damage_max + " /s";
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "";
			}
			if (Main_menu.item[itemID].shop_type == 4) {
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(302)+":";
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "+"+(Main_menu.item[itemID].damage_min * lvl) + " " + Main_menu.PD.GetText(307);
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(318)+":";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "" + durab + " " + Main_menu.PD.GetText(323);
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "";
			}
			if (Main_menu.item[itemID].shop_type == 5) {
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(304)+":";
				// Shop type 5 shows damage_min × lvl and speed + lvl. damage_min 50 and speed 2 at
				// lvl 3 show 150 KWh and 5 KW/s.
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "" + (Main_menu.item[itemID].damage_min * lvl) + " KWh";
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(322)+":";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = (Main_menu.item[itemID].speed + lvl) + " KW/s";
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "";
			}
			if (Main_menu.item[itemID].shop_type == 6) {
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(305)+":";
				// Shop type 6 ignores lvl and durab. It shows the mean of damage_min and
				// damage_max, then each of them separately, then the consumable value.
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = ((Main_menu.item[itemID].damage_min + Main_menu.item[itemID].damage_max)/2) + " Km/h";
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(183)+":";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "" + Main_menu.item[itemID].damage_min + " Km/h";
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(184)+":";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "" + Main_menu.item[itemID].damage_max + " Km/h";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = Main_menu.PD.GetText(324)+":";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "" + Main_menu.item[itemID].consumable + " KWh";
			}
			// Every type except 7 gets a level row, but only outside the shop. At
			// Main_menu.Maxlevel_items, text 440 replaces the number.
			if (Main_menu.item[itemID].shop_type != 7) {
				if (InvOrShop != 2) {
					atacheditem.transform.Find("Basic6").GetComponent<Text>().text = Main_menu.PD.GetText(394)+":";
					if (lvl == Main_menu.Maxlevel_items) {
						atacheditem.transform.Find("Kbasic6").GetComponent<Text>().text = "" + Main_menu.PD.GetText(440);
					}
					else {
						atacheditem.transform.Find("Kbasic6").GetComponent<Text>().text = "" + lvl;
					}
				}
			}
			else {
				// Shop type 7 blanks all stat rows and then puts durab in row 4. When GetTextDesc
				// returns a non-empty description, that description goes into Basic1.
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = Main_menu.PD.GetText(318)+":";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = ""+durab;
				if (InvOrShop != 2) {
					atacheditem.transform.Find("Basic6").GetComponent<Text>().text = "";
					atacheditem.transform.Find("Kbasic6").GetComponent<Text>().text = "";
				}
				string itmtxtdesc = Main_menu.DSC.GetTextDesc(Main_menu.item[itemID].name);
				if (itmtxtdesc != "") {
					atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "" + itmtxtdesc;
				}
			}
			// The value row is written for every code except 2, formatting the cena computed above
			// through Main_menu.PD.Currency.
			if (InvOrShop != 2) {
				atacheditem.transform.Find("Basic7").GetComponent<Text>().text = Main_menu.PD.GetText(306)+":";
				atacheditem.transform.Find("Kbasic7").GetComponent<Text>().text = ""+Main_menu.PD.Currency(cena);
			}
			// Shop type 8 runs after the value row, so it overrides that row and all stat rows
			// written above, leaving only text 190 in Basic1.
			if (Main_menu.item[itemID].shop_type == 8) {
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic2").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Basic4").GetComponent<Text>().text = "";
				atacheditem.transform.Find("Kbasic4").GetComponent<Text>().text = "";
				if (InvOrShop != 2) {
					atacheditem.transform.Find("Basic6").GetComponent<Text>().text = "";
					atacheditem.transform.Find("Kbasic6").GetComponent<Text>().text = "";
					atacheditem.transform.Find("Basic7").GetComponent<Text>().text = "";
					atacheditem.transform.Find("Kbasic7").GetComponent<Text>().text = "";
				}
				atacheditem.transform.Find("Basic1").GetComponent<Text>().text = ""+Main_menu.PD.GetText(190);
			}
		}
	}




	/// <summary>
	/// Stores the chosen sign index in Main_menu.signselected, which ReadContentSign uses to decide
	/// which button gets focus. The byte cast keeps values 0 to 255 unchanged.
	/// </summary>
	public void SetSign(int num) {
		Debug.Log("Set sign" + num);
		Main_menu.signselected = (byte)num;
	}



	/// <summary>
	/// Marks Main_menu.WinOpen[31] as open and moves lootpanel to the last sibling position, which
	/// Unity UI draws on top of its siblings.
	/// </summary>
	public void BuyItemPanel() {
		Debug.Log("Set buy item");
		Main_menu.WinOpen[31] = true;
		lootpanel.SetActive(true);
		lootpanel.transform.SetAsLastSibling();
	}

	/// <summary>
	/// Puts a fresh copy of itemID into the first empty slot from 1 to 18, with the item's full
	/// durability, its cur_stock as count and level 1. When every slot is taken nothing is written,
	/// but the save still runs.
	/// </summary>
	public void SetItemToInventory(int itemID) {
		int inv_hole = 0;
		for (int i=1;i<19;i++) {
			if (Main_menu.PD.Inventory[0,i] == 0) {
				inv_hole = i;
				break;
			}
		}
		if (inv_hole != 0) {
			Main_menu.PD.SetInventory(0,inv_hole,itemID);
			Main_menu.PD.SetInventory(1,inv_hole,Main_menu.item[itemID].durability);
			Main_menu.PD.SetInventory(2,inv_hole,Main_menu.item[itemID].cur_stock);
			Main_menu.PD.SetInventory(3,inv_hole,1);
		}
		Main_menu.SaveAllLocall();
	}

	/// <summary>
	/// Moves the item shown by Main_menu.shop_go into the first empty slot and deducts
	/// Main_menu.shop_cena. That value is written by SetTooltip with code 2, so that call must have
	/// run for the same item first.
	/// </summary>
	public void BuyItemSelected() {
		int inv_hole = 0;
		for (int i=1;i<19;i++) {
			if (Main_menu.PD.Inventory[0,i] == 0) {
				inv_hole = i;
				break;
			}
		}
		// With a full inventory the method returns before anything is deducted.
		if (inv_hole == 0) {
			return;
		}
		Main_menu.zalmoney -= Main_menu.shop_cena;
		// Durability, count and level are copied from the DragHandler on the shop object rather
		// than from item defaults, so the bought item keeps the values its shop row carried.
		DragHandler itemtochange = Main_menu.shop_go.GetComponent<DragHandler>();
		Debug.Log(" Buy item:" + itemtochange.itemID + " in slot:" + inv_hole + "");
		Main_menu.PD.SetInventory(0,inv_hole,itemtochange.itemID);
		Main_menu.PD.SetInventory(1,inv_hole,itemtochange.durab);
		Main_menu.PD.SetInventory(2,inv_hole,itemtochange.pocet);
		Main_menu.PD.SetInventory(3,inv_hole,itemtochange.lvl);
		// The visual is created only when MultakInventoryContainer exists in the scene; otherwise
		// only the stored data changes.
		if (GameObject.Find("MultakInventoryContainer")) {
			GameObject go = GameObject.Find("MultakInventoryContainer").transform.Find("Slot"+inv_hole).gameObject;
			CreateItem createItem = GameObject.Find ("GameController").GetComponent<CreateItem>();
			createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0,inv_hole]].item_type,Main_menu.PD.Inventory[0,inv_hole],false,go.transform,inv_hole);
			// Without joystick input, focus goes to the new slot; with it, WinsManager_21
			// re-selects its own target instead.
			if (!Main_menu.isJoy) {
				EventSystem.current.SetSelectedGameObject(go);
			}
		}
		if (Main_menu.isJoy) {
			GameObject.Find("WinsManager_21").GetComponent<WinManager>().ReSelect();
		}
		// While FirstState is 1, owning item 1 in any of slots 1 to 18 moves it to 2, and slot 101
		// holding item 1 moves it to 3. When both hold, 3 wins because it is checked last.
		if (Main_menu.FirstHangar && Main_menu.FirstState == 1) {
			bool lod = false;
			for (int i = 1; i < 19; i++) {
				if (Main_menu.PD.Inventory[0,i] == 1) {
					lod = true;
				}
			}
			if (lod) {
				Main_menu.FirstState = 2;
			}
			if (Main_menu.PD.Inventory[0,101] == 1) {
				Main_menu.FirstState = 3;
			}
		}
	}

	/// <summary>
	/// Writes diagnostic values to the log: the number of quests 1 to 899 in state 1, the
	/// requirement reported for quest 800, and the quest linked to the item in slot 105.
	/// </summary>
	public void ZapisContent() {
		int activequests = 0;
		for (int i = 1; i <= 899; i++) {
			if (Main_menu.PD.Quest(i) == 1) {
				activequests++;
			}
		}
		Debug.Log(activequests);
		int itemcur = 0;
		int itemmax = 0;
		int itemnum = Main_menu.QuestRequirement(800,out itemcur, out itemmax);
		Debug.Log(itemcur+"/"+itemmax+" >"+itemnum);
		int questitem = Main_menu.item[Main_menu.PD.Inventory[0,105]].get_quest_item;
		Debug.Log(Main_menu.QuestFromItem(questitem));
	}

	/// <summary>
	/// Rebuilds the sign picker while Main_menu.WinOpen[28] is set, creating one button for each
	/// sign index from 0 to Main_menu.signnum inclusive.
	/// </summary>
	public void ReadContentSign() {
		if (Main_menu.WinOpen[28]) {
			go = GameObject.Find("SignContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			GameObject priotyp = null;
			for (int i=0;i<Main_menu.signnum+1;i++) {
				atacheditem = null;
				atacheditem = (GameObject)Instantiate (signpanel, new Vector3(0,0,0), Quaternion.identity);
				if (atacheditem) {
					// newi copies the loop counter so each click handler passes its own index.
					// Without the copy, every lambda would capture the single loop variable i,
					// whose value after the loop is signnum + 1.
					int newi = i;
					atacheditem.GetComponent<Button>().onClick.AddListener(()=> { SetSign(newi); } );
					atacheditem.transform.Find("Image").GetComponent<Image>().sprite = signs[i];
					// The button matching Main_menu.signselected receives focus. If no index
					// matches, priotyp is null, the selection is cleared and WinsManager_28 stores
					// null.
					if (i == Main_menu.signselected) {priotyp = atacheditem;}
				}
			}
			EventSystem.current.SetSelectedGameObject(priotyp);
			GameObject.Find("WinsManager_28").GetComponent<WinManager>().first_selected = priotyp;
		}
	}

	/// <summary>
	/// Rebuilds the 23 achievement rows while Main_menu.WinOpen[23] is set, and recomputes
	/// Main_menu.Achiev_points from scratch.
	/// </summary>
	public void ReadContentAchiev() {
		if (Main_menu.WinOpen[23]) {
			go = GameObject.Find("AchievContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			// Achiev_points is reset before the loop so repeated calls give the same total instead
			// of adding up. It ends as the sum of column 2 over the done entries; done rows worth
			// 10 and 25 give 35.
			Main_menu.Achiev_points = 0; 
			for (int i=0;i<23;i++) {
				atacheditem = null;
				atacheditem = (GameObject)Instantiate (achievpanel, new Vector3(0,0,0), Quaternion.identity);
				if (atacheditem) {
					// Columns 0 and 1 of achievs are text ids for name and description, and column
					// 2 is the value shown and added to the total. Unfinished entries are drawn
					// grey, with the description at half transparency (alpha 128).
					atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.PD.GetText(Main_menu.achievs[i,0],false);
					if (!Main_menu.achievs_done[i]) {
						atacheditem.transform.Find("Name").GetComponent<Text>().color = new Color32(120,120,120,255);
					}
					atacheditem.transform.Find("Description").GetComponent<Text>().text = Main_menu.PD.GetText(Main_menu.achievs[i,1],false);
					if (!Main_menu.achievs_done[i]) {
						atacheditem.transform.Find("Description").GetComponent<Text>().color = new Color32(120,120,120,128);
					}
					atacheditem.transform.Find("Value").GetComponent<Text>().text = ""+Main_menu.achievs[i,2];
					if (!Main_menu.achievs_done[i]) {
						atacheditem.transform.Find("Value").GetComponent<Text>().color = new Color32(120,120,120,255);
					}
					// The progress bar's max comes from AchievementController.AchievState for the
					// same index.
					atacheditem.transform.Find("Prevalue").GetComponent<AchievProggresScript>().max = AchievementController.AchievState(i);
					if (Main_menu.achievs_done[i]) {
						Main_menu.Achiev_points += Main_menu.achievs[i,2];
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the shop list for category Main_menu.shopbutton while Main_menu.WinOpen[21] is set.
	/// Only a change of shopbutton triggers it, so a different shop number with the same category
	/// keeps the old rows.
	/// </summary>
	public void ReadContentMultak() {
		if ((Main_menu.shopbutton != shopbutton) && (Main_menu.WinOpen[21])) {
			// The shop row used here is Main_menu.cisloshopu offset by Main_menu.CrossThis; it
			// indexes item_size, items and item_avrg below.
			cisloshopu = Main_menu.cisloshopu+Main_menu.CrossThis;
			shopbutton = Main_menu.shopbutton;
			go = GameObject.Find("MultakShopContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			GameObject priotyp = null;
			int prio = 0;
			// Slots 1 to item_size of that shop are scanned. A zero entry in items is skipped, and
			// only items whose shop_type equals the category get a row.
			for (int i=1;i<Main_menu.item_size[cisloshopu]+1;i++) {
				if ((Main_menu.items[cisloshopu,i] != 0) && (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == Main_menu.shopbutton)) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (shoppanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						prio++;
						if(prio == 1) {
							priotyp = atacheditem;
						}
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[Main_menu.items[cisloshopu,i]].name);
						// Shop cena is avg_price plus item_avrg percent, rounded, then multiplied
						// by cur_stock for stockable items and by rank. avg_price 100 with
						// item_avrg -20, stockable with cur_stock 3 and rank 2, gives 80 × 3 × 2 =
						// 480.
						cena = (int)Mathf.Round(Main_menu.item[Main_menu.items[cisloshopu,i]].avg_price+((Main_menu.item[Main_menu.items[cisloshopu,i]].avg_price/100f)*Main_menu.item_avrg[cisloshopu,Main_menu.items[cisloshopu,i]]));
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].stockable) {
							cena*=Main_menu.item[Main_menu.items[cisloshopu,i]].cur_stock;
						}
						cena *= Main_menu.item[Main_menu.items[cisloshopu,i]].rank;
						if ((Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 1)||(Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 2)) {
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(299)+":";
							// Rows here scale the stat formulas by the item's rank, where
							// SetTooltip scales the same formulas by the lvl passed to it.
							int damP = (int)(((Main_menu.item[Main_menu.items[cisloshopu,i]].damage_min + Main_menu.item[Main_menu.items[cisloshopu,i]].damage_max)/2)*Main_menu.item[Main_menu.items[cisloshopu,i]].speed);
							damP *= Main_menu.item[Main_menu.items[cisloshopu,i]].rank;
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = damP + " " + Main_menu.PD.GetText(300);
						}
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 3) {
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(301)+":";
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = Main_menu.item[Main_menu.items[cisloshopu,i]].damage_min+Main_menu.item[Main_menu.items[cisloshopu,i]].rank+"%";
						}
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 4) {
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(302)+":";
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "+"+(Main_menu.item[Main_menu.items[cisloshopu,i]].damage_min * Main_menu.item[Main_menu.items[cisloshopu,i]].rank) + " " + Main_menu.PD.GetText(307);
						}
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 5) {
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(304)+":";
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "" + (Main_menu.item[Main_menu.items[cisloshopu,i]].damage_min * Main_menu.item[Main_menu.items[cisloshopu,i]].rank) + " KWh";
						}
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type == 6) {
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(305)+":";
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = (((Main_menu.item[Main_menu.items[cisloshopu,i]].damage_min + Main_menu.item[Main_menu.items[cisloshopu,i]].damage_max)/2)) + " Km/h";
						}
						// Type 7 rows carry no level. Both stat rows are blanked, and the
						// description, if there is one, goes into Basic1 at font size 23.
						if (Main_menu.item[Main_menu.items[cisloshopu,i]].shop_type != 7) {
							atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(394)+":";
							atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = ""+Main_menu.item[Main_menu.items[cisloshopu,i]].rank;
						}
						else {
							atacheditem.transform.Find("Basic2").GetComponent<Text>().text = "";
							atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "";
							atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "";
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "";
							string itmtxtdesc = Main_menu.DSC.GetTextDesc(Main_menu.item[Main_menu.items[cisloshopu,i]].name);
							if (itmtxtdesc != "") {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "" + itmtxtdesc;
								atacheditem.transform.Find("Basic1").GetComponent<Text>().fontSize = 23;
							}
						}
						atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(306)+":";
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.Currency(cena);
						// The unformatted cena is also stored on the price text's CenaScript, next
						// to the currency string.
						atacheditem.transform.Find("Kbasic3").GetComponent<CenaScript>().cena = cena;
						CreateItem createItem = gameObject.GetComponent<CreateItem>();
						createItem.CreateObject(Main_menu.item[Main_menu.items[cisloshopu,i]].item_type,Main_menu.items[cisloshopu,i],true,atacheditem.transform.Find("Slot").transform,0);
					}
				}
			}
			// The first row gets focus and is kept as WinsManager_21's first_selected; an empty
			// list leaves both unchanged.
			if (priotyp) {
				EventSystem.current.SetSelectedGameObject(priotyp);
				GameObject.Find("WinsManager_21").GetComponent<WinManager>().first_selected = priotyp;
			}
		}
	}

	/// <summary>
	/// Rebuilds the plain shop list from PanelPrefab when either the shop number or the category
	/// differs from the cached values and Main_menu.WinOpen[1] is set. The cache is written only
	/// inside the window check, so a change made while the window is closed is still picked up once
	/// it opens.
	/// </summary>
	public void ReadContent(GameObject PanelPrefab) {
		if (((cisloshopu != Main_menu.cisloshopu) || Main_menu.shopbutton != shopbutton)) {
			if (Main_menu.WinOpen[1]) {
				cisloshopu = Main_menu.cisloshopu;
				shopbutton = Main_menu.shopbutton;
				go = GameObject.Find("ShopContainer");
				for (int i = (go.transform.childCount - 1); i >= 0; i--) {
					GameObject child = go.transform.GetChild(i).gameObject;
					DestroyObject(child);
				}
				// Bounds and lookups use Main_menu.cisloshopu, which equals the cached cisloshopu
				// after the assignment above.
				for (int i=1;i<Main_menu.item_size[Main_menu.cisloshopu]+1;i++) {
					if ((Main_menu.items[cisloshopu,i] != 0) && (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == Main_menu.shopbutton)) {
						atacheditem = null;
						atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
						if (atacheditem) {
							atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].name);
							// Same cena formula as ReadContentMultak, but on Main_menu.cisloshopu
							// without the CrossThis offset.
							cena = (int)Mathf.Round(Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].avg_price+((Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].avg_price/100f)*Main_menu.item_avrg[Main_menu.cisloshopu,Main_menu.items[Main_menu.cisloshopu,i]]));
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].stockable) {
								cena*=Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].cur_stock;
							}
							cena *= Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank;
							if ((Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 1)||(Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 2)) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(199)+":";
								int damP = (int)(((Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_min + Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_max)/2)*Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].speed);
								damP *= Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank;
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = damP + " " + Main_menu.PD.GetText(300);
							}
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 3) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(301)+":";
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_min+Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank+"%";
							}
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 4) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(302)+":";
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_min * Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank) + " " + Main_menu.PD.GetText(303);
							}
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 5) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(304)+":";
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "" + (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_min * Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank) + " KWh";
							}
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type == 6) {
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(305)+":";
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = (((Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_min + Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].damage_max)/2)) + " Km/h";
							}
							if (Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].shop_type != 7) {
								atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(394)+":";
								atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = ""+Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].rank;
							}
							else {
								atacheditem.transform.Find("Basic2").GetComponent<Text>().text = "";
								atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = "";
								atacheditem.transform.Find("Kbasic1").GetComponent<Text>().text = "";
								atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "";
								string itmtxtdesc = Main_menu.DSC.GetTextDesc(Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].name);
								if (itmtxtdesc != "") {
									atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "" + itmtxtdesc;
									atacheditem.transform.Find("Basic1").GetComponent<Text>().fontSize = 23; 
								}
							}
							atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(191)+":";
							atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.Currency(cena);
							// A row whose cena exceeds Main_menu.money shows the NoBuy image and a
							// red price. Only the image is switched off in the else branch, since
							// every row is a fresh instance.
							if (cena > Main_menu.money) {
								atacheditem.transform.Find("NoBuy").GetComponent<Image>().enabled = true;
								atacheditem.transform.Find("Kbasic3").GetComponent<Text>().color = Color.red;
							} 
							else {
								atacheditem.transform.Find("NoBuy").GetComponent<Image>().enabled = false;
							}
							CreateItem createItem = gameObject.GetComponent<CreateItem>();
							createItem.CreateObject(Main_menu.item[Main_menu.items[Main_menu.cisloshopu,i]].item_type,Main_menu.items[Main_menu.cisloshopu,i],true,atacheditem.transform.Find("Slot").transform,0);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lists every damaged inventory item, meaning its durability in row 1 is below the item's
	/// durability. It runs while Main_menu.WinOpen[6] is set and Main.repairbutton differs from the
	/// cached shopbutton.
	/// </summary>
	public void RepairContent(GameObject PanelPrefab) {
		if ((Main.repairbutton != shopbutton)&&(Main_menu.WinOpen[6])) {
			shopbutton = Main.repairbutton;
			go = GameObject.Find("RepairContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			// Slots 1 up to Main_menu.inventory_size - 1 are scanned; slot 0 is skipped.
			for (int i=1;i<Main_menu.inventory_size;i++) {
				if ((Main_menu.PD.Inventory[0,i] != 0) && (Main_menu.item[Main_menu.PD.Inventory[0,i]].durability > Main_menu.PD.Inventory[1,i])) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						// cena is the missing share of durability times avg_price, then times the
						// level, then divided by 3 with integer division. Durability 100, current
						// 40, avg_price 500 and level 2 give 0.6 × 500 = 300, then 600, then 200.
						float dif = 1.0f-((float)Main_menu.PD.Inventory[1,i]/Main_menu.item[Main_menu.PD.Inventory[0,i]].durability);
						cena = (int)Mathf.Round(Main_menu.item[Main_menu.PD.Inventory[0,i]].avg_price*dif);
						cena *= Main_menu.PD.Inventory[3,i];
						cena /= 3;
						BScript bscr = atacheditem.transform.Find("Button").GetComponent<BScript>();
						bscr.ActionSlotButton = (byte)i;
						bscr.ProgressTime = Main_menu.PD.Inventory[3,i];
						// Chance starts at 50, drops 5 per level and adds Main.AIValue(2). Level 2
						// gives 40 plus that term, and level 10 gives 0 plus it; the same 2 is
						// stored as AINumber.
						bscr.Chance = (int)(50 - (Main_menu.PD.Inventory[3,i]*5) + Main.AIValue(2));
						bscr.AINumber = 2;
						bscr.cena = cena;
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[Main_menu.PD.Inventory[0,i]].name);
						atacheditem.transform.Find("Basic1").GetComponent<Text>().text = "" + Main_menu.PD.Inventory[1,i] + " " + Main_menu.PD.GetText(308) + " " + Main_menu.item[Main_menu.PD.Inventory[0,i]].durability;
						atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(309)+":"; 
						atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = bscr.Chance + "%";
						atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(310)+":"; 
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.Currency(cena);
						// An unaffordable row hides its Button and colours the price red.
						if (cena > Main_menu.money) {
							atacheditem.transform.Find("Button").gameObject.SetActive(false);
							atacheditem.transform.Find("Kbasic3").GetComponent<Text>().color = Color.red;
						}
						CreateItem createItem = gameObject.GetComponent<CreateItem>();
						// CreateObject receives the inventory slot index i here, where the shop
						// lists pass 0.
						createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0,i]].item_type,Main_menu.PD.Inventory[0,i],false,atacheditem.transform.Find("Slot").transform,i,true);
					}
				}
			}
		}
	}


	/// <summary>
	/// Uses the same RepairContainer and shopbutton cache as RepairContent and RecycleContent. It
	/// lists fully repaired items of shop type 1, 3, 4 or 5, that is, items whose row 1 equals the
	/// item's durability.
	/// </summary>
	public void UpgradeContent(GameObject PanelPrefab) {
		if ((Main.repairbutton != shopbutton)&&(Main_menu.WinOpen[6])) {
			shopbutton = Main.repairbutton;
			go = GameObject.Find("RepairContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			for (int i=1;i<Main_menu.inventory_size;i++) {
				if ((Main_menu.PD.Inventory[0,i] != 0) && 
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].durability == Main_menu.PD.Inventory[1,i])) {
				if ((Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type == 1)||
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type == 3)||
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type == 4)||
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type == 5)) {
						atacheditem = null;
						atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
						if (atacheditem) {
							// cena is half of avg_price, regardless of level or durability.
							cena = Main_menu.item[Main_menu.PD.Inventory[0,i]].avg_price/2;
							BScript bscr = atacheditem.transform.Find("Button").GetComponent<BScript>();
							bscr.ActionSlotButton = (byte)i;
							bscr.ProgressTime = Main_menu.PD.Inventory[3,i];
							// Same chance formula as in RepairContent, with Main.AIValue(4); level
							// 3 gives 35 plus that term.
							bscr.Chance = (int)(50 - (Main_menu.PD.Inventory[3,i]*5) + Main.AIValue(4));
							bscr.AINumber = 4;
							bscr.cena = cena;
							atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[Main_menu.PD.Inventory[0,i]].name);
							atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(394)+": " + Main_menu.PD.Inventory[3,i];
							atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(309)+":"; 
							atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = (50 - (Main_menu.PD.Inventory[3,i]*5))+"%";
							atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(311)+":"; 
							atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.Currency(cena);
							if (cena > Main_menu.money) {
								atacheditem.transform.Find("Button").gameObject.SetActive(false);
								atacheditem.transform.Find("Kbasic3").GetComponent<Text>().color = Color.red;
							}
							CreateItem createItem = gameObject.GetComponent<CreateItem>();
							createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0,i]].item_type,Main_menu.PD.Inventory[0,i],false,atacheditem.transform.Find("Slot").transform,i,true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lists every inventory item of shop type 1 to 6 regardless of its durability, using the same
	/// container and cache as the two methods above.
	/// </summary>
	public void RecycleContent(GameObject PanelPrefab) {
		if ((Main.repairbutton != shopbutton)&&(Main_menu.WinOpen[6])) {
			shopbutton = Main.repairbutton;
			go = GameObject.Find("RepairContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			for (int i=1;i<Main_menu.inventory_size;i++) {
				if ((Main_menu.PD.Inventory[0,i] != 0) && 
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type >= 1) &&
					(Main_menu.item[Main_menu.PD.Inventory[0,i]].shop_type <= 6)) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						// cena is ten per level, so level 4 costs 40.
						cena = Main_menu.PD.Inventory[3,i] * 10;
						BScript bscr = atacheditem.transform.Find("Button").GetComponent<BScript>();
						bscr.ActionSlotButton = (byte)i;
						bscr.ProgressTime = Main_menu.PD.Inventory[3,i];
						bscr.Chance = (int)(50 - (Main_menu.PD.Inventory[3,i]*5) + Main.AIValue(5));
						bscr.AINumber = 5;
						bscr.cena = cena;
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(Main_menu.item[Main_menu.PD.Inventory[0,i]].name);
						atacheditem.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetText(394)+": " + Main_menu.PD.Inventory[3,i];
						atacheditem.transform.Find("Basic2").GetComponent<Text>().text = Main_menu.PD.GetText(309)+":"; 
						atacheditem.transform.Find("Kbasic2").GetComponent<Text>().text = (50 - (Main_menu.PD.Inventory[3,i]*5))+"%";
						atacheditem.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetText(312)+":"; 
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.Currency(cena);
						if (cena > Main_menu.money) {
							atacheditem.transform.Find("Button").gameObject.SetActive(false);
							atacheditem.transform.Find("Kbasic3").GetComponent<Text>().color = Color.red;
						}
						CreateItem createItem = gameObject.GetComponent<CreateItem>();
						createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0,i]].item_type,Main_menu.PD.Inventory[0,i],false,atacheditem.transform.Find("Slot").transform,i,true);
					}
				}
			}
		}
	}

	/// <summary>
	/// While Main_menu.WinOpen[7] is set, loads two dialogues in turn, Jobs_Astero as job type 1
	/// and Jobs_Spaceway as type 2, and creates one row per dialogue choice.
	/// </summary>
	public void JobsContent(GameObject PanelPrefab) {
		if (Main_menu.WinOpen[7]) {
			go = GameObject.Find("JobsContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			for (int i= 1; i < 3; i++) {
				if (i == 1) {
					Main_menu.dialogueLoaded = Main_menu.PD.LoadDialogue("Jobs_Astero");
				}
				if (i == 2) {
					Main_menu.dialogueLoaded = Main_menu.PD.LoadDialogue("Jobs_Spaceway");
				}
				// ExecuteDialogue runs only after a successful load; the choice loop below reads
				// choicesCount, choicesText and loadedDialogueText from Main_menu.PD.
				if (Main_menu.dialogueLoaded) {
					Main_menu.PD.ExecuteDialogue();
				}
				// Choices are numbered from 1 for cislojobu, while choicesText is read at j - 1.
				for (int j=1;j<Main_menu.PD.choicesCount+1;j++) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						BJobsScript bscr = atacheditem.transform.Find("Button").GetComponent<BJobsScript>();
						bscr.typjobu = i;
						bscr.cislojobu = j;
						if (i == 2) {
							// Type 2 rows are tinted red; a disabled choice below overrides the
							// tint with grey.
							atacheditem.GetComponent<Image>().color = Color.red; 
						}
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.PD.loadedDialogueText;
						// A choice text containing four dots hides the row's button and greys the
						// row, so that choice cannot be picked.
						if (Main_menu.PD.choicesText[j-1].Contains("....")) {
							atacheditem.transform.Find("Button").gameObject.SetActive(false);
							atacheditem.GetComponent<Image>().color = Color.gray; 
						}
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.PD.choicesText[j-1]; 
					}
				}
			}
		}
	}



	/// <summary>
	/// While Main_menu.WinOpen[8] is set, lists quest ids 800 to 898 whose state is 1 or 2. The
	/// quest id itself is used to look up the name and the description.
	/// </summary>
	public void QuestsContent(GameObject PanelPrefab) {
		if (Main_menu.WinOpen[8]) {
			go = GameObject.Find("QuestsContainer");
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			for (int i= 800; i < 899; i++) {
				if ((Main_menu.PD.Quest(i) == 1)||(Main_menu.PD.Quest(i) == 2)) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.DSC.GetTextName(i);
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = Main_menu.DSC.GetTextDesc(i); 
						// State 1 rows show the required item's name with the current and target
						// counts from QuestRequirement. State 2 rows show text 313 in green.
						if (Main_menu.PD.Quest(i) == 1) {
							int itemcur = 0;
							int itemmax = 0;
							int itemnum = Main_menu.QuestRequirement(i,out itemcur,out itemmax);
							atacheditem.transform.Find("Need").GetComponent<Text>().text = Main_menu.DSC.GetText(Main_menu.item[itemnum].name) + ": " + itemcur + " / " + itemmax;
						}
						if (Main_menu.PD.Quest(i) == 2) {
							atacheditem.transform.Find("Need").GetComponent<Text>().text = Main_menu.PD.GetText(313);
							atacheditem.transform.Find("Need").GetComponent<Text>().color = Color.green;
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Shows lootpanel and creates a visual in Slot1 to Slot4 of LootContainer for each non-zero
	/// entry in row 0 of Main_menu.Loot. Empty entries leave their slot as it is, and no old
	/// children are removed here.
	/// </summary>
	public void LootContent() {
		lootpanel.SetActive(true);
		go = GameObject.Find("LootContainer");
		for (int i=0;i<4;i++) {
			if (Main_menu.Loot[0,i] != 0) {
				atacheditem = go.transform.Find("Slot"+(i+1)).gameObject;
				CreateItem createItem = gameObject.GetComponent<CreateItem>();
				createItem.CreateObject(Main_menu.item[Main_menu.Loot[0,i]].item_type,Main_menu.Loot[0,i],false,atacheditem.transform,i+1,false,true);
			}
		}
	}

	/// <summary>
	/// Lists jump targets from the JumpList object that lie more than 1000 units from
	/// Main.main_ship. NameNum is read at the same index as jumpObjects, so it needs at least as
	/// many entries.
	/// </summary>
	public void OrbitContent(GameObject PanelPrefab) {
		GameObject[] jumpL = GameObject.Find("JumpList").GetComponent<JumpLists>().jumpObjects;
		int[] namesNum = GameObject.Find("JumpList").GetComponent<JumpLists>().NameNum;
		go = GameObject.Find("OrbitContainer");
		// When OrbitContainer is absent, nothing is cleared or listed.
		if (go) {
			for (int i = (go.transform.childCount - 1); i >= 0; i--) {
				GameObject child = go.transform.GetChild(i).gameObject;
				DestroyObject(child);
			}
			for (int i= 0; i < jumpL.Length; i++) {
				// The distance is truncated to whole units before it is compared with 1000.
				int dist = (int)Vector3.Distance(jumpL[i].transform.position,Main.main_ship.position);
				if (dist > 1000) {
					atacheditem = null;
					atacheditem = (GameObject)Instantiate (PanelPrefab, new Vector3(0,0,0), Quaternion.identity);
					if (atacheditem) {
						string met = " m";
						// Every listed distance is above 1000, so it is shown in whole kilometres
						// by integer division; 2999 shows as 2 Km.
						if (dist > 1000) {
							dist/=1000;
							met = " Km";
						}
						string txt = string.Empty;
						// NameNum values 3 and 5 give a title; any other value leaves the title
						// empty.
						if (namesNum[i] == 3) {txt = "Station";}
						if (namesNum[i] == 5) {txt = "Jump Gate";}
						atacheditem.transform.Find("Title").GetComponent<Text>().text = txt;
						atacheditem.transform.Find("Name").GetComponent<Text>().text = jumpL[i].name;
						atacheditem.transform.Find("Kbasic3").GetComponent<Text>().text = ""+dist+met;
						atacheditem.transform.Find("Button").GetComponent<GoToOrbitSelect>().jumpobj = jumpL[i];
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the free-for-all score table from the Photon players followed by every AickaNet
	/// object. It ranks entries by kills × 100 + assists × 10 − deaths and sets
	/// Main_menu.bestplayer and bestasist.
	/// </summary>
	public void TableContent() {
		go = GameObject.Find("PlayersContainer");
		// Parallel arrays with room for 16 entries. Indexes below PhotonNetwork.playerList.Length
		// are players and the rest are AickaNet objects, which the later checks use to tell them
		// apart.
		string[] sortedNames = new string[16];
		byte[] sortedRank = new byte[16];
		byte[] sortedKills = new byte[16];
		byte[] sortedAssists = new byte[16];
		byte[] sortedDeaths = new byte[16];
		int numplayers = 0;
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
			sortedNames[numplayers] = PhotonNetwork.playerList[i].name;
			// Custom properties are unboxed with a (byte) cast, which in C# only succeeds when the
			// stored value is a byte.
			sortedRank[numplayers] = (byte)PhotonNetwork.playerList[i].customProperties["Rank"];
			sortedKills[numplayers] = (byte)PhotonNetwork.playerList[i].customProperties["Kills"];
			sortedAssists[numplayers] = (byte)PhotonNetwork.playerList[i].customProperties["Asist"];
			sortedDeaths[numplayers] = (byte)PhotonNetwork.playerList[i].customProperties["Death"];
			numplayers++;
		}
		// Every active AickaNet in the scene is appended after the players.
		AickaNet[] objects=FindObjectsOfType(typeof(AickaNet)) as AickaNet[];
    	foreach(AickaNet aiNet in objects){
			sortedNames[numplayers] = aiNet.NetName;
			sortedRank[numplayers] = aiNet.rank;
			sortedKills[numplayers] = aiNet.kills;
			sortedAssists[numplayers] = aiNet.assist;
			sortedDeaths[numplayers] = aiNet.deaths;
			numplayers++;
		}
		// Old rows are removed only after all entries have been gathered.
		for (int i = (go.transform.childCount - 1); i >= 0; i--) {
			GameObject child = go.transform.GetChild(i).gameObject;
			DestroyObject(child);
		}
		int[] bestguy = new int[] {-1,-1};
		// ranking holds pairs of entry index and score, sorted by score from high to low. The 17th
		// row gives the shift below room to move row 15 down without leaving the array.
		int[,] ranking = new int[17,2];//table,type Kill-Death
		for (int i = 0; i < 16; i++) {
			ranking[i,0] = 0;
			// Empty rows start at score -100 with index 0, so any real score of -100 or more is
			// inserted ahead of them.
			ranking[i,1] = -100;
		}
		for (int i = 0; i < numplayers; i++) { //tri neziny
			// Example score: 2 kills, 1 assist and 3 deaths give 200 + 10 − 3 = 207.
			int bestguyscore = sortedKills[i]*100 + sortedAssists[i]*10 - sortedDeaths[i];
			// bestguy tracks the entry with the most assists. The strict < keeps the earliest
			// entry on a tie, and the -1 start lets the first entry claim it even with zero
			// assists.
			if (bestguy[1] < sortedAssists[i]) {bestguy[1] = sortedAssists[i]; bestguy[0] = i;}
			for (int j = 0; j < 16; j++) {
				// The first row whose score is less than or equal to the new one is taken and the
				// rows below shift down, so a later entry with an equal score ranks above an
				// earlier one. Scores 207, 150 and 207, in that order, end ranked as entries 2, 0,
				// 1.
				if (ranking[j,1] <= bestguyscore) {
					for (int k = 15; k > j - 1; k--) { //odsun nizsie dole tak aby bolo miesto
						ranking[k+1,0] = ranking[k,0];
						ranking[k+1,1] = ranking[k,1];
					}
					ranking[j,0] = i;
					ranking[j,1] = bestguyscore;
					break;
				}
			}
		}
		//achiev best guy
		if (Main_menu.game_state == 7) {
			// Only at game_state 7: the local player becomes best player if the top entry is a
			// Photon player with their ID, a positive score and at least one kill. The index check
			// keeps AickaNet entries out of playerList, and if the top entry is someone else,
			// bestplayer keeps its previous value.
			if ((ranking[0,0] < PhotonNetwork.playerList.Length)&&(PhotonNetwork.playerList[ranking[0,0]].ID == PhotonNetwork.player.ID)) {
				int score = (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Kills"]*100 + (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Asist"]*10 - (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Death"];
				if ((score > 0)&&((byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Kills"] != 0)) {
					Main_menu.bestplayer = true;
				}
				else {
					Main_menu.bestplayer = false;
				}
			}
			// Best assist needs at least one assist among all entries. With zero assists
			// everywhere, bestasist keeps its previous value.
			if (bestguy[1] > 0) {
				if ((bestguy[0] < PhotonNetwork.playerList.Length)&&(PhotonNetwork.playerList[bestguy[0]].ID == PhotonNetwork.player.ID)) {
					Main_menu.bestasist = true;
				}
				else {
					Main_menu.bestasist = false;
				}
			}
		}
		else {
			Main_menu.bestplayer = false;
			Main_menu.bestasist = false;
		}
		// Rows are created in rank order, and the local player's row is drawn in yellow.
		for (int i = 0; i < numplayers; i++) {
			int j = ranking[i,0];
			atacheditem = null;
			atacheditem = (GameObject)Instantiate (tablepanel, new Vector3(0,0,0), Quaternion.identity);
				if (atacheditem) {
					atacheditem.transform.Find("Num").GetComponent<Text>().text = "#"+(i+1);
					atacheditem.transform.Find("Name").GetComponent<Text>().text = sortedNames[j];
					atacheditem.transform.Find("Image").GetComponent<Ranks>().SetFlag(sortedRank[j]);
					atacheditem.transform.Find("Kills").GetComponent<Text>().text = sortedKills[j].ToString();
					atacheditem.transform.Find("Deaths").GetComponent<Text>().text = sortedDeaths[j].ToString();
					atacheditem.transform.Find("Asists").GetComponent<Text>().text = sortedAssists[j].ToString();
					if ((j < PhotonNetwork.playerList.Length)&&(PhotonNetwork.playerList[j].ID == PhotonNetwork.player.ID)) {
						atacheditem.transform.Find("Num").GetComponent<Text>().color = Color.yellow;
						atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.yellow;
						atacheditem.transform.Find("Kills").GetComponent<Text>().color = Color.yellow;
						atacheditem.transform.Find("Deaths").GetComponent<Text>().color = Color.yellow;
						atacheditem.transform.Find("Asists").GetComponent<Text>().color = Color.yellow;
					}
				}
		}
	}

	/// <summary>
	/// Team version of the table: it reads room scores ScoreB and ScoreR and ranks Photon players
	/// only. Each row uses tablepanelBlue or tablepanelRed according to the player's Team property.
	/// </summary>
	public void TableContentTeam() {
		byte BScore = (byte)PhotonNetwork.room.customProperties["ScoreB"];
		byte RScore = (byte)PhotonNetwork.room.customProperties["ScoreR"];
		// winTeam ends as 1 when ScoreB is higher, 2 when ScoreR is higher and 0 on a tie. The tie
		// check runs last and overrides the 2 set in the else branch.
		if (BScore > RScore) {
			Main_menu.winTeam = 1;
		}
		else {
			Main_menu.winTeam = 2;
		}
		if (BScore == RScore) {
			Main_menu.winTeam = 0;
		}
		tablepanelscore.transform.Find("ScoreB").GetComponent<Text>().text = BScore.ToString();
		tablepanelscore.transform.Find("ScoreR").GetComponent<Text>().text = RScore.ToString();
		// Winner text appears only at game_state 7 with unequal scores; in every other case both
		// labels are blanked.
		if (Main_menu.game_state == 7 && BScore != RScore) {
			if (BScore > RScore) {
				tablepanelscore.transform.Find("RedWin").GetComponent<Text>().text = "";
				tablepanelscore.transform.Find("BlueWin").GetComponent<Text>().text = Main_menu.PD.GetText(420);
			}
			else {
				tablepanelscore.transform.Find("RedWin").GetComponent<Text>().text = Main_menu.PD.GetText(421);
				tablepanelscore.transform.Find("BlueWin").GetComponent<Text>().text = "";
			}
		}
		else {
			tablepanelscore.transform.Find("RedWin").GetComponent<Text>().text = "";
			tablepanelscore.transform.Find("BlueWin").GetComponent<Text>().text = "";
		}


		go = GameObject.Find("PlayersContainerRed");
		go2 = GameObject.Find("PlayersContainerBlue");
		for (int i = (go.transform.childCount - 1); i >= 0; i--) {
			GameObject child = go.transform.GetChild(i).gameObject;
			DestroyObject(child);
		}
		for (int i = (go2.transform.childCount - 1); i >= 0; i--) {
			GameObject child = go2.transform.GetChild(i).gameObject;
			DestroyObject(child);
		}
		int[] bestguy = new int[] {-1,-1};
		int[,] ranking = new int[17,2];//table,type Kill-Death
		for (int i = 0; i < 16; i++) {
			ranking[i,0] = 0;
			ranking[i,1] = -100;
		}
		// Same insertion ranking as TableContent, reading kills, assists and deaths straight from
		// each player's custom properties.
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++) { //tri neziny
			int bestguyscore = (byte)PhotonNetwork.playerList[i].customProperties["Kills"]*100 + (byte)PhotonNetwork.playerList[i].customProperties["Asist"]*10 - (byte)PhotonNetwork.playerList[i].customProperties["Death"];
			if (bestguy[1] < (byte)PhotonNetwork.playerList[i].customProperties["Asist"]) {bestguy[1] = (byte)PhotonNetwork.playerList[i].customProperties["Asist"]; bestguy[0] = i;}
			for (int j = 0; j < 16; j++) {
				if (ranking[j,1] <= bestguyscore) {
					for (int k = 15; k > j - 1; k--) { //odsun nizsie dole tak aby bolo miesto
						ranking[k+1,0] = ranking[k,0];
						ranking[k+1,1] = ranking[k,1];
					}
					ranking[j,0] = i;
					ranking[j,1] = bestguyscore;
					break;
				}
			}
		}
		//achiev best guy
		if (Main_menu.game_state == 7) {
			// Best-player and best-assist flags follow the same rules as in TableContent, with
			// every ranked index taken as a playerList index.
			if (PhotonNetwork.playerList[ranking[0,0]].ID == PhotonNetwork.player.ID) {
				int score = (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Kills"]*100 + (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Asist"]*10 - (byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Death"];
				if ((score > 0)&&((byte)PhotonNetwork.playerList[ranking[0,0]].customProperties["Kills"] != 0)) {
					Main_menu.bestplayer = true;
				}
				else {
					Main_menu.bestplayer = false;
				}
			}
			if (bestguy[1] > 0) {
				if (PhotonNetwork.playerList[bestguy[0]].ID == PhotonNetwork.player.ID) {
					Main_menu.bestasist = true;
				}
				else {
					Main_menu.bestasist = false;
				}
			}
		}
		else {
			Main_menu.bestplayer = false;
			Main_menu.bestasist = false;
		}
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
			int j = ranking[i,0];
			atacheditem = null;
			// Team 1 uses the blue panel and team 2 the red one. Any other value leaves
			// atacheditem null, and that player gets no row.
			byte typpl = (byte)PhotonNetwork.playerList[j].customProperties["Team"];
			if (typpl == 1) {
				atacheditem = (GameObject)Instantiate (tablepanelBlue, new Vector3(0,0,0), Quaternion.identity);
			}
			if (typpl == 2) {
				atacheditem = (GameObject)Instantiate (tablepanelRed, new Vector3(0,0,0), Quaternion.identity);
			}
			if (atacheditem) {
				atacheditem.transform.Find("Num").GetComponent<Text>().text = "#"+(i+1);
				atacheditem.transform.Find("Name").GetComponent<Text>().text = PhotonNetwork.playerList[j].name;
				atacheditem.transform.Find("Image").GetComponent<Ranks>().SetFlag((byte)PhotonNetwork.playerList[j].customProperties["Rank"]);
				atacheditem.transform.Find("Kills").GetComponent<Text>().text = PhotonNetwork.playerList[j].customProperties["Kills"].ToString();
				atacheditem.transform.Find("Deaths").GetComponent<Text>().text = PhotonNetwork.playerList[j].customProperties["Death"].ToString();
				atacheditem.transform.Find("Asists").GetComponent<Text>().text = PhotonNetwork.playerList[j].customProperties["Asist"].ToString();
				// The local player's row is cyan on team 1 and magenta on team 2.
				if (PhotonNetwork.playerList[j].ID == PhotonNetwork.player.ID) {
					if (typpl == 1) {atacheditem.transform.Find("Num").GetComponent<Text>().color = Color.cyan;
					atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.cyan;
					atacheditem.transform.Find("Kills").GetComponent<Text>().color = Color.cyan;
					atacheditem.transform.Find("Deaths").GetComponent<Text>().color = Color.cyan;
					atacheditem.transform.Find("Asists").GetComponent<Text>().color = Color.cyan;}
					if (typpl == 2) {atacheditem.transform.Find("Num").GetComponent<Text>().color = Color.magenta;
					atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.magenta;
					atacheditem.transform.Find("Kills").GetComponent<Text>().color = Color.magenta;
					atacheditem.transform.Find("Deaths").GetComponent<Text>().color = Color.magenta;
					atacheditem.transform.Find("Asists").GetComponent<Text>().color = Color.magenta;}
				}
			}
		}
	}

	/// <summary>
	/// Lists every Photon player with name and rank text, coloured blue for team 1 and red for team
	/// 2, with cyan or magenta for the local player. Other team values keep the prefab's colours.
	/// </summary>
	public void TableContentTB() {
		go = GameObject.Find("PlayersContainerTB");
		for (int i = (go.transform.childCount - 1); i >= 0; i--) {
			GameObject child = go.transform.GetChild(i).gameObject;
			DestroyObject(child);
		}
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
			atacheditem = null;
			atacheditem = (GameObject)Instantiate (tablepanelTB, new Vector3(0,0,0), Quaternion.identity);
			if (atacheditem) {
				atacheditem.transform.Find("Name").GetComponent<Text>().text = PhotonNetwork.playerList[i].name;
				atacheditem.transform.Find("Rank").GetComponent<Text>().text = Main_menu.PD.GetText(240) + " " + (byte)PhotonNetwork.playerList[i].customProperties["Rank"];
				if ((byte)PhotonNetwork.playerList[i].customProperties["Team"] == 1) {
					atacheditem.transform.Find("Rank").GetComponent<Text>().color = Color.blue;
					atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.blue;
					if (PhotonNetwork.playerList[i].ID == PhotonNetwork.player.ID) {
						atacheditem.transform.Find("Rank").GetComponent<Text>().color = Color.cyan;
						atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.cyan;
					}
				}
				if ((byte)PhotonNetwork.playerList[i].customProperties["Team"] == 2) {
					atacheditem.transform.Find("Rank").GetComponent<Text>().color = Color.red;
					atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.red;
					if (PhotonNetwork.playerList[i].ID == PhotonNetwork.player.ID) {
						atacheditem.transform.Find("Rank").GetComponent<Text>().color = Color.magenta;
						atacheditem.transform.Find("Name").GetComponent<Text>().color = Color.magenta;
					}
				}

			}
		}
	}

}
