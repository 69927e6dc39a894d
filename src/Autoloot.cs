/*
 * While Main.AutoLoot is set, drains the shared Main_menu.Loot table into the player's items, one
 * entry every 0.7 seconds from the end, adding a received line to Main.addtext and emptying the
 * matching UI slot. Entries tied to a quest count toward that quest instead and set its state to 2
 * once the requirement is met. The object deactivates itself when the table is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Autoloot : MonoBehaviour {

AudioSource audioDrop;

	void Start () {
		AudioSource[] audio = GetComponents<AudioSource>(); 
        audioDrop = audio[0];
	}
	
	void OnEnable(){
		if(Main.AutoLoot)
			StartCoroutine("GetLoot");
	}
	
	IEnumerator GetLoot () {
		yield return new WaitForSeconds (0.7f);
		if(Main_menu.Loot_size > 0){	
		

			// Each entry is a column: row 0 is the item id and row 2 the amount; the newest entry
			// sits at Loot_size - 1.
			int que = Main_menu.QuestFromItem(Main_menu.Loot[0, Main_menu.Loot_size - 1]);
			if(que != 0){
				int cur = 0;
				int req = 0;
				int iid = Main_menu.QuestRequirement(que, out cur, out req);
				// Quest loot is not granted once the requirement is already met, yet the entry is
				// still removed below.
				if(cur < req){
				cur += Main_menu.Loot[2, Main_menu.Loot_size - 1];	
				Main.addtext_proggress = Main_menu.DSC.GetText(Main_menu.item[iid].name) + ": " + cur + " / " + req;
				Main_menu.PD.Item (iid, Main_menu.PD.Item(iid) + Main_menu.Loot[2, Main_menu.Loot_size - 1]);
				audioDrop.Play();
				Main.addtext = Main.addtext + "You recieved " ;
					Main.addtext += "<color=#FFAE00FF>";
					Main.addtext += Main_menu.DSC.GetText(Main_menu.item[iid].name);
					Main.addtext += "</color>";
					if(cur >= req){
					Main_menu.PD.Quest (que, 2);
					}
				}
			}else{
			Main_menu.PD.Item (Main_menu.Loot[0, Main_menu.Loot_size - 1], Main_menu.PD.Item(Main_menu.Loot[0, Main_menu.Loot_size - 1]) + Main_menu.Loot[2, Main_menu.Loot_size - 1]);
			audioDrop.Play();
			Main.addtext = Main.addtext + "<color=#FFFFFF99>" + "You recieved " + Main_menu.Loot[2, Main_menu.Loot_size - 1] ;
			Main.addtext += "</color>";
			Main.addtext += " <color=#FFFFFFEE>";
			Main.addtext += Main_menu.DSC.GetText(Main_menu.item[Main_menu.Loot[0, Main_menu.Loot_size - 1]].name) ;
			Main.addtext += "</color>";
			}
			// Slot names are one-based, so entry Loot_size - 1 matches "Slot" + Loot_size.
			GameObject go = GameObject.Find("LootContainer").transform.Find("Slot" + (Main_menu.Loot_size)).gameObject;
				for (int i = (go.transform.childCount -1); i >= 0; i--)
				{
						Destroy(go.transform.GetChild(i).gameObject);
				}
			Main_menu.Loot[0, (Main_menu.Loot_size - 1)] = 0;
			Main_menu.Loot_size--;
			// Restarting the coroutine keeps the 0.7 second gap between entries.
			StartCoroutine ("GetLoot");
		}else{
			// No further run starts until OnEnable fires again.
			gameObject.SetActive(false);
		}
	}
}
