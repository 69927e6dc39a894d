/*
 * Handles two panel features: buying a batch of loot rewards, and opening or closing named panels.
 * GetReward charges loot points and starts nextreward. Each run of nextreward shows one rolled
 * reward, applies it to Main_menu counters or the inventory, waits, and starts itself again until
 * the batch is used up, then saves through HangarScript. TogglePanel flips a panel, maps its name
 * to a window number, and keeps Main_menu.inwin, Main_menu.WinOpen and some toggle selections in
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TogglePanelButton : MonoBehaviour
{
	int win;
	public void GetReward(int ButNum)
	{
		int cnt = 0;
		int cost = 0;
		 // Buttons 1, 2 and 3 buy 5, 7 or 10 rewards for 10, 50 or 100 loot points. Any other
		 // value costs nothing and gives count 0; the coroutine still runs once with no reward
		 // type matching, then saves.
		 if(ButNum == 1){cnt = 5;cost = 10;}
		 if(ButNum == 2){cnt = 7;cost = 50;}
		 if(ButNum == 3){cnt = 10;cost = 100;}
		 
		 Main_menu.p_lootpoints -= cost;
		 
		 // zalcount keeps the batch size so that each reward can be numbered.
		 zalcount = cnt;
		 
		 AudioSource[] audioSources = GetComponents<AudioSource>();
		// Needs at least four AudioSource components: index 1 plays for item drops and index 3 for
		// coin drops.
		audioDropfork = audioSources[1]; audioDrop = audioSources[3];
		
		 fade.SetActive(true);
		 fade.transform.SetAsLastSibling();
		 StartCoroutine(nextreward(ButNum,cnt));
		}
		 
		public Text reward_text; 
		public GameObject imgslot;
		public Text number_text;
		public GameObject RewardWin;
		public GameObject fade;
		AudioSource audioDrop;
		AudioSource audioDropfork;
		int zalcount;
		 IEnumerator nextreward(int but,int count)
		{
		 RewardWin.SetActive(true);
		 RewardWin.transform.SetAsLastSibling();
		 // Shows the place in the batch: with 7 rewards and 5 left, it shows 3.
		 number_text.text = (zalcount-count+1).ToString();
		 
		 int typ = 0;
		 // ran is 1 to 99. For button 1, types 3, 1, 2 and 4 cover 9, 44, 44 and 2 of those
		 // values. For button 3, types 3, 1, 2, 4 and 5 cover 17, 35, 35, 8 and 4.
		 int ran = UnityEngine.Random.Range(1,100);
		 if(but == 1) //1-som 0.55-zlato 0.35luk 0.1+0.8-lan
		 {
		 	if(ran >= 10 && ran < 54){typ = 1;} //som
			if(ran >= 54 && ran < 98){typ = 2;} //zlato
			if(ran >= 1 && ran < 10){typ = 3;} //luk
			if(ran >= 98 && ran <= 99){typ = 4;} //lan
		 }
		  if(but == 2) //1-som 0.4-zlato 0.4luk  0.2+0.3-lan
		 {
		 if(ran >= 13 && ran < 53){typ = 1;}
		 if(ran >= 53 && ran < 93){typ = 2;}
		 if(ran >= 1 && ran < 13){typ = 3;}
		 if(ran >= 93 && ran < 98){typ = 4;}
		 if(ran >= 98 && ran <= 99){typ = 5;}
		 }
		  if(but == 3) //1-som 0.35-zlato 0.35luk  0.3+0.4-lan
		 {
		 if(ran >= 18 && ran < 53){typ = 1;}
		 if(ran >= 53 && ran < 88){typ = 2;}
		 if(ran >= 1 && ran < 18){typ = 3;}
		 if(ran >= 88 && ran < 96){typ = 4;}
		 if(ran >= 96 && ran <= 99){typ = 5;}
		 }
		 
		 // Children are removed from the last index down, which clears the previous reward's icon.
		 for(int k= imgslot.transform.childCount -1; k>=0;k--)
		 {
		  DestroyObject(imgslot.transform.GetChild(k).gameObject);
		 }
		 
		 if(typ == 1)
		 { 
		  // Experience scales with level: at p_levelm 2 the range is 1 to 59.
		  ran = UnityEngine.Random.Range(1,20*(Main_menu.p_levelm+1));
		  Main_menu.p_expm_buffer += ran;
		  reward_text.text = "+ "+ ran + " " + Main_menu.PD.GetText(335);//exp
		  CreateItem iskript = gameObject.GetComponent<CreateItem>();
		  iskript.CreateObject (109,0,true,imgslot.transform,0,false,false);//exp mince
		  if(Main_menu.Setting_sounds){audioDrop.Play();}
		 }
		 
		 if(typ == 2)
		 { 
		  ran = UnityEngine.Random.Range(1,20*(Main_menu.p_levelm+1));
		  Main_menu.zalmoney += ran;
		  reward_text.text = "+ "+ Main_menu.PD.Currency(ran) ;//money
		  CreateItem iskript = gameObject.GetComponent<CreateItem>();
		  iskript.CreateObject (108,0,true,imgslot.transform,0,false,false);//money mince
		  if(Main_menu.Setting_sounds){audioDrop.Play();}
		 }
		 
		 if(typ == 3)
		 { 
		  // Gives 1 to 3 loot points because the bound 4 is excluded, and an s is appended for
		  // more than one.
		  ran = UnityEngine.Random.Range(1,4);
		  Main_menu.p_lootpoints += ran;
		  reward_text.text = "+ "+ ran + " " + Main_menu.PD.GetText(422) + ((ran>1)? "s" : string.Empty);//loootboxes
		  CreateItem iskript = gameObject.GetComponent<CreateItem>();
		  iskript.CreateObject (110,0,true,imgslot.transform,0,false,false); // loot point mince
		  if(Main_menu.Setting_sounds){audioDrop.Play();}
		 }
		  if(typ == 4)
		 { 
		  reward_text.text = "+ 1 " + Main_menu.DSC.GetTextName(1098);//lan
		  CreateItem iskript = gameObject.GetComponent<CreateItem>();
		  iskript.CreateObject (107,0,true,imgslot.transform ,0,false,false); //kompaktny lan
		  // The icon uses item type 107, while entry 106 goes to the inventory through AddContent
		  // on the GameController object.
		  GameObject.Find ("GameController").GetComponent<AddContent>().SetItemToInventory(106);
		  if(Main_menu.Setting_sounds){audioDropfork.Play();}
		 }
		 
		 if(typ == 5)
		 {
		 	Debug.Log("typ 5");
		 	  // The index, 1 to 56, picks a Main_menu.item entry. Its item_type drives the icon,
		 	  // and the index itself goes to the inventory.
		 	  ran = UnityEngine.Random.Range(1,57);
		  reward_text.text = "+ 1 " + Main_menu.DSC.GetTextName (Main_menu.item[ran].name);//ranodm item nieje lootboxa
		  CreateItem iskript = gameObject.GetComponent<CreateItem>();
		  
		  //just one type item
		  iskript.CreateObject (Main_menu.item[ran].item_type,0,true,imgslot.transform ,0,false,false);
		  GameObject.Find ("GameController").GetComponent<AddContent>().SetItemToInventory(ran);
		  if(Main_menu.Setting_sounds){audioDropfork.Play();}
		 }
		  
		 yield return new WaitForSeconds (2.0f);
		 RewardWin.SetActive(false);
		 yield return new WaitForSeconds (0.5f);
		 count--;
		 // Each reward starts a fresh coroutine for the next one, and saving and hiding the fade
		 // happen only after the last reward.
		 if(count > 0){StartCoroutine(nextreward(but,count));}
		 else 
		 {HangarScript.SaveData();
		 fade.SetActive(false);}
		}
	
	public void TogglePanel(GameObject panel)
	{ panel.SetActive(!panel.activeSelf);
		if(panel.name == "Shop"){win = 1;}
		if(panel.name == "MultakShop"){win = 21;}
		if(panel.name == "InventoryMultak"){win = 22;}
		if(panel.name == "Achievs"){win = 23;}
		if(panel.name == "Setting"){win = 24;}
		if(panel.name == "Popis" || panel.name == "Registration"){win = 26;}
		if(panel.name == "SignMultak"){win = 28;}
		if(panel.name == "LootBox"){win = 29;}
		if(panel.name == "LootWin"){win = 30;}
		if(panel.name == "PanelBuy"){win = 31;}
		
		if(panel.name == "Inventory"){win = 2;}
		if(panel.name == "ShipInventory"){win = 3;}
		if(panel.name == "Aicka"){win = 4;}
		if(panel.name == "Dialog"){win = 5;}
		if(panel.name == "RepairRecycleUpgrade"){win = 6;}
		if(panel.name == "Jobs"){win = 7;}
		if(panel.name == "Quests"){win = 8;}
		if(panel.name == "Loot"){win = 9;}
		if(panel.name == "Orbiter"){win = 10;}
		
		// The panel comes to the front of its siblings whether it opens or closes.
		panel.transform.SetAsLastSibling();
		
		if(panel.activeSelf)
		{
		// inwin changes only on opening; closing leaves it as it was.
		Main_menu.inwin = win;
		}
		
		//vracanie klavesnice po zatvoreni buy panelu
		if(win == 31 && panel.activeSelf==false)
		{
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Main_menu.GO_zalselected);
		}
		
		// set select toggle when open
		if(panel.activeSelf)
		{
		Main_menu.WinOpen[win] = true;
			if(win == 4)
			{
				// On the first open, Toggle1 is selected and aibutton becomes 1. Later opens
				// switch the stored toggle off and on again, so its value-changed listeners, such
				// as ToggleButton's look update, run even if it was already on.
				if(Main.aibutton == 0){Main.aibutton = 1;
				panel.transform.Find("SelectZone").transform.Find("Toggle1").GetComponent<ToggleButton>().isOn = true;}
				else 
				{
				panel.transform.Find("SelectZone").transform.Find("Toggle"+Main.aibutton).GetComponent<ToggleButton>().isOn = false;
				panel.transform.Find("SelectZone").transform.Find("Toggle"+Main.aibutton).GetComponent<ToggleButton>().isOn = true;
				}
			}
			
			if(win == 6)
			{
				// Toggle21 is selected only on the first open, while repairbutton is still 0.
				if(Main.repairbutton == 0){Main.repairbutton = 1;
				panel.transform.Find("SelectZone").transform.Find("Toggle21").GetComponent<ToggleButton>().isOn = true;}
			}
			
			if(win == 7) //prekopava sa u toggle joba
			{
			}
			
		}
		else 
		{
		Main_menu.WinOpen[win] = false;
		}
		}
		

}
