/*
 * Lets a UI item be dragged out of an inventory column and dropped elsewhere. OnEnable loads
 * itemID, durab, pocet and lvl from rows 0 to 3 of Main_menu.PD.Inventory at column inSlot.
 * OnBeginDrag zeroes that column, moves the item under Bod and highlights its ship slots, and
 * OnDrag follows the mouse. OnEndDrag clears the highlights and then, depending on where the item
 * landed, may credit Main_menu.zalmoney or write the cached values back. The shop rectangle in sd
 * and loc is measured at drag start and read at drag end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set to this object in OnBeginDrag and cleared to null in OnEndDrag, and shared by every
    /// instance.
    /// </summary>
    public static GameObject ItemBeginDragged;

    Vector3 startPosition;
    /// <summary>
    /// Holds the parent at drag start; because it is static, it holds the latest drag's parent
    /// across all instances, and OnEndDrag compares against it.
    /// </summary>
    public static Transform startParent;

    Transform bod;


    public int itemID;
    public int durab;
    public int pocet;
    public int lvl ;
    /// <summary>
    /// Inventory column this item mirrors; 0 means it has no column, which skips loading, clearing
    /// and restoring.
    /// </summary>
    public int inSlot;
    public GameObject Tooltip;

    /// <summary>
    /// When set, dragging leaves a copy at the start position, and the dragged object destroys
    /// itself if the drop falls back.
    /// </summary>
    public bool duplicate;

    public bool nomove;

    GameObject atacheditem;

    Vector2 sd = Vector2.zero;
    Vector2 loc = Vector2.zero;

    void Awake()
    {

        // Throws if no object named Bod exists, because Find then returns null.
        bod = GameObject.Find("Bod").transform;
        

    }

    void OnEnable()
    {

        if (inSlot != 0)
        {
            // An empty column (item id 0) removes this item instead of loading it.
            if (Main_menu.PD.Inventory[0, inSlot] ==0) Destroy(this.gameObject);
            else
            {
                 itemID = Main_menu.PD.Inventory[0, inSlot];
                 durab = Main_menu.PD.Inventory[1, inSlot];
                 pocet = Main_menu.PD.Inventory[2, inSlot];
                 if (inSlot == 103 || inSlot == 104)	{transform.Find("Text").GetComponent<Text>().text =""+pocet;}
                 lvl =	Main_menu.PD.Inventory[3, inSlot];
            }


        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (nomove)
        {            
            return;        
        }

        Main.isDraged = true;

        //kompenzeia pre scale shopu
        if (Main_menu.WinOpen[Main_menu.cisloshopu])
        {
            // Turns sizeDelta into far edges, treating loc as the top-left corner: loc (100, 500)
            // with size (300, 200) gives sd (400, 300), so the drop area is x 100 to 400 and y 300
            // to 500.
            sd = GameObject.Find("MultakShop").GetComponent<RectTransform>().sizeDelta;
            loc = GameObject.Find("MultakShop").GetComponent<RectTransform>().transform.position;
            
            sd.x += loc.x;
            sd.y = loc.y - sd.y;                   
        }

        Debug.Log("begin drag");

        ItemBeginDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        
        if (duplicate)
        {
            // The copy stays at the start position under the old parent while this object is
            // dragged.
            GameObject go = Instantiate(gameObject, startPosition, Quaternion.identity) as GameObject;
            go.transform.SetParent(startParent, false);
        }        

        if (inSlot != 0)//je v plote
        {
            // The column reads as empty during the drag, and the fall-back path in OnEndDrag
            // writes the cached fields back.
            Main_menu.PD.SetInventory(0, inSlot, 0);
            Main_menu.PD.SetInventory(1, inSlot, 0);
            Main_menu.PD.SetInventory(2, inSlot, 0);
            Main_menu.PD.SetInventory(3, inSlot, 0);

            if(!Main_menu.isJoy){EventSystem.current.SetSelectedGameObject(null);}

            GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
            GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(3);

            if (inSlot < 100) Main_menu.set_shoptype = 0;
            else Main_menu.set_shoptype3 = 0;
            

        }
       
       
        // Bod becomes the last sibling so that it and the item placed under it render above the
        // other UI.
        bod.transform.SetAsLastSibling();
        transform.SetParent(bod);

        // Lets pointer raycasts pass through the dragged item to whatever lies beneath it;
        // OnEndDrag restores this.
        GetComponent<CanvasGroup>().blocksRaycasts = false;


              
        // While window 3 is open, colours the ship slots named by the item's slot1 and slot2
        // green; OnEndDrag sets them back to white under the same conditions.
        if (Main_menu.item[itemID].slot1 != 0 && Main_menu.WinOpen[3])
        {
            Transform cont = GameObject.Find("ShipContainer").transform;
            cont.Find("Slot" + Main_menu.item[itemID].slot1).GetComponent<Image>().color =Color.green;           
        }

        if (Main_menu.item[itemID].slot2 != 0 && Main_menu.WinOpen[3])
        {            
          Transform cont = GameObject.Find("ShipContainer").transform;
          cont.Find("Slot" + Main_menu.item[itemID].slot2).GetComponent<Image>().color = Color.green;          
            
        }
		
    }

    

    public void OnDrag(PointerEventData eventData)
    {
       
        if (nomove)
        {
            return;
        }
        // Places the item's pivot at the pointer, with no offset from the point where it was
        // grabbed.
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (nomove)
        {
            return;
        }

        Main.isDraged = false;

        if (Main_menu.item[itemID].slot1 != 0 && Main_menu.WinOpen[3])
        {
            Transform cont = GameObject.Find("ShipContainer").transform;
            cont.Find("Slot" + Main_menu.item[itemID].slot1).GetComponent<Image>().color = Color.white;
        }
        
        if (Main_menu.item[itemID].slot2 != 0 && Main_menu.WinOpen[3])
        {
            Transform cont = GameObject.Find("ShipContainer").transform;
            cont.Find("Slot" + Main_menu.item[itemID].slot2).GetComponent<Image>().color = Color.white;
        }

		ItemBeginDragged = null;
        
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        // && binds tighter than ||, so this runs when the parent is startParent or when the parent
        // sits at negative x and y.
        if (transform.parent == startParent || transform.parent.position.x < 0 && transform.parent.position.y < 0)
        {
            bool inparent=false;


            if(Main_menu.WinOpen[Main_menu.cisloshopu])
            {
                if (transform.position.x > loc.x) //je vo vnutri okna
                {
                    if (transform.position.x < sd.x)
                    {
                        if (transform.position.y < loc.y)
                        {
                            if (transform.position.y > sd.y)
                            {
                                inparent = true;
                            }

                        }
                    }
                   
                }
            }
           


            if (Main_menu.WinOpen[Main_menu.cisloshopu] && inSlot > 0 && inparent) //predavame v shope
            {

               


               
                // Credits are added only when mselect is 3, but the object is destroyed either
                // way.
                if (transform.parent != startParent)
                {
                    

                    if (Main_menu.mselect ==3) //sme v shope
                    {
                        // The price is avg_price raised by item_avrg percent, times pocet for
                        // stockable items, scaled by durab over durability, then times lvl. For
                        // example, 200 at 10% is 220, times 3 is 660, at durab 50 of 100 is 330,
                        // and at lvl 2 is 660; lvl 0 gives 0.
                        int cenaitemu = 0;
                        Debug.Log("predaj 1");
                        //je v shope           

                        cenaitemu = Mathf.RoundToInt(Main_menu.item[itemID].avg_price + Main_menu.item[itemID].avg_price / 100f * Main_menu.item_avrg[Main_menu.cisloshopu + Main_menu.CrossThis, itemID]);

                        if (Main_menu.item[itemID].stockable) cenaitemu *= pocet; //hodnota za cely stack

                        //kalkulacia zlavy durability                   
                        cenaitemu = (int)(cenaitemu * (1f / Main_menu.item[itemID].durability * durab));


                        //kalkuluj aj level

                        cenaitemu *= lvl;


                        Main_menu.zalmoney += cenaitemu; //pripocitaj kredity

                        Main_menu.set_shoptype = 0;

                    }

                    Destroy(gameObject);
                }

            }
            else  //vyhadzujeme lebo nesedi slot
            {


                if (inSlot != 0)
                {
                    Debug.Log("INSLOT");
                    transform.position = startPosition;
                    if (transform.parent != startParent)
                    {
                        // Keeps the world position, which was just reset to startPosition.
                        transform.SetParent(startParent,true);
                    }

                    Main_menu.PD.SetInventory(0, inSlot, itemID);
                    Main_menu.PD.SetInventory(1, inSlot, durab);
                    Main_menu.PD.SetInventory(2, inSlot, pocet);
                    Main_menu.PD.SetInventory(3, inSlot, lvl);

                    // Returning an item to column 109 sets aktivate on the main ship's AnimShield.
                    if (inSlot == 109)
                    {
                        Ship shipscript = Main.main_ship.GetComponent<Ship>();
                        AnimShield shield = shipscript.ShieldObject.GetComponent<AnimShield>();
                        shield.aktivate = 1;
                    }
                    
                }
                

                // The copy made in OnBeginDrag stays at the start, so the dragged duplicate is
                // removed.
                if (duplicate)
                 {
                     Destroy(this.gameObject);                   
                }

                
                Main_menu.SaveAllLocall();
            }



            
           
            

        }
        
        // Runs whichever branch ran above. Item id 1 in any of columns 1 to 18 sets FirstState to
        // 2, and item id 1 in column 101 sets it to 3, overriding 2.
        if (Main_menu.FirstHangar )
        {
            if (Main_menu.FirstState < 3)
            {
                bool foundminer = false;
                for (int i = 1; i < 19; i++)
                {
                    if (Main_menu.PD.Inventory[0, i] == 1 )
                    {
                        foundminer = true;
                    }
                }
                if (foundminer) Main_menu.FirstState = 2;


                if (Main_menu.PD.Inventory[0, 101] == 1 )
                {
                    Main_menu.FirstState = 3;
                }
            }
       }

    }

   
    
}
