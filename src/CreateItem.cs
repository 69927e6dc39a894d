using UnityEngine;

/// <summary>
/// Builds inventory item icons from prefabs and fills their DragHandler data.
/// </summary>
public class CreateItem : MonoBehaviour {
	
	public GameObject[] itemobjekt;				//array of items objects
	private GameObject atacheditem;				//creating empty object
	
	/// <summary>
	/// item_typ is 1-based into itemobjekt. itemID 0 makes an empty item with blank text and no
	/// data.
	/// </summary>
	public void CreateObject(int item_typ, int itemID,bool duplic,Transform parentpanel, int inSlot, bool nomove = false, bool loot = false ){
		
		atacheditem = null;
		
		//Create a new object in scene
		atacheditem = (GameObject)Instantiate(itemobjekt[item_typ-1], new Vector3(0, 0, 0), Quaternion.identity);
		
		// Set parent of object to parent 
		if(atacheditem)
		{
			atacheditem.transform.SetParent(parentpanel, false);
			atacheditem.transform.Find("Cena").GetComponent<UnityEngine.UI.Text>().text = "";
		}
		
		//item id is 0, set it so you can se nothing
		if (atacheditem && itemID == 0 && atacheditem.transform.Find("Text"))
			atacheditem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "";
		
		//add variables to object
		if (atacheditem && itemID != 0 ) {
			atacheditem.transform.SetParent(parentpanel,false);
			DragHandler _dragdrop = atacheditem.GetComponent<DragHandler>();
			
			// set variables from main player inventory
			_dragdrop.itemID = itemID;
			_dragdrop.inSlot = inSlot;
			_dragdrop.duplicate = duplic;
			_dragdrop.nomove = nomove;
			
			// wondo loot inventory
			if (loot)
			{
				// The loot table is indexed by inSlot-1 while player inventory uses inSlot, so
				// loot slots are 1-based.
				_dragdrop.pocet = Main_menu.Loot[2,inSlot-1];
				_dragdrop.lvl = Main_menu.Loot[3,inSlot-1];
				_dragdrop.durab = Main_menu.item[_dragdrop.itemID].durability;
				
			}
			//for trader make new item, staring with full durabilit 
			else if (duplic)
		    {
				_dragdrop.pocet = Main_menu.item[_dragdrop.itemID].cur_stock;
				_dragdrop.lvl = Main_menu.item[_dragdrop.itemID].rank;
				_dragdrop.durab = Main_menu.item[_dragdrop.itemID].durability;
			}
			else // updating players inventory
			{
				_dragdrop.pocet = Main_menu.PD.Inventory[2,inSlot];
				_dragdrop.lvl = Main_menu.PD.Inventory[3,inSlot];
				_dragdrop.durab = Main_menu.PD.Inventory[1,inSlot];
			}
			
			//if durability down for red color
			if (_dragdrop.durab == 0)	{
				atacheditem.GetComponent<UnityEngine.UI.Image>().color = Color.red;
			}
			
			//write updated ammount
			if (Main_menu.item[_dragdrop.itemID].stockable) {
				atacheditem.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "" + _dragdrop.pocet;
			}
			
		}
	}
	
}
