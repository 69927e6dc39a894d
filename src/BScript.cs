/*
 * Drives timed actions from an action-bar button. A click, or key 3 without Shift, starts a
 * progress bar at once for the inventory actions (types 1 to 3), while scan, mining, jump and
 * hacking (4, 5, 8, 7, 9) only set Main.rocket and start later through Progress. StartProgress
 * fills the bar, rolls against Chance with a carried-over bonus and on success applies the type's
 * effect, fills Main_menu.Loot or sends a Photon RPC. Types 11 to 13 have no bar: Update reacts to
 * Main_menu.StartAkcie using the item in inventory slot 105.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BScript : MonoBehaviour, IPointerClickHandler{

public int typ_progress;
/// <summary>
/// Inventory column the inventory actions work on; Progress also copies it to Main.ActionSlot.
/// </summary>
public byte ActionSlotButton;
public GameObject ProgressAction;
Image im;
/// <summary>
/// Fill fraction of the running bar, from 0 to 1; the loops below declare their own i, which hides
/// this one.
/// </summary>
float i;
/// <summary>
/// The progress bar instance; it is destroyed when a roll ends.
/// </summary>
GameObject atacheditem;
public int Chance;
public int cena;
public float ProgressTime = 1;
public byte AINumber;
AchievementController achivcontroll;

/// <summary>
/// Chance carried across tries; it resets to 0 on success and drops by 100 once it passes 100.
/// </summary>
int chancebuffer;

	void Start(){
		achivcontroll = GameObject.Find("GameController").GetComponent<AchievementController>();
	}
	
IEnumerator StartProgress(){
	yield return new WaitForSeconds (0.01f);
	// A scan, mining or hack (types 4, 5, 7 and 9) whose lock is gone ends at once as a failed try.
	bool lockGone = typ_progress > 3 && typ_progress != 8 && !Main.zamerany_obj;
	if(i < 1 && !lockGone){
	// The fill grows by ProgressTime per second, so 1 takes about a second, 0.5 about two and 2
	// about half a second.
	i += Time.deltaTime*ProgressTime;
	im.fillAmount = i;
	StartCoroutine ("StartProgress");
	}else{
		// The price is charged on every try, whether it succeeds or fails.
		if(cena != 0){
		Main_menu.zalmoney -= cena;
		}
		// Integer Range excludes the upper bound, so rolls run from 1 to 99.
		int ran = Random.Range(1,100);
		// With Chance 30 the buffer reads 30 on the first try, then 45 and 60 after failures,
		// since later steps add only half of Chance.
		if(chancebuffer >= Chance){
			chancebuffer += Chance/2;
		}else{
			chancebuffer += Chance;
		}
		
		// A lost lock forces failure even when the roll would pass.
		if(ran <= chancebuffer && !lockGone){ //uspesny
			chancebuffer = 0;
		if(typ_progress == 1){
		Main_menu.PD.SetInventory(1, ActionSlotButton, Main_menu.item[Main_menu.PD.Inventory[0, ActionSlotButton]].durability);
		}
		if(typ_progress == 2){
		// Row 3 holds the level; an upgrade raises it by one, as the upgrade tool does.
		Main_menu.PD.SetInventory(3, ActionSlotButton, Main_menu.PD.Inventory[3, ActionSlotButton] + 1);
		}
		if(typ_progress == 3){
		// A recycled item leaves its slot: all four rows (id, durability, count, level) are cleared.
		for(int r = 0; r < 4; r++) Main_menu.PD.SetInventory(r, ActionSlotButton, 0);
		}
		if(typ_progress == 5){
		Main.minning = false;
		AAAProcessing ap = Main.zamerany_obj.GetComponent<AAAProcessing>();
			
						int rand = 0;
						int iddrop = 0;
						int valuedrop = 0;
						// Each drop rolls on its own, so one run can add several entries or none.
						// An asteroid no scan has marked active halves each chance and gives 1
						// unit.
						for(int i = 0; i < ap.drop.Length; i++){
						rand = Random.Range(1, 100);
						int chance = ap.drop[i].chance;
						if(!ap.isActive){
							chance = chance/2;
						}
						// The comparison is strict, so a chance of 50 passes on rolls 1 to 49.
						if(rand < chance){
							//prida do loot 1 item / 2 snizka / 3 ratio
							iddrop = ap.drop[i].item_id;
							
							// The amount is 1..value: the upper bound is exclusive, hence the +1.
							valuedrop = Random.Range(1,ap.drop[i].value+1);
							if(!ap.isActive){
								valuedrop = 1;
							}

							Main_menu.Loot[0, Main_menu.Loot_size] = iddrop;
							Main_menu.Loot[1, Main_menu.Loot_size] = Main_menu.item[iddrop].durability;
							Main_menu.Loot[2, Main_menu.Loot_size] = valuedrop;
							Main_menu.Loot[3, Main_menu.Loot_size] = Main_menu.item[iddrop].rank;
							Main_menu.Loot_size++;
						}
						
						}
						
						
							// The mining tool in slot 106 may name a quest item; one unit of that
							// item joins the loot while the quest is still short.
							int qit = Main_menu.item[Main_menu.PD.Inventory[0, 106]].get_quest_item;
							if(qit != 0){
								int que = Main_menu.QuestFromItem(qit);
								if(que != 0){
									int cur = 0;
									int req = 0;
									Main_menu.QuestRequirement(que, out cur, out req);
									if(cur < req){
										cur++;
										Main_menu.Loot[0, Main_menu.Loot_size] = qit;
										Main_menu.Loot[1, Main_menu.Loot_size] = Main_menu.item[qit].durability;
										Main_menu.Loot[2, Main_menu.Loot_size] = 1;
										Main_menu.Loot[3, Main_menu.Loot_size] = Main_menu.item[qit].rank;
										Main_menu.Loot_size++;
									}
								}
							}
						
		}
		if(typ_progress == 4){
		Main.scanning = false;
		string drops = string.Empty;
		string drops_1 = string.Empty;
		AAAProcessing ap = Main.zamerany_obj.GetComponent<AAAProcessing>();
		
		
		// Mining reads this flag for full chances and amounts.
		ap.isActive = true;
		
			// Only the first two drop entries reach the marker text.
			for(int i = 0; i < ap.drop.Length; i++){
				if(i == 0){
					drops = Main_menu.DSC.GetText(Main_menu.item[ap.drop[i].item_id].name);
					drops = ap.drop[i].chance + "% " + drops;
				}
				if(i == 1){
					drops_1 = Main_menu.DSC.GetText(Main_menu.item[ap.drop[i].item_id].name);
					drops_1 = ap.drop[i].chance + "% " + drops_1;
				}
			}
			
			Main.zamerany_obj.GetComponent<AddMarker>().SetDesc(drops, drops_1);
			
			// Here the scanner in slot 105 decides the quest, and the id returned by
			// QuestRequirement is what gets added.
			int qit = Main_menu.item[Main_menu.PD.Inventory[0, 105]].get_quest_item;
			if(qit != 0){
				int que = Main_menu.QuestFromItem(qit);
				if(que != 0){
					int cur = 0;
					int req = 0;
					int iid = Main_menu.QuestRequirement(que, out cur, out req);
					if(cur < req){
						Main_menu.Loot[0, Main_menu.Loot_size] = iid;
						Main_menu.Loot[1, Main_menu.Loot_size] = Main_menu.item[iid].durability;
						Main_menu.Loot[2, Main_menu.Loot_size] = 1;
						Main_menu.Loot[3, Main_menu.Loot_size] = Main_menu.item[iid].rank;
						Main_menu.Loot_size++;
					}
				}
			}
			
			
		}
		if(typ_progress == 7){
			Main_menu.STAT_TurretsHacked++;
			achivcontroll.Achievements();
			Main.hacking = false;
			// Every client is told the turret was hacked, with this player's view id, player id
			// and team.
			Main.zamerany_obj.GetComponent<PhotonView>().RPC("turrethack", PhotonTargets.All, Main_menu.viewID, PhotonNetwork.player.ID, Main_menu.myTeam);
		}
		
		if(typ_progress == 9){
			Main_menu.STAT_EnemyHacked++;
			achivcontroll.Achievements();
			Main.hacking = false;
			int ownerid = Main.zamerany_obj.GetComponent<PhotonView>().owner.ID;
			Main.zamerany_obj.GetComponent<PhotonView>().RPC("hack", PhotonTargets.All, PhotonNetwork.player.ID, ownerid);
		}
		
		if(typ_progress == 8){
			Main.jumping = false;
			Main.playfx = 7;
			// The equipped item's damage_max sets how far the jump goes.
			Main.jump_distance = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_max;
		}
		
		Main.success = Main_menu.PD.GetText(178);
			Main.succes_color = Color.green;
		// Only the inventory actions remove the button's parent; the ship action buttons stay for
		// the next use.
		if(typ_progress < 4){
		Destroy(transform.parent.gameObject);
		}
		// AI experience is only given on success.
		Main.AddAIExp(AINumber, 1);
		
		if(typ_progress > 3 && Main_menu.Loot_size > 0){
			Main.isloot = true;
		}
		}else{
			// Each ship action clears its busy flag on failure as well.
			if(typ_progress == 4){
			Main.scanning = false;
			}
			if(typ_progress == 5){
			Main.minning = false;
			}
			if(typ_progress == 7){
			Main.hacking = false;
			}
			if(typ_progress == 8){
			Main.jumping = false;
			}
			if(typ_progress == 9){
			Main.hacking = false;
			}
			Main.success = Main_menu.PD.GetText(179); //neuspech
			Main.succes_color = Color.red;
		}
		// Example: Chance 80 fails at 80, then rises to 120 and is cut to 20.
		if(chancebuffer > 100){
			chancebuffer = chancebuffer - 100;
		}
		
		
		// The result text takes the bar's position before the bar is destroyed.
		Main.succes_position = atacheditem.transform.localPosition;
		Destroy(atacheditem);
	}
}

/// <summary>
/// For ship actions, sets duration and chance from the equipped item's damage_min plus the AI
/// bonus, and returns without a bar when no target is locked or it has the wrong tag; types 1 to 3
/// keep their Inspector values.
/// </summary>
public void Progress(){

	if(typ_progress == 7){
		if(Main.zamerany_obj){
			if(Main.zamerany_obj.tag == "Turets"){
				ProgressTime = 0.5f;
				// Example: damage_min 40 and AIValue 12.7 give 52, since the cast truncates.
				Chance = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_min + (int)Main.AIValue(AINumber);
			}else{
				return;
			}
		}else{
			return;
		}
	}
	
	if(typ_progress == 8){
		ProgressTime = 2;
		Chance = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_min + (int)Main.AIValue(AINumber);
		Main.playfx = 6;
	}
	
	if(typ_progress == 9){
		if(Main.zamerany_obj){
			if(Main.zamerany_obj.tag == "MainShip"){
				ProgressTime = 0.5f;
				Chance = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_min + (int)Main.AIValue(AINumber);
			}else{
				return;
			}
		}else{
			return;
		}
	}

	if(typ_progress == 4){
		if(Main.zamerany_obj){
			if(Main.zamerany_obj.tag == "Asteroid"){
				ProgressTime = 0.5f;
				Chance = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_min + (int)Main.AIValue(AINumber);
			}else{
			return;
			}
		}else{
		return;
		}
	}
	
	if(typ_progress == 5){
		if(Main.zamerany_obj){
			if(Main.zamerany_obj.tag == "Asteroid"){
				ProgressTime = 0.5f;
				Chance = Main_menu.item[Main_menu.PD.Inventory[0, 106]].damage_min + (int)Main.AIValue(AINumber);
			}else{
			return;
			}
		}else{
		return;
		}
	}
	
	// Types 11 to 13 and 18 show no bar.
	if(typ_progress == 18 || (typ_progress > 10 && typ_progress < 14)){
//nic
	}else{
		
	// A bar still running is replaced, as a second one would share i and im.
	if(atacheditem){ StopCoroutine("StartProgress"); Destroy(atacheditem); }
	Main.ActionSlot = ActionSlotButton;
	atacheditem = (GameObject) Instantiate(ProgressAction, new Vector3(0, 0, 0), Quaternion.identity);
	
	// Reset before the coroutine starts so the new bar fills from empty.
	i = 0;
	atacheditem.transform.SetParent(GameObject.Find("Canvas").transform, false);
	// The bar appears where the PreProgress object sits.
	atacheditem.transform.localPosition = GameObject.Find("PreProgress").transform.localPosition;
	
		Text progname = atacheditem.transform.Find("Text_name").GetComponent<Text>();
		if(typ_progress == 1){
		progname.text = Main_menu.PD.GetText(173); 
		}
		if(typ_progress == 2){
		progname.text = Main_menu.PD.GetText(174); 
		}
		if(typ_progress == 3){
		progname.text = Main_menu.PD.GetText(175);
		}
		if(typ_progress == 4){
		progname.text = Main_menu.PD.GetText(176);
		}
		if(typ_progress == 5){
		progname.text = Main_menu.PD.GetText(177); 
		}
		if(typ_progress == 7){
		progname.text = Main_menu.PD.GetText(282);
		}
		if(typ_progress == 8){
		progname.text = Main_menu.PD.GetText(283);
		}
		if(typ_progress == 9){
		progname.text = Main_menu.PD.GetText(284);
		}
		im = atacheditem.transform.Find("prog").GetComponent<Image>();
		
		im.fillAmount = 0;
		StartCoroutine("StartProgress");
	}
}
	
	/// <summary>
	/// Ship actions only set Main.rocket, 6 for mining and 5 for the rest, and wait for Progress;
	/// inventory actions start their bar at once.
	/// </summary>
	void spracujclick(){
		if(typ_progress == 4){ //scan
		Main.rocket = 5;
		}
		if(typ_progress == 7){
		Main.rocket = 5;
		}
		if(typ_progress == 8){
		Main.rocket = 5;
		}
		if(typ_progress == 9){
		Main.rocket = 5;
		}
		if(typ_progress == 5){ //minning
		Main.rocket = 6;
		}
		if(typ_progress < 4){
		Progress();
		}
	}

public void OnPointerClick (PointerEventData eventData){
	spracujclick();
}


void Update () {
	// Every enabled instance below type 11 reacts to the same key press.
	if(!Main_menu.chatopen && typ_progress < 11){
		if(!Input.GetKey(KeyCode.LeftShift)){
			if(Input.GetKeyDown (KeyCode.Alpha3)){
				spracujclick();
			}
		}
	}
	
	if(typ_progress > 10){
		if(typ_progress == 11){
			if(Main_menu.StartAkcie){
				// Row 1 of slot 105 is the equipped item's durability, and it must be above 0.
				if(Main_menu.PD.Inventory[1, 105] > 0){
					// This type costs no durability.
					Main_menu.INCArmor = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_max;
					Main_menu.Startblik = true;
				}
			Main_menu.StartAkcie = false;
			}
		}
		
		if(typ_progress == 12){
			if(Main_menu.StartAkcie){
				if(Main_menu.PD.Inventory[1, 105] > 0){
					if(Main_menu.PD.Inventory[0, 109] > 0){
						// The shield refill costs one durability point, and only when slot 109
						// holds an item and the shield is below 100; the flash shows even without
						// a refill.
						if(Main.gui_shield < 100){
							Main_menu.PD.SetInventory(1, 105, Main_menu.PD.Inventory[1, 105] - 1);
							Main.gui_shield = 100;
						}
					}
					Main_menu.Startblik = true;
				}
			Main_menu.StartAkcie = false;
			}
		}
	
		if(typ_progress == 13){
			if(Main_menu.StartAkcie){
				if(Main_menu.PD.Inventory[1, 105] > 0){
				Main_menu.PD.SetInventory(1, 105, Main_menu.PD.Inventory[1, 105] - 1);
				Main_menu.improvetarget = Main_menu.item[Main_menu.PD.Inventory[0, 105]].damage_max;
				Main_menu.Startblik = true;
				}
				Main_menu.StartAkcie = false;
			}
		}
	}
}

}
