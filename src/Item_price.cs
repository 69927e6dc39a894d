/*
 * Shows the selling price of the parent DragHandler's item while shop window cisloshopu is open,
 * and clears the text when it closes. The price is recalculated only when the open state, stack
 * count or slot changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_price : MonoBehaviour {

	bool shop_open;

	DragHandler dh;
	
	int zalslot;
	int zalpocet;
	
	// Use this for initialization
	void Start () {
		dh = transform.parent.GetComponent<DragHandler>();
	}
	
	
	// Update is called once per frame
	void Update () {
		if( Main_menu.WinOpen[Main_menu.cisloshopu] != shop_open || zalpocet != dh.pocet || zalslot != dh.inSlot)
		{
			zalpocet = dh.pocet;
			zalslot = dh.inSlot;
			shop_open = Main_menu.WinOpen[Main_menu.cisloshopu];
			
			if (shop_open){
					if (dh.inSlot != 0){
						int d;
						// Example: avg_price 50 and item_avrg 20 give 50 plus 0.5 times 20, which
						// is 60. With lvl 2 and pocet 3 that becomes 360. The next line scales it
						// by durab over durability, so 50 of 100 gives 180.
						d = ((dh.lvl)*(dh.pocet)*(int)(Main_menu.item[dh.itemID].avg_price+(Main_menu.item[dh.itemID].avg_price / 100.0f)*Main_menu.item_avrg[Main_menu.cisloshopu,dh.itemID]));
					  	d = (int)( d * (1.0f / (Main_menu.item[dh.itemID].durability) * dh.durab ));
						GetComponent<Text>().text = Main_menu.PD.Currency(d);
					}
			} else {
				GetComponent<Text>().text = string.Empty;
			}
			
		}
		
		
	}
   

	
	
	

}
