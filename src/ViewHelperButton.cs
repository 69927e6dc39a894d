/*
 * Drives one action button in the hangar and shop screens: a click sells, buys, moves a ship item
 * back to the inventory, or equips the held inventory item into a ship slot, depending on shoptype
 * and ToSlot. Each action edits the four Inventory rows of Main_menu.PD for the affected slots,
 * rebuilds slot visuals through CreateItem under the MultakShipContainer and
 * MultakInventoryContainer objects, moves UI selection and saves. The button never hides itself
 * after a click. It clears Main_menu.set_shoptype, set_shoptype2 or set_shoptype3, and Update sees
 * the change and turns the Image, Button and child "Text" off.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class ViewHelperButton : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// Values 100, 101 and 102 pick the sell, buy and unequip actions in OnPointerClick, and they
    /// also pick which selection flag shows the button in Update.
    /// </summary>
    public int shoptype;
    /// <summary>
    /// A nonzero value makes a click equip the held item into this Inventory slot index, swapping
    /// out whatever that slot holds.
    /// </summary>
    public int ToSlot;
    /// <summary>
    /// While this is assigned, the first check in Update never shows the button.
    /// </summary>
    public GameObject ranker;
    /// <summary>
    /// itemid, durab, pocet and lvl hold the four values read from the dragged item's DragHandler,
    /// so they can be written to ToSlot after the source object is destroyed.
    /// </summary>
    int itemid;
    int durab;
    int pocet;
    int lvl;

    /// <summary>
    /// Last seen selection values, compared each frame so components change only when a flag
    /// changes; -1 makes the first Update apply a state.
    /// </summary>
    int zalshoptypeselected = -1;
    int zalshoptypeselected2 = -1;
    int zalshoptypeselected3 = -1;
    int zalshoptypeselected4 = -1;

    /// <summary>
    /// The branches are separate ifs, not else-ifs, so a button with both a shoptype action and a
    /// nonzero ToSlot runs both in one click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (shoptype == 102) {
            // Finds the first inventory slot from 1 to 18 whose row 0 is zero (empty). If none is
            // free, renewslot stays 0 and the click does nothing.
            int renewslot = 0;
            for (int i = 1; i < 19; i++) {
                if (Main_menu.PD.Inventory[0, i] == 0) {
                    renewslot = i;
                    break;
                }
            }

            if (renewslot != 0) {
                // All four rows of the selected ship slot are copied before that slot is cleared
                // below, or the item would be lost.
                Main_menu.PD.SetInventory(0, renewslot, Main_menu.PD.Inventory[0, Main_menu.sinventory_slotnum]);
                Main_menu.PD.SetInventory(1, renewslot, Main_menu.PD.Inventory[1, Main_menu.sinventory_slotnum]);
                Main_menu.PD.SetInventory(2, renewslot, Main_menu.PD.Inventory[2, Main_menu.sinventory_slotnum]);
                Main_menu.PD.SetInventory(3, renewslot, Main_menu.PD.Inventory[3, Main_menu.sinventory_slotnum]);


                if (GameObject.Find("MultakShipContainer")) {
                    GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot" + Main_menu.sinventory_slotnum).gameObject;

                    // Destroy is deferred to the end of the frame, so childCount stays steady
                    // while this loop walks the children.
                    for (int i = 0; i < shipSlot.transform.childCount; i++) {
                        Object.DestroyObject(shipSlot.transform.GetChild(i).gameObject);
                    }
                }



                Main_menu.PD.SetInventory(0, Main_menu.sinventory_slotnum, 0);
                Main_menu.PD.SetInventory(1, Main_menu.sinventory_slotnum, 0);
                Main_menu.PD.SetInventory(2, Main_menu.sinventory_slotnum, 0);
                Main_menu.PD.SetInventory(3, Main_menu.sinventory_slotnum, 0);

                if (GameObject.Find("MultakInventoryContainer")) {
                    GameObject invSlot = GameObject.Find("MultakInventoryContainer").transform.Find("Slot" + renewslot).gameObject;

                    CreateItem cr = GameObject.Find("GameController").GetComponent<CreateItem>();
                    // The new visual's type comes from Main_menu.item, indexed by the item id just
                    // copied into renewslot.
                    cr.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, renewslot]].item_type, Main_menu.PD.Inventory[0, renewslot], false, invSlot.transform, renewslot, false, false);


                    // With mouse or touch, focus follows the item to its new inventory slot. With
                    // a joystick it stays on the emptied ship slot, set just below.
                    if (!Main_menu.isJoy) UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(invSlot);
                }



                if (GameObject.Find("MultakShipContainer")) {
                    GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot" + Main_menu.sinventory_slotnum).gameObject;
                    if (Main_menu.isJoy) UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(shipSlot);
                }


                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(3);
                // Zeroing the flag makes Update hide this button on the next frame.
                Main_menu.set_shoptype3 = 0;

                Main_menu.SaveAllLocall();
            }
        }


        // Buys only when the price is at most the player's money, e.g. 300 against 250 does
        // nothing.
        if (shoptype == 101 && Main_menu.shop_cena <= Main_menu.moneym) {
            GameObject.Find("GameController").GetComponent<AddContent>().BuyItemSelected();
        }


        if (shoptype == 100) {
            // Adds the sell price to zalmoney before the slot is cleared.
            Main_menu.zalmoney += Main_menu.inventory_cena;


            int tmpslot = Main_menu.inventory_slotnum;

            Main_menu.PD.SetInventory(0, tmpslot, 0);
            Main_menu.PD.SetInventory(1, tmpslot, 0);
            Main_menu.PD.SetInventory(2, tmpslot, 0);
            Main_menu.PD.SetInventory(3, tmpslot, 0);

            // Removes the held item's scene object. The slot data was already zeroed above.
            Object.DestroyObject(Main_menu.inventory_go);

            if (GameObject.Find("MultakInventoryContainer")) {
                GameObject invSlot = GameObject.Find("MultakInventoryContainer").transform.Find("Slot" + Main_menu.inventory_slotnum).gameObject;
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(invSlot);
            }

            GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
            Main_menu.set_shoptype = 0;
        }




        if (ToSlot != 0) {
            Debug.Log("equip");
            // The item values are read from the held object before it is destroyed two steps
            // later.
            DragHandler drag = Main_menu.inventory_go.GetComponent<DragHandler>();
            itemid = drag.itemID;
            durab = drag.durab;
            pocet = drag.pocet;
            lvl = drag.lvl;


            Object.DestroyObject(Main_menu.inventory_go);

            int tmpslot = Main_menu.inventory_slotnum;
            Main_menu.PD.SetInventory(0, tmpslot, 0);
            Main_menu.PD.SetInventory(1, tmpslot, 0);
            Main_menu.PD.SetInventory(2, tmpslot, 0);
            Main_menu.PD.SetInventory(3, tmpslot, 0);

            bool toSlotEmpty = true;
            // ToSlot must be read before the writes below overwrite it. If it holds an item, that
            // item moves into the source inventory slot, so equipping is a swap.
            if (Main_menu.PD.Inventory[0, ToSlot] != 0) {
                toSlotEmpty = false;

                Main_menu.PD.SetInventory(0, Main_menu.inventory_slotnum, Main_menu.PD.Inventory[0, ToSlot]);
                Main_menu.PD.SetInventory(1, Main_menu.inventory_slotnum, Main_menu.PD.Inventory[1, ToSlot]);
                Main_menu.PD.SetInventory(2, Main_menu.inventory_slotnum, Main_menu.PD.Inventory[2, ToSlot]);
                Main_menu.PD.SetInventory(3, Main_menu.inventory_slotnum, Main_menu.PD.Inventory[3, ToSlot]);

                if (GameObject.Find("MultakShipContainer")) {
                    GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot" + ToSlot).gameObject;

                    for (int i = 0; i < shipSlot.transform.childCount; i++) {
                        Object.DestroyObject(shipSlot.transform.GetChild(i).gameObject);
                    }
                }


                if (GameObject.Find("MultakInventoryContainer")) {
                    GameObject invSlot = GameObject.Find("MultakInventoryContainer").transform.Find("Slot" + Main_menu.inventory_slotnum).gameObject;

                    CreateItem cr = GameObject.Find("GameController").GetComponent<CreateItem>();
                    cr.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, Main_menu.inventory_slotnum]].item_type, Main_menu.PD.Inventory[0, Main_menu.inventory_slotnum], false, invSlot.transform, Main_menu.inventory_slotnum, false, false);
                }
            }

            // The held item's four values go into ToSlot whether or not a swap happened.
            Main_menu.PD.SetInventory(0, ToSlot, itemid);
            Main_menu.PD.SetInventory(1, ToSlot, durab);
            Main_menu.PD.SetInventory(2, ToSlot, pocet);
            Main_menu.PD.SetInventory(3, ToSlot, lvl);


            if (GameObject.Find("MultakShipContainer")) {
                GameObject shipSlot = GameObject.Find("MultakShipContainer").transform.Find("Slot" + ToSlot).gameObject;

                CreateItem cr = GameObject.Find("GameController").GetComponent<CreateItem>();
                cr.CreateObject(Main_menu.item[Main_menu.PD.Inventory[0, ToSlot]].item_type, Main_menu.PD.Inventory[0, ToSlot], false, shipSlot.transform, ToSlot, false, false);

                if (!Main_menu.isJoy) UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(shipSlot);
            }

            if (GameObject.Find("MultakInventoryContainer")) {
                GameObject invSlot = GameObject.Find("MultakInventoryContainer").transform.Find("Slot" + Main_menu.inventory_slotnum).gameObject;
                if (Main_menu.isJoy) UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(invSlot);
            }

            // The tooltip and selection flag are cleared only when nothing was swapped back into
            // the inventory slot.
            if (toSlotEmpty) {
                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
                Main_menu.set_shoptype = 0;
            }


            // Item id 1 in any of slots 1 to 18 sets FirstState 2. Item id 1 in slot 101 sets 3,
            // and that check runs last, so it wins.
            if (Main_menu.FirstHangar && Main_menu.FirstState < 3) {
                bool equ = false;
                for (int i = 1; i < 19; i++) {
                    if (Main_menu.PD.Inventory[0, i] == 1) {
                        equ = true;
                    }
                }

                if (equ) Main_menu.FirstState = 2;
                if (Main_menu.PD.Inventory[0, 101] == 1) Main_menu.FirstState = 3;
            }

            Main_menu.SaveAllLocall();
        }
    }

    // Use this for initialization
    void Start() {

    }

    void Update() {
        // Shows the button only when the current selection equals this shoptype and ranker is
        // unset.
        if (zalshoptypeselected != Main_menu.set_shoptype) {
            zalshoptypeselected = Main_menu.set_shoptype;
            if (zalshoptypeselected == shoptype && ranker == null) {
                GetComponent<Image>().enabled = true;
                GetComponent<Button>().enabled = true;
                transform.Find("Text").GetComponent<Text>().enabled = true;
            }
            else {
                GetComponent<Image>().enabled = false;
                GetComponent<Button>().enabled = false;
                transform.Find("Text").GetComponent<Text>().enabled = false;
            }
        }

        // For shoptype 100 this runs after the first check in the same frame, so when set_shoptype
        // changes, any nonzero value shows the button whatever the first check chose.
        if (shoptype == 100 && zalshoptypeselected2 != Main_menu.set_shoptype) {
            zalshoptypeselected2 = Main_menu.set_shoptype;
            if (Main_menu.set_shoptype != 0) {
                GetComponent<Image>().enabled = true;
                GetComponent<Button>().enabled = true;
                transform.Find("Text").GetComponent<Text>().enabled = true;
            }
            else {
                GetComponent<Image>().enabled = false;
                GetComponent<Button>().enabled = false;
                transform.Find("Text").GetComponent<Text>().enabled = false;
            }
        }

        // The buy and unequip buttons also follow set_shoptype2 and set_shoptype3. Whichever flag
        // changed most recently decides their visibility.
        if (shoptype == 101 && zalshoptypeselected3 != Main_menu.set_shoptype2) {
            zalshoptypeselected3 = Main_menu.set_shoptype2;
            if (Main_menu.set_shoptype2 != 0) {
                GetComponent<Image>().enabled = true;
                GetComponent<Button>().enabled = true;
                transform.Find("Text").GetComponent<Text>().enabled = true;
            }
            else {
                GetComponent<Image>().enabled = false;
                GetComponent<Button>().enabled = false;
                transform.Find("Text").GetComponent<Text>().enabled = false;
            }
        }

        if (shoptype == 102 && zalshoptypeselected4 != Main_menu.set_shoptype3) {
            zalshoptypeselected4 = Main_menu.set_shoptype3;
            if (Main_menu.set_shoptype3 != 0) {
                GetComponent<Image>().enabled = true;
                GetComponent<Button>().enabled = true;
                transform.Find("Text").GetComponent<Text>().enabled = true;
            }
            else {
                GetComponent<Image>().enabled = false;
                GetComponent<Button>().enabled = false;
                transform.Find("Text").GetComponent<Text>().enabled = false;
            }
        }
    }
}
