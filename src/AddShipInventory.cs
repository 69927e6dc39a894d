/*
 * Fills the ship equipment slots, indices 101 up to Main_menu.inventory_size - 1 of
 * Main_menu.PD.Inventory, with items built by this object's CreateItem component. ReadInventory
 * builds the ShipContainer view only once, because iscreate stays true after the first call made
 * while window 3 is open. ReadInventoryMultak shows only the seven slots the current ship p_shipm
 * allows, clears old items and rebuilds them each call. DisableInventoryMultak hides those seven
 * slots.
 */
using UnityEngine;

public class AddShipInventory : MonoBehaviour
{
	GameObject atacheditem;
	GameObject go;
	bool iscreate;

	/// <summary>
	/// sloty and selecty must each hold at least seven entries, indexed 0 to 6.
	/// </summary>
	public GameObject[] sloty;
	public GameObject[] selecty;

	public void ReadInventory()
	{
		if(Main_menu.WinOpen[3] && !iscreate)
		{
			iscreate = true;
			go = GameObject.Find("ShipContainer");
			for (int i = 101; i < Main_menu.inventory_size; i++)
			{
				if(Main_menu.PD.Inventory[0,i]!=0)
				{
					atacheditem = go.transform.Find("Slot"+i).gameObject;
					CreateItem createItem = gameObject.GetComponent<CreateItem>();
					createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, i]].item_type, Main_menu.PD.Inventory[0, i], false, atacheditem.transform, i, false, false);
				}
			}
		}
	}

	public void DisableInventoryMultak()
	{
		for (int i = 1; i < 8; i++)
		{
			sloty[i-1].SetActive(false);
			selecty[i-1].SetActive(false);
		}
	}

	public void ReadInventoryMultak()
	{
		go = GameObject.Find("MultakShipContainer");

		for (int i = 1; i < 8; i++)
		{
			// A slot and its selector are visible only where ship_slots for the current ship holds
			// 1.
			sloty[i-1].SetActive(Main_menu.ship_slots[Main_menu.p_shipm,i-1]==1);
			selecty[i-1].SetActive(Main_menu.ship_slots[Main_menu.p_shipm,i-1]==1);
		}

		for (int i = go.transform.childCount - 1; i >= 0; i--)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if(child.name.IndexOf("Slot")!=-1)
			{
				for (int j = child.transform.childCount - 1; j >= 0; j--)
				{
					GameObject child2 = child.transform.GetChild(j).gameObject;
					// Children whose names contain "Lock" are kept; all other contents of slot
					// objects are cleared.
					if(child2.name.IndexOf("Lock")==-1)
					{
						Object.DestroyObject(child2);
					}
				}
			}
		}

		for (int i = 101; i < Main_menu.inventory_size; i++)
		{
			if(Main_menu.PD.Inventory[0,i]!=0)
			{
				atacheditem = null;
				// Unlike ReadInventory, a missing Slot child is skipped instead of failing, so
				// indices without a slot in this container are ignored.
				if (go.transform.Find("Slot"+i)) atacheditem = go.transform.Find("Slot"+i).gameObject;

				if(atacheditem)
				{
					CreateItem createItem = gameObject.GetComponent<CreateItem>();
					createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, i]].item_type, Main_menu.PD.Inventory[0, i], false, atacheditem.transform, i, false, false); //SlotHere
				}
			}
		}
	}
}
