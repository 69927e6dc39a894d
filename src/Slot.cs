using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Slot.
/// </summary>
public class Slot:MonoBehaviour , IDropHandler
{
		public bool duplicate;
		public int SlotNum;


		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public GameObject item {
				get {
						if (transform.childCount > 0) {
								return transform.GetChild (0).gameObject;
						}
						return null;
				}
		}

		/// <summary>
		/// Raises the drop event.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void OnDrop (PointerEventData eventData)
		{
				
				// The drag flag is cleared before the early return, so it is reset even when
				// nothing is being dragged.
				Main.isDraged = false;
				if (!DragHandler.ItemBeginDragged) {
			
						return;
				}
				Debug.Log ("IN slot 2");
				DragHandler direl = DragHandler.ItemBeginDragged.GetComponent<DragHandler> ();
				// pokial sloty2 su obsadene, vypni v shipe
				if (Main_menu.item [direl.itemID].slot1 != 0 && Main_menu.WinOpen [3]) {
						var container = GameObject.Find ("ShipContainer").transform;
						container.Find ("Slot" + Main_menu.item [direl.itemID].slot1).GetComponent<Image> ().color = Color.white;
				}
				if (Main_menu.item [direl.itemID].slot2 != 0 && Main_menu.WinOpen [3]) {
						var container = GameObject.Find ("ShipContainer").transform;
						container.Find ("Slot" + Main_menu.item [direl.itemID].slot2).GetComponent<Image> ().color = Color.white;
				}
				// chceme do prazdneho slota a to nie do 100-neho
				if (!item) {

						// Slots above 100 are equipment slots and take only items whose slot1 or
						// slot2 matches; a wrong drop leaves the item alone, or deletes it when it
						// is a duplicate.
						if (SlotNum > 100 && Main_menu.item [direl.itemID].slot1 != SlotNum && Main_menu.item [direl.itemID].slot2 != SlotNum) {
								if (direl.duplicate) {
										DestroyObject (DragHandler.ItemBeginDragged);
								}
						} else {

								DragHandler.ItemBeginDragged.transform.SetParent (transform);
						
								// ak je shop a slot je z 0 pridaj cenu na konto - odratana pri prehode z inventory
								if (Main_menu.mselect == 3 && direl.inSlot == 0) {
										int hodnota = 0;
										Debug.Log ("predaj 2");
										// Price is avg_price raised by the shop's percent, for
										// example 200 at +10 gives 220, then times the count when
										// stockable, then times the level.
										hodnota = (int)Mathf.Round (Main_menu.item [direl.itemID].avg_price + (Main_menu.item [direl.itemID].avg_price / 100f)
																	* Main_menu.item_avrg [Main_menu.cisloshopu + Main_menu.CrossThis, direl.itemID]);
										if (Main_menu.item [direl.itemID].stockable)
													hodnota *= direl.pocet;
										hodnota *= direl.lvl;
										// Moving an item from slot 0 in the shop takes its price
										// from the money that would be shown.
										Main_menu.zalmoney -= hodnota;
								}



		
								direl.duplicate = duplicate;
								direl.inSlot = SlotNum;
								// Inventory rows are 0 item ID, 1 durability, 2 count, 3 level,
								// all indexed by slot number.
								Main_menu.PD.SetInventory (0, SlotNum, direl.itemID);
								Main_menu.PD.SetInventory (1, SlotNum, direl.durab);
								Main_menu.PD.SetInventory (2, SlotNum, direl.pocet);
								Main_menu.PD.SetInventory (3, SlotNum, direl.lvl);


								// ak sa dal do shieldu, aktivuje sa aj shield objekt
								if (SlotNum == 109 && Main_menu.mselect != 3) {
										Ship ship = Main.main_ship.GetComponent<Ship> ();
										AnimShield sh = ship.ShieldObject.GetComponent<AnimShield> ();
										sh.aktivate = 1;
								}
						}
				// slot je plny, vymenime bud item, alebo zlucime ak sa da
				} else {
			
						DragHandler dohl = item.GetComponent<DragHandler> ();
						if (!dohl )
								return;

							// pre equipmenty nesmiem menit ak by to zle zapadlo
						if (SlotNum != 0 && direl.inSlot != 0) {
								if ((direl.itemID != dohl.itemID)
									||  (direl.itemID == dohl.itemID && (!Main_menu.item [direl.itemID].stockable && !Main_menu.item [dohl.itemID].stockable))) 
										
										// ak sa daju prehodit byat, prehodime ich
									{
										if (SlotNum > 100 && Main_menu.item [direl.itemID].slot1 != SlotNum && Main_menu.item [direl.itemID].slot2 != SlotNum
												|| direl.inSlot > 100 && (Main_menu.item [dohl.itemID].slot1 != direl.inSlot && Main_menu.item [dohl.itemID].slot2 != direl.inSlot)
										    ) {

										}  else {
												dohl.duplicate = duplicate;	
												Main_menu.PD.SetInventory (0, direl.inSlot, dohl.itemID);
												Main_menu.PD.SetInventory (1, direl.inSlot, dohl.durab);
												Main_menu.PD.SetInventory (2, direl.inSlot, dohl.pocet);
												Main_menu.PD.SetInventory (3, direl.inSlot, dohl.lvl);
												dohl.inSlot = direl.inSlot;
												// The item in this slot goes back to the drag's
												// starting parent before the dragged item takes its
												// place, so each slot holds one child.
												item.transform.SetParent (DragHandler.startParent);
					
												DragHandler.ItemBeginDragged.transform.SetParent (transform);
												direl.duplicate = duplicate;
												direl.inSlot = SlotNum;
												Main_menu.PD.SetInventory (0, SlotNum, direl.itemID);
												Main_menu.PD.SetInventory (1, SlotNum, direl.durab);
												Main_menu.PD.SetInventory (2, SlotNum, direl.pocet);
												Main_menu.PD.SetInventory (3, SlotNum, direl.lvl);
												Main_menu.SaveAllLocall ();
												return;
										}
								}
						}
			
						// pokial ma item ten isty, stockable = len by som uzavrel slot
						if (direl.itemID == dohl.itemID && Main_menu.item [direl.itemID].stockable && direl.pocet + dohl.pocet <= Main_menu.item [direl.itemID].cur_stock) {
								// ak je shop a slot je z 0 pridaj cenu na konto
								if (Main_menu.mselect == 3 && direl.inSlot == 0) {
										int hodnota = 0;
									Debug.Log ("predaj 3");
										hodnota = (int)Mathf.Round (Main_menu.item [direl.itemID].avg_price + (Main_menu.item [direl.itemID].avg_price / 100f)
																	* Main_menu.item_avrg [Main_menu.cisloshopu + Main_menu.CrossThis, direl.itemID]);
										if (Main_menu.item [direl.itemID].stockable)
												hodnota *= direl.pocet;
												hodnota *= direl.lvl;
												Main_menu.zalmoney -= hodnota;
								}
								Main_menu.PD.SetInventory (2, SlotNum, Main_menu.PD.Inventory [2, SlotNum] + direl.pocet);
								item.transform.Find ("Text").GetComponent<Text> ().text = "" + Main_menu.PD.Inventory [2, SlotNum];
								dohl.pocet = Main_menu.PD.Inventory [2, SlotNum];
								direl.inSlot = 0;
								DestroyObject (DragHandler.ItemBeginDragged);
								Main_menu.SaveAllLocall ();
								return;
						} else { 
                    // pokial to bol duplicate, len previazes
            
                if (direl.duplicate) {
                    DestroyObject (DragHandler.ItemBeginDragged);
                }
						}
				}
			
				if (!Main_menu.isJoy) {
						EventSystem.current.SetSelectedGameObject (gameObject);
				}
	
				// Every completed drop ends with a local save.
				Main_menu.SaveAllLocall ();
		}

}
