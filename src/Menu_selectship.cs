/*
 * Drives hangar ship selection by showing a prefab from lode at the "CubeRotate" position and
 * storing each ship's loadout in its own row of Main_menu.MultakInv. StartSelect spawns the first
 * ship and must run before the Next or Previous methods, which use atachedship. A switch destroys
 * the current model, saves slots 101 to 110 into the old ship's row, moves Main_menu.p_shipm with
 * wraparound and spawns the new prefab with the old rotation. SetTexts2 then loads the new ship's
 * slots, updates name, hull and lock text and enables or disables its buttons and inventory.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_selectship : MonoBehaviour {

	/// <summary>
	/// Indexed by p_shipm, so it needs an entry for every index from 0 to vyberz.
	/// </summary>
	public GameObject[] lode = new GameObject[4];
	public GameObject lockship;
	public GameObject ban;
	public GameObject[] drzky = new GameObject[4];
	/// <summary>
	/// btns[0] is toggled on its own, while btns[1] and btns[2] are touched only when mselect is
	/// not 2.
	/// </summary>
	public GameObject[] btns;
	private GameObject atachedship;
	/// <summary>
	/// Highest ship index: next from 3 wraps to 0, and previous from 0 goes to 3.
	/// </summary>
	private int vyberz = 3;

	public void SetTexts()
	{
		GameObject.Find("Player1_name").GetComponent<Text>().text = Main_menu.PD.GetText(66, false);
		GameObject.Find("Player2_name").GetComponent<Text>().text = Main_menu.PD.GetText(187, false);
		GameObject.Find("Player3_name").GetComponent<Text>().text = Main_menu.PD.GetText(68, false);
	}

	private void SetTexts2()
	{
		Text shipname = GameObject.Find ("ShipName").GetComponent<Text> ();  
		Text shiphull = GameObject.Find ("Shiphull").GetComponent<Text> ();  
		Debug.Log ("change ship:"+Main_menu.p_shipm+"   lvl"+Main_menu.ship_unlock[Main_menu.p_shipm]);
		// A ship is unlocked when p_levelm >= ship_unlock[p_shipm]. On an unlocked ship the
		// buttons are shown only if the hangar is connected and MyFriend2 is false; otherwise they
		// keep their previous state.
		if (Main_menu.p_levelm >= Main_menu.ship_unlock [Main_menu.p_shipm]) { 
			lockship.SetActive(false);
			if(Main_menu.hangar_connected == true && Main_menu.MyFriend2 == false){ btns[0].SetActive(true); 
                if (Main_menu.mselect != 2) { btns[1].SetActive(true); btns[2].SetActive(true); }
            }
		} else {                                                                                                                                  
			btns[0].SetActive(false);
            if(Main_menu.mselect != 2) { btns[1].SetActive(false); btns[2].SetActive(false);    }
			lockship.SetActive(true); 
			// For example, at level 5 with ship_unlock 8, the lock label shows text 236 followed
			// by " 8".
			GameObject.Find ("ShipLock").GetComponent<Text> ().text = Main_menu.PD.GetText (236, false) + " " + Main_menu.ship_unlock[Main_menu.p_shipm];
		}

		string text_name = string.Empty;
		// An index outside 0 to 3 leaves the name empty.
		if (Main_menu.p_shipm == 0) { text_name = Main_menu.PD.GetText(75); }
		if (Main_menu.p_shipm == 1) { text_name = Main_menu.PD.GetText(76); }
		if (Main_menu.p_shipm == 2) { text_name = Main_menu.PD.GetText(77); }
        if (Main_menu.p_shipm == 3) { text_name = Main_menu.PD.GetText(191); }
		shiphull.text = Main_menu.ship_hull [Main_menu.p_shipm] + " " + Main_menu.PD.GetText(290); 
		shipname.text = text_name;
		
		// This is the reverse of Saveinv and loads the ship's saved slots into the player's
		// inventory.
		for(int b=1; b<11; b++){ 
			Main_menu.PD.SetInventory(0,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,0,b]);
			Main_menu.PD.SetInventory(1,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,1,b]);
			Main_menu.PD.SetInventory(2,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,2,b]);
			Main_menu.PD.SetInventory(3,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,3,b]);
		}

		// Slots 107 and 108 are then overwritten with fixed values for every ship, so the values
		// just loaded for b = 7 and 8 do not survive.
		Main_menu.PD.SetInventory(0,107,58);
		Main_menu.PD.SetInventory(1,107,2000);
		Main_menu.PD.SetInventory(2,107,1);
		Main_menu.PD.SetInventory(3,107,1);

		Main_menu.PD.SetInventory(0,108,72);
		Main_menu.PD.SetInventory(1,108,2000);
		Main_menu.PD.SetInventory(2,108,1);
		Main_menu.PD.SetInventory(3,108,1);

		// The same unlock test decides whether the inventory is read or disabled.
		if (Main_menu.p_levelm >= Main_menu.ship_unlock[Main_menu.p_shipm]) { 
            GameObject.Find("GameController").GetComponent<AddShipInventory>().ReadInventoryMultak();
        }else {
            GameObject.Find("GameController").GetComponent<AddShipInventory>().DisableInventoryMultak();
        }

	}

	private void Saveinv()
	{
		// This must run before p_shipm changes, as the switch methods do; otherwise the current
		// loadout would be written into the next ship's row.
		for(int b=1; b<11; b++){ 

			Main_menu.MultakInv[Main_menu.p_shipm+1,0,b] = Main_menu.PD.Inventory[0,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,1,b] = Main_menu.PD.Inventory[1,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,2,b] = Main_menu.PD.Inventory[2,100+b];
			Main_menu.MultakInv[Main_menu.p_shipm+1,3,b] = Main_menu.PD.Inventory[3,100+b];
		}
	}

	private void Loadinv()
	{
		// Same copy as the loop in SetTexts2, but without the fixed overrides for slots 107 and
		// 108.
		for(int b=1; b<11; b++){ 
			Main_menu.PD.SetInventory(0,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,0,b]);
			Main_menu.PD.SetInventory(1,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,1,b]);
			Main_menu.PD.SetInventory(2,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,2,b]);
			Main_menu.PD.SetInventory(3,100+b,Main_menu.MultakInv[Main_menu.p_shipm+1,3,b]);
		}
	}

   	void Start ()
	{
		// Under MyFriend2 the selection buttons are hidden and ban is shown.
		if (Main_menu.MyFriend2 == true) { 
			btns[0].SetActive(false); 
			if(Main_menu.mselect != 2) { btns[1].SetActive(false);     btns[2].SetActive(false);    }
            ban.SetActive(true);
        }
	}
	
	public void StartSelect()
	{
		// The literal spawn point is replaced at once by the CubeRotate position. The instance is
		// also published as main_ship_hangar.
		atachedship = (GameObject)Instantiate(lode[Main_menu.p_shipm], new Vector3(-7.27f,-1.6f,-5.6f), Quaternion.identity);
		atachedship.transform.position = GameObject.Find("CubeRotate").transform.position;
		Main_menu.main_ship_hangar = atachedship;
		SetTexts2();
	}


	public void GetNextShip_Multak()
	{
		// The rotation is captured before Destroy, so the new ship faces the same way as the old
		// one.
		Quaternion rot = atachedship.transform.rotation;
		Destroy(atachedship);
		Saveinv();
		
		// For example, with p_shipm 3, the index wraps to 0.
		if (Main_menu.p_shipm < vyberz) { Main_menu.p_shipm++;}
		else { Main_menu.p_shipm = 0; }
		
		atachedship = (GameObject)Instantiate(lode[Main_menu.p_shipm], new Vector3(-1.18234f,1.889206f,18.71115f), rot);
		atachedship.transform.position = GameObject.Find("CubeRotate").transform.position;
		Main_menu.main_ship_hangar = atachedship;

		SetTexts2();
		
	}
	
	public void GetPreviousShip_Multak()
	{
		Quaternion rot = atachedship.transform.rotation;
		Destroy(atachedship);
		Saveinv();

		if (Main_menu.p_shipm > 0) { Main_menu.p_shipm--;}
		else { Main_menu.p_shipm = vyberz; }

		atachedship = (GameObject)Instantiate(lode[Main_menu.p_shipm], new Vector3(-1.18234f,1.889206f,18.71115f), rot);
		atachedship.transform.position = GameObject.Find("CubeRotate").transform.position;
		Main_menu.main_ship_hangar = atachedship;

		SetTexts2();
	
	}

	public void GetNextShip()
	{ 		
		// Both plain variants only refresh the three player labels and do not change the ship.
		SetTexts(); 
	}
	public void GetPreviousShip()
	{  
		SetTexts(); 
	}
	/// <summary>
	/// After MyNewGame(1), slots 101, 107 and 108 get items 1, 58 and 72. Row 0 holds the number
	/// used to index Main_menu.item, row 1 its durability, row 2 the value 1 and row 3 its rank.
	/// </summary>
	public void StartNewGame()
	{
		Main_menu.space_type = 1;
		Camera.main.GetComponent<Main_menu>().MyNewGame(1);
		Main_menu.PD.SetInventory(0,101,1);
		Main_menu.PD.SetInventory(1,101,Main_menu.item[1].durability);
		Main_menu.PD.SetInventory(2,101,1);
		Main_menu.PD.SetInventory(3,101,Main_menu.item[1].rank);

		Main_menu.PD.SetInventory(0,107,58);
		Main_menu.PD.SetInventory(1,107,Main_menu.item[58].durability); 
		Main_menu.PD.SetInventory(2,107,1);
		Main_menu.PD.SetInventory(3,107,Main_menu.item[58].rank);

		Main_menu.PD.SetInventory(0,108,72);
		Main_menu.PD.SetInventory(1,108,Main_menu.item[72].durability);
		Main_menu.PD.SetInventory(2,108,1);
		Main_menu.PD.SetInventory(3,108,Main_menu.item[72].rank);

	}
}
