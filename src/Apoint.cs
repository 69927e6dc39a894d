/*
 * Acts on the distance between this point and Main.main_ship, checked at intervals that grow with
 * distance. Inside TriggerRange it can open a shop UI and record its number, and can recharge the
 * energy of the item in inventory slot 107 at a cost. The optional vysuvac part slides out over
 * half a second when the ship arrives and slides back and hides when it leaves. Entering and
 * leaving are tracked by isIn, so each transition happens once.
 */
using UnityEngine;

public class Apoint : MonoBehaviour
{
    public float TriggerRange = 50;
    private bool isIn = false;
    public int num;
    public bool openshop = true;
    public bool energylamp;
    public GameObject shopopen;
    private float newcas;
    private float refreshtime = 1.0f;
    public GameObject vysuvac;
    private Vector3 startpos;
    private Vector3 endpos;
    private float endy;
    private float i;


	void Start () {
        if (vysuvac)
        {
            startpos = vysuvac.transform.localPosition;
            // The part retracts by its own world height along local y.
            endy = vysuvac.transform.lossyScale.y;
            endpos = new Vector3(startpos.x, startpos.y - endy, startpos.z);
        }

        if (openshop)
        {
            shopopen.SetActive(false);
        }
    }


    void Update () {

        newcas += Time.deltaTime;
        if ((newcas > refreshtime) && Main.main_ship)
        {
            newcas = 0;
            float dis = Vector3.Distance(transform.position, Main.main_ship.position);
            // Checks are spaced by distance: 300 gives 1 s, 800 gives 2 s, 3000 gives 5 s and 6000
            // gives 10 s.
            if (dis <= 1000) refreshtime = 2.0f;
            if (dis < 500) refreshtime = 1.0f;
            if (dis > 1000) refreshtime = 5.0f;
            if (dis > 5000) refreshtime = 10.0f;
            
            if (dis < TriggerRange) 
            {
                if (energylamp)
                {
                    // Row 0 of slot 107 is the item ID, row 1 its energy and row 3 its level.
                    int ovid = Main_menu.PD.Inventory[0, 107];
                    if (ovid != 0)
                    {
                        int energy_num = Main_menu.PD.Inventory[1, 107];
                        int lvl_num = Main_menu.PD.Inventory[3, 107];
                        // Each check adds 500 energy and deducts 10 from zalmoney if the energy is
                        // below max. Example: damage_min 1000 and lvl 2 give max 2000, so 1800
                        // becomes 2300 and is capped at 2000.
                        int max_num = Main_menu.item[ovid].damage_min * lvl_num;
                        if (energy_num < max_num)
                        {
                            energy_num += 500;
                            Main_menu.zalmoney -= 10;
                        }
                        if (energy_num > max_num) energy_num = max_num;
                        Main_menu.PD.Inventory[1, 107] = energy_num;
                    }
                }

                if (!isIn)
                {
                    isIn = true;
                    // Resetting i restarts the slide on each transition.
                    i = 0;
                        if (openshop)
                        {
                            shopopen.SetActive(true);
                            // The shop number is stored as a byte, so num must fit in 0 to 255.
                            Main_menu.cisloshopu = (byte)num;
                            Main_menu.shopbutton = 0;
                        }
                }
            }//aktivacia doku
            else
            {
                if (isIn)
                {
                    isIn = false;
                    i = 0;
                    if (openshop)
                    {
                        shopopen.SetActive(false);
                    }
                }

            }
            
        }

        // At start, isIn is false and i is 0, so the part slides to endpos and is hidden during
        // the first half second.
        if (vysuvac)
        {
            if ((isIn) && (i < 1))
            {
                if (i == 0) vysuvac.SetActive(true);
                // i grows by 2 per second, so each slide takes 0.5 s.
                i += Time.deltaTime*2;
                vysuvac.transform.localPosition = Vector3.Lerp(endpos, startpos, i);

            }
            if ((!isIn) && (i < 1))
            {
                i += Time.deltaTime*2;

                if (!vysuvac)
                {
                    Debug.Log(transform.parent.name + "  " + transform.name);
                }
                vysuvac.transform.localPosition = Vector3.Lerp(startpos, endpos, i);
                if (i >= 1) vysuvac.SetActive(false);
            }


        }
    }

       
    }
