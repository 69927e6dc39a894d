/*
 * Handles selection and clicks on slot buttons in several item lists: shop, player inventory,
 * another ship's inventory, an AI list and an upgrade list, chosen by the public flags. OnSelect
 * records the selected slot's item object, slot number and item shop type in static Main_menu
 * fields and fills the matching tooltip panel. OnPointerClick counts taps, and a coroutine waits
 * interval seconds before passing single (1) or double (2) to SpracujClick. A double click buys
 * from the shop, equips an inventory item into a free ship slot, or moves an item from the other
 * ship's inventory into the first free inventory slot. SpracujClick relies on the globals that
 * OnSelect left for the same slot, so selection has to happen before the click is resolved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class AllFunctionButton : MonoBehaviour, IPointerClickHandler, ISelectHandler {

    /// <summary>
    /// Returns to 0 when the coroutine finishes or when a double click is seen, so each gesture
    /// starts counting from 1.
    /// </summary>
    int tap = 0; // click counter
    float interval = 0.3f; // time interval for double click
    /// <summary>
    /// True only while a DoubleTapInterval coroutine is waiting; a later click counts as a double
    /// only then.
    /// </summary>
    bool waitForDoubleTap = false;
    /// <summary>
    /// 0 while undecided, 1 for a single click, 2 for a double; handed to SpracujClick when the
    /// wait ends.
    /// </summary>
    int typ_click;
    public bool shop=false; //pokud je v shopu
    public bool inventory=false; //pokud jsme v inventory
    public bool shipinv = false; // pokud jsme v inventory ostatních lodí
    public bool aicka = false; //pokud jsme v listu AI instalace
    public bool upgr = false; // pokud jsem v listu vylepšení, first hangar
    /// <summary>
    /// ainum is passed to the AI tooltip in AI lists and stored in Main_menu.upgrade_go in upgrade
    /// lists.
    /// </summary>
    public int ainum = 0;
    GameObject atacheditem = null;


public void OnSelect(BaseEventData eventData)
{
    // All shop type fields and the inventory item ID are cleared first, so only the branch for
    // this button's list writes a value, and an empty slot leaves them all at 0.
    Main_menu.set_shoptype=0; //musí se vždy nulovat
    Main_menu.set_shoptype2=0; //musí se vždy nulovat
    Main_menu.set_shoptype3=0; //musí se vždy nulovat
    Main_menu.set_shoptype4=0; //musí se vždy nulovat
    Main_menu.set_itemidinv=0;//musí se vždy nulovat
        if (aicka) //ai list, first hangar
        {
            GameObject.Find("GameController").GetComponent<AddAIInv>().SetTooltip(ainum);
        }
        if (shipinv)
        {
            // Cleared first so that an empty slot keeps no item object from the previously
            // selected slot.
            Main_menu.sinventory_go = null;
            int slotnum = GetComponent<Slot>().SlotNum;
            Main_menu.sinventory_slotnum = slotnum;
            // Scans the slot's children; if several carry a DragHandler, the last one becomes the
            // item object.
            for (int x = 0; x < gameObject.transform.childCount; x++)
            {

                if (gameObject.transform.GetChild(x).GetComponent<DragHandler>())
                {
                    Main_menu.sinventory_go = gameObject.transform.GetChild(x).gameObject;
                    
                }
            }
            if (Main_menu.sinventory_go)
            {
                DragHandler drh = Main_menu.sinventory_go.GetComponent<DragHandler>();
                // Ship-inventory selections store the shop type in set_shoptype3, inventory
                // selections in set_shoptype and shop selections in set_shoptype2. The first
                // SetTooltip argument picks the panel: 1 inventory, 2 shop, 3 other ship.
                Main_menu.set_shoptype3 = Main_menu.item[drh.itemID].shop_type;
                Main_menu.set_shoptype2 = 0;
                Main_menu.set_shoptype = 0;
                GameObject.Find("GameController").GetComponent<AddContent>().SetTooltip(3, drh.itemID, drh.durab, drh.pocet, drh.lvl);
            }
            else
            {
                Main_menu.set_shoptype3 = 0;
                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(3);
            }
        }


        if (inventory)
        {
            Main_menu.inventory_go = null;
            int slotnum = GetComponent<Slot>().SlotNum;
            Main_menu.inventory_slotnum = slotnum;
            

            for (int x = 0; x < gameObject.transform.childCount; x++)
            {
                
                if (gameObject.transform.GetChild(x).GetComponent<DragHandler>())
                {
                    Main_menu.inventory_go = gameObject.transform.GetChild(x).gameObject;
                }
            }
            if (Main_menu.inventory_go)
            {
                DragHandler drh = Main_menu.inventory_go.GetComponent<DragHandler>();
                Main_menu.set_shoptype3 = 0;
                Main_menu.set_shoptype2 = 0;
                Main_menu.set_shoptype = Main_menu.item[drh.itemID].shop_type;
                // A single click in SpracujClick compares this value with 106.
                Main_menu.set_itemidinv = drh.itemID;
                GameObject.Find("GameController").GetComponent<AddContent>().SetTooltip(1, drh.itemID, drh.durab, drh.pocet, drh.lvl);
            }
            else
            {
                Main_menu.set_shoptype = 0;
                Main_menu.set_itemidinv = 0;
                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
            }
        }
        if (shop)
        {
            Main_menu.set_shoptype=0; //musí se vždy nulovat
            Debug.Log("Shop button selected");
            Main_menu.shop_go = null; 
            // Shop buttons keep the item under a child named Slot rather than directly under the
            // button.
            GameObject slot = gameObject.transform.Find("Slot").gameObject;
            for (int x = 0; x < slot.transform.childCount; x++)
             {
                
                if (slot.transform.GetChild(x).GetComponent<DragHandler>())
                {
                    Main_menu.shop_go = slot.transform.GetChild(x).gameObject;
                }
             }
            if (Main_menu.shop_go)
            {
                DragHandler drh = Main_menu.shop_go.GetComponent<DragHandler>();
                Main_menu.set_shoptype = 0;//musí se vždy nulovat
                Main_menu.set_shoptype3 = 0;//musí se vždy nulovat
                Main_menu.set_shoptype2 = Main_menu.item[drh.itemID].shop_type;
                GameObject.Find("GameController").GetComponent<AddContent>().SetTooltip(2, drh.itemID, drh.durab, drh.pocet, drh.lvl);
            }
            else
            {
                Main_menu.set_shoptype2 = 0;
                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(2);
            }
        }
        if (upgr) //pokud jsem v listu vylepšení v first hangar
        {
            Main_menu.set_shoptype4 = 0;
            Main_menu.upgrade_go = ainum ;
        }
}

public void OnPointerClick(PointerEventData eventData)
{
    // Example with interval 0.3: a click at 0.0 s starts the coroutine, and a second click at 0.2
    // s sets typ_click to 2, so SpracujClick(2) runs at 0.3 s. With no second click, typ_click
    // becomes 1 and SpracujClick(1) runs at 0.3 s. In both cases the action happens only after the
    // wait.
    tap++;
    typ_click = 0;

    if (tap == 1)
    {
        StartCoroutine(DoubleTapInterval());
    }
    else if (tap > 1 && waitForDoubleTap)
    {
       
        typ_click = 2;
        tap = 0;
        waitForDoubleTap = false;
    }
}


IEnumerator DoubleTapInterval()
{
    waitForDoubleTap = true;
    yield return new WaitForSeconds(interval);
    // if double click failed, we come here
    if(typ_click == 0)
        typ_click = 1;
    
    // Resetting tap and waitForDoubleTap here lets the next click start a new gesture.
    tap = 0;
    waitForDoubleTap = false;
    SpracujClick(typ_click);
}

public void SpracujClick(int typ)
{
    if(typ == 2)
    {
                if (shop )
                {
                    
                    Debug.Log("nakup");

                    // Buys only when shop_cena is at most moneym.
                    if (Main_menu.shop_cena <=Main_menu.moneym)
                        {
                           
                            GameObject.Find("GameController").GetComponent<AddContent>().BuyItemSelected();
                        }
                }
                // Equip path. It needs the item object recorded by OnSelect. najdene is the target
                // ship slot, and 0 means no free slot was found.
                if (inventory && Main_menu.inventory_go)
                {
                    //slot z inventáře objektu
                    int slotnum = GetComponent<Slot>().SlotNum;
                    //  zistenie či je dostaka miesto
                    int najdene = 0;
                   
                        // Candidate ship slots by shop type: 1 gives 102 or 101, 2 gives 104 or
                        // 103, 3 gives 109, 4 gives 110 and 7 gives 105; any other type finds
                        // none. A later check overwrites an earlier one, so when both slots are
                        // free, 101 or 103 is used.
                        if (Main_menu.set_shoptype == 1)// zbrane
                        {

                            GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot102").gameObject;

                            // Slots 102, 103, 104, 105 and 109 must be empty both in PD.Inventory
                            // and in the ship container's UI slot; 101 and 110 are checked in
                            // PD.Inventory only.
                            if (Main_menu.PD.Inventory[0, 102] == 0 && shipSlot.transform.childCount == 0)
                                {
                                    najdene = 102;
                                }

                            if (Main_menu.PD.Inventory[0, 101] == 0)
                                {
                                    najdene = 101;
                                }

                        }
                        if (Main_menu.set_shoptype == 2)// generator štíty
                        {

                        GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot104").gameObject;

                        if (Main_menu.PD.Inventory[0, 104] == 0 && shipSlot.transform.childCount == 0)
                            {
                                najdene = 104;
                            }
                        GameObject shipSlot2 = GameObject.Find("MultakShipContainer").transform.Find("Slot103").gameObject;
                        if (Main_menu.PD.Inventory[0, 103] == 0 && shipSlot2.transform.childCount == 0)
                            {
                                najdene = 103;
                            }

                        }
                        if (Main_menu.set_shoptype == 3)// drón
                        {
                        GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot109").gameObject;
                        if (Main_menu.PD.Inventory[0, 109] == 0 && shipSlot.transform.childCount == 0)
                            {
                                najdene = 109;
                            }
                        }
                        if (Main_menu.set_shoptype == 4)// lodní stroj
                        {
                        if (Main_menu.PD.Inventory[0,110] == 0)
                            {
                                najdene = 110;
                            }
                        }
                        if (Main_menu.set_shoptype == 7)// antivirus
                        {

                        GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot105").gameObject;
                        if (Main_menu.PD.Inventory[0, 105] == 0 && shipSlot.transform.childCount == 0)
                            {
                                najdene = 105;
                            }

                        }



                    if (najdene != 0)
                    {
                        
                        DragHandler drh = Main_menu.inventory_go.GetComponent<DragHandler>();
                       
                        // Rows 0 to 3 of PD.Inventory hold item ID, durab, pocet and lvl for a
                        // slot. These writes come before CreateObject because it reads the item ID
                        // and item type from PD.Inventory[0, najdene].
                        Main_menu.PD.SetInventory(0,najdene, drh.itemID);
                        Main_menu.PD.SetInventory(1,najdene, drh.durab);
                        Main_menu.PD.SetInventory(2,najdene, drh.pocet);
                        Main_menu.PD.SetInventory(3,najdene, drh.lvl);
                        if (GameObject.Find("MultakShipContainer"))
                        {
                            GameObject item_from = GameObject.Find("MultakShipContainer").transform.Find("Slot" + (najdene)).gameObject;

                            //vytvoríme objekt
                            CreateItem CI = GameObject.Find("GameController").GetComponent<CreateItem>();
                            CI.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, najdene]].item_type, Main_menu.PD.Inventory[0, najdene], false, item_from.transform, najdene, false, false);

                            if (!Main_menu.isJoy) EventSystem.current.SetSelectedGameObject(item_from);
                            
                        }
                        // The source inventory slot is zeroed and its drag object destroyed only
                        // after the copy. Then the tooltip and set_shoptype are cleared and
                        // everything is saved.
                        Main_menu.PD.SetInventory(0,slotnum, 0);
                        Main_menu.PD.SetInventory(1,slotnum, 0);
                        Main_menu.PD.SetInventory(2,slotnum, 0);
                        Main_menu.PD.SetInventory(3,slotnum, 0);

                        DestroyObject(Main_menu.inventory_go);
                        GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
                        Main_menu.set_shoptype = 0;
                        Main_menu.SaveAllLocall();
                    }
                // Runs on every double click on a filled inventory slot, even when nothing moved.
                // While FirstState is below 3, item ID 1 anywhere in slots 1 to 18 sets it to 2,
                // and item ID 1 in slot 101 sets it to 3, which takes precedence. Example: after
                // item 1 is equipped into slot 101, FirstState becomes 3, and later clicks skip
                // this block.
                if (Main_menu.FirstHangar)
                {
                    if (Main_menu.FirstState < 3)
                    {
                        bool jedna = false;
                        for (int v = 1; v < 19; v++)
                        {
                            if (Main_menu.PD.Inventory[0, v] == 1)
                            {
                                jedna = true;
                            }
                        }
                        if (jedna) Main_menu.FirstState = 2;
                        if (Main_menu.PD.Inventory[0, 101] == 1)
                        {
                            Main_menu.FirstState = 3;
                        }
                    }
                }
            }
                   

             //////////////////////////////  INVENTAR ostatných lodí
            if (shipinv && Main_menu.sinventory_go && Main_menu.WinOpen[22])
            {
                // Runs only while WinOpen[22] is set. The item moves from this slot to the first
                // slot from 1 to 18 whose item ID is 0; if none is free, the method returns before
                // anything changes.
                int slotnum = GetComponent<Slot>().SlotNum;
                 //  zistenie či je dostaka miesto
                int najdene = 0;

                for (int x = 1; x < 19; x++)
                    {
                        if (Main_menu.PD.Inventory[0, x] == 0)
                        {
                            najdene = x;
                            break;
                        }
                    }

                if (najdene == 0) return;

                    
                        
                        // All four fields are copied before the source is cleared, and the new UI
                        // object is built afterwards from the copied data, so this order matters.
                        Main_menu.PD.SetInventory(0,najdene, Main_menu.PD.Inventory[0, slotnum]);
                        Main_menu.PD.SetInventory(1, najdene, Main_menu.PD.Inventory[1, slotnum]);
                        Main_menu.PD.SetInventory(2, najdene, Main_menu.PD.Inventory[2, slotnum]);
                        Main_menu.PD.SetInventory(3, najdene, Main_menu.PD.Inventory[3, slotnum]);
                        Main_menu.PD.SetInventory(0, slotnum, 0);
                        Main_menu.PD.SetInventory(1, slotnum, 0);
                        Main_menu.PD.SetInventory(2, slotnum, 0);
                        Main_menu.PD.SetInventory(3, slotnum, 0);

                if (GameObject.Find("MultakInventoryContainer"))
                {
                    GameObject item_from = GameObject.Find("MultakInventoryContainer").transform.Find("Slot" + (najdene)).gameObject;

                    //vytvoríme objekt
                    CreateItem CI = GameObject.Find("GameController").GetComponent<CreateItem>();
                    CI.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, najdene]].item_type, Main_menu.PD.Inventory[0, najdene], false, item_from.transform, najdene, false, false);

                    if (!Main_menu.isJoy) EventSystem.current.SetSelectedGameObject(item_from);

                }

                // The old drag object is destroyed and the move saved even when
                // MultakInventoryContainer is absent and no new UI object was made.
                DestroyObject(Main_menu.sinventory_go);
                        GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(3);
                        Main_menu.set_shoptype3 = 0;
                        Main_menu.SaveAllLocall();
            }
        }


    if (typ == 1)
    {

            if (shop)
            {
        
        
                Debug.Log("one click shop");

          
        
            }

           
            // A single click on an inventory slot holding item ID 106 stores the current selection
            // in WinsManager_6's select_after_close, opens that window, resets upgradebutton and
            // calls ReadUpgradeMultak.
            if (inventory && Main_menu.set_itemidinv == 106) //pokud som kliklol na upgrade tools
            {
                Debug.Log("click on upgrade tools");
                GameObject.Find("WinsManager_6").GetComponent<WinManager>().select_after_close = EventSystem.current.currentSelectedGameObject;
                GameObject.Find("WinsManager_6").GetComponent<WinManager>().OpenWin();
                Main_menu.upgradebutton = 0;
                GameObject.Find("GameController").GetComponent<AddContent>().ReadUpgradeMultak();
            }
    }

        



    }

	void Start () {
        
    }
	
	void Update () {

    }
}
