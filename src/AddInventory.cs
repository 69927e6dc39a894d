/*
 * Rebuilds item icons in two inventory windows from the item ids in Main_menu.PD.Inventory row 0,
 * where a nonzero id means an occupied slot. Each method does nothing unless its window's
 * Main_menu.WinOpen flag is set. It clears old entries under the container and then asks the
 * CreateItem component on this object to build one item under each matching "Slot" child.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AddInventory : MonoBehaviour
{
	GameObject atacheditem;
	GameObject go;

	public void ReadInventory()
	{
		if(Main_menu.WinOpen[2])
		{
			go = GameObject.Find("InventoryContainer");  // InventoryWin
			if(go)
			{
				for (int i = go.transform.childCount - 1; i >= 0; i--)
				{
					GameObject child = go.transform.GetChild(i).gameObject;
					// Only children without "Slot" in their name are removed; the slot objects
					// themselves stay so they can be found by name below.
					if(!child.transform.name.Contains("Slot")) Object.DestroyObject(child);
				}

				// Slot numbers start at 1, so the loop covers 1 to InventorySize inclusive; each
				// occupied index i needs a child named "Slot"+i or Find returns null and
				// .gameObject throws.
				for (int i = 1; i < Main_menu.PD.InventorySize+1; i++)
				{
					if(Main_menu.PD.Inventory[0,i]!=0)
					{
						atacheditem = go.transform.Find("Slot"+i).gameObject;
						CreateItem createItem = gameObject.GetComponent<CreateItem>();
						createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, i]].item_type, Main_menu.PD.Inventory[0, i], false, atacheditem.transform, i, false, false); //SlotHere
					}
				}
			}
		}
	}

	public void ReadInventoryMultak()
	{
		if(Main_menu.WinOpen[22])
		{
			go = GameObject.Find("MultakInventoryContainer");  // InventoryWin
			if(go)
			{
				for (int i = go.transform.childCount - 1; i >= 0; i--)
				{
					GameObject child = go.transform.GetChild(i).gameObject;

					// Besides removing non-slot children, every grandchild is destroyed, which
					// empties slot contents before they are rebuilt.
					if(!child.transform.name.Contains("Slot")) Object.DestroyObject(child);

					for (int j = child.transform.childCount - 1; j >= 0; j--)
					{
						GameObject child2 = child.transform.GetChild(j).gameObject;
						Object.DestroyObject(child2);
					}
				}

				// Here the slot range is fixed at 1 to 18, not taken from InventorySize.
				for (int i = 1; i < 19; i++)
				{
					if(Main_menu.PD.Inventory[0,i]!=0)
					{
						atacheditem = go.transform.Find("Slot"+i).gameObject;
						CreateItem createItem = gameObject.GetComponent<CreateItem>();
						createItem.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, i]].item_type, Main_menu.PD.Inventory[0, i], false, atacheditem.transform, i, false, false); //SlotHere
					}
				}

				// Slot1 becomes both the current UI selection and window 22's first_selected
				// before ReSelect is called.
				EventSystem.current.SetSelectedGameObject(go.transform.Find("Slot1").gameObject);
				GameObject.Find("WinsManager_22").GetComponent<WinManager>().first_selected = go.transform.Find("Slot1").gameObject;
				GameObject.Find("WinsManager_22").GetComponent<WinManager>().ReSelect();
			}
		}
	}
}
