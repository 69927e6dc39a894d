/*
 * Drives one HUD bar or icon per instance, with the role chosen by progress_num: experience (500),
 * hull (15), speed (16), energy (17), shield (18), shield-status icon (9) or a weapon slot (below
 * 7). Each frame it reads static game state from Main and Main_menu and maps it onto this Image's
 * fillAmount and color. The hull, speed, energy and shield roles also write the rounded values to
 * Main.gui_hull, gui_kmh, gui_energy and gui_shield, which GUI_text shows. A once-per-second tick
 * drives energy and shield regeneration. Weapon slots charge over time, decide whether firing is
 * allowed, and raise Main.isShot when a charged slot fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_progress : MonoBehaviour {

	/// <summary>
	/// Picks which block of Update runs. For weapon slots it is also the offset into inventory
	/// column 100 + progress_num and the index into Main.isWeaponEnabled and Main.isShot.
	/// </summary>
	public int progress_num;
	private Image img;
    /// <summary>
    /// Set to 1 once the slot's charge reaches full, and cleared when the slot fires or is
    /// disabled.
    /// </summary>
    public int _loaded = 0;
    /// <summary>
    /// Weapon charge from 0 to 1. It is clamped to exactly 1f, so the equality tests against 1
    /// further down hold.
    /// </summary>
    private float nabijac = 0f;
    private float vybijac =0f;
    public float _speed = 1f;
    /// <summary>
    /// change holds the last value drawn. Starting at -1 forces a redraw on the first frame.
    /// fillAmountMax is the fill span above the fixed 0.24 floor.
    /// </summary>
    private float change = -1f,fillAmountMax;
    /// <summary>
    /// Last color state applied (1 gold, 2 green, 3 red). Starting at -1 makes the first state
    /// always apply, and the guard avoids repeated Find and color writes.
    /// </summary>
    private int zalstav = -1;
    /// <summary>
    /// Seconds accumulator for the once-per-second regeneration tick.
    /// </summary>
    private float ratac = 0f;
    private bool energyclock = false,shieldclock=false;
    /// <summary>
    /// Fade progress from the opaque flash color back to the original color, from 0 to 1. A value
    /// of 1 means no fade is running.
    /// </summary>
    private float c = 1f;
    private Color col,col1;
    /// <summary>
    /// Countdown to the next blink toggle of the shield icon.
    /// </summary>
    private float blik = 1f;
    private bool blikac = false;
    /// <summary>
    /// Last experience value drawn. Starting at -1 forces the first update.
    /// </summary>
    private int expm = -1;

    // Use this for initialization
    void Start () {
        img = GetComponent<Image>();
        col = img.color;
        // The fill set in the scene counts as 100%, and values 0..100 map onto 0.24..initial fill.
        // For example, initial fill 1.0 gives fillAmountMax 0.76, so 50% hull draws
        // 0.76/100*50+0.24 = 0.62.
        fillAmountMax = img.fillAmount - 0.24f;
    }

    // Update is called once per frame
    void Update()
    {
        // Nearly every role reads Main_menu.PD, so nothing runs until player data exists.
        if (Main_menu.PD == null) return;

        // Once a second both flags are raised. The energy and shield blocks each consume their
        // flag once, so regeneration does not depend on frame rate. Any time past 1 s is discarded
        // on reset.
        ratac += 1.0f * Time.deltaTime;
        if (ratac>=1.0f)
        {
            ratac = 0f;
            energyclock = true;
            shieldclock = true;
        }

        if (progress_num == 500)
        {
            if (Main_menu.p_expm != expm)
            {
                expm = Main_menu.p_expm;
                // Percent of the experience needed for the next level (index p_levelm + 1). For
                // example, need 200 with 50 earned gives 25, so fill is 0.25. This bar uses the
                // full 0..1 range with no 0.24 floor.
                float procentexpm = 100.0f / Main_menu.expm_need[Main_menu.p_levelm + 1] * Main_menu.p_expm;

                img.fillAmount = 0.01f * procentexpm;
            }
        }

        if (progress_num==15)
        {
            // Hull percent is floored, so 37 of 120 gives 30.83 and is stored as 30.
            Main.gui_hull = (short)Mathf.FloorToInt(100f/Main_menu.p_hull_max*Main_menu.p_hull_min);
            if (Main.gui_hull != change)
            {
                // On every value change the bar flashes to an opaque copy of its color and fades
                // back to the original over one second through c.
                c = 0f;
                col1 = new Color(col.r, col.g, col.b, 1.0f);
                change = Main.gui_hull;
                img.fillAmount = fillAmountMax / 100 * Main.gui_hull+0.24f;
            }
            if (c < 1f)
            {
                c += 1 * Time.deltaTime;
                img.color = Color.Lerp(col1, col, c);
            }
        }

        if (progress_num == 16)
        {
            // Speed is stored as hundredths truncated, so Speed 0.456 gives 45.
            Main.gui_kmh = (short)(Camera_move.Speed * 100f);
            if (Main.gui_kmh != change)
            {
                c = 0f;
                col1 = new Color(col.r, col.g, col.b, 1.0f);
                change = Main.gui_kmh;
                img.fillAmount = (fillAmountMax / 100) * Mathf.FloorToInt(Camera_move.Speed * 100f)+0.24f;
            }
            if (c < 1f)
            {
                c += 1 * Time.deltaTime;
                img.color = Color.Lerp(col1, col, c);
            }
            vybijac += Time.deltaTime * Camera_move.Speed * 15f;
        }

        if (progress_num == 17)
        {
            // Inventory column 107: row 0 is the item id, row 1 the stored energy, and row 3 a
            // multiplier used for both capacity and regeneration.
            int enerid= Main_menu.PD.Inventory[0, 107];
            if (enerid != 0)
            {
                int energyaktual = Main_menu.PD.Inventory[1, 107];
                int sou = Main_menu.PD.Inventory[3, 107];
                // Capacity is damage_min times the multiplier; for example 50 * 2 = 100.
                int energymax = Main_menu.item[enerid].damage_min*sou;

                if (energyclock)
                {
                    energyclock = false;
                    // Each second energy gains item speed plus the multiplier, less 2 at setSpeed
                    // 1 or 4 at setSpeed 2. For example, speed 3, multiplier 2 and setSpeed 2 give
                    // +5-4 = +1.
                    energyaktual+= (int)(Main_menu.item[enerid].speed+sou);
                    if (Camera_move.setSpeed == 1)
                    {
                        energyaktual -= 2;
                    }
                    if (Camera_move.setSpeed == 2)
                    {
                        energyaktual -= 4;
                    }
                }

                if (energyaktual > energymax)
                {
                    energyaktual = energymax;
                }

                // This percent is taken before the lower clamp and is used only to decide whether
                // to start a flash.
                int procenta = (int)(100.0f / energymax * energyaktual);

                if (procenta != Main.gui_energy)
                {
                    c = 0f;
                    col1 = new Color(col.r, col.g, col.b, 1.0f);
                }
                if (c < 1f)
                {
                    c += 1 * Time.deltaTime;
                    img.color = Color.Lerp(col1, col, c);
                }

                // Stored energy never drops below 1, and the clamped value is written back to the
                // inventory every frame.
                if (energyaktual < 1)
                {
                    energyaktual = 1;
                }
                    
                Main_menu.PD.Inventory[1, 107] = energyaktual;
                // For example, 37 energy of 100 gives gui_energy 37.
                Main.gui_energy = (short)(100.0f / energymax * energyaktual);
            }else
            {
                // With no energy item fitted the bar and text show 1%.
                Main.gui_energy = 1;
            }

            if (Main.gui_energy != change)
            {
                change = Main.gui_energy;
                img.fillAmount = fillAmountMax / 100 * Main.gui_energy + 0.24f;
            }
        }

        if (progress_num == 18)
        {
            // Negative shield values are raised to 0 before regeneration and drawing.
            if (Main.gui_shield<0)
            {
                Main.gui_shield = 0;
            }

            // Column 109 holds the shield item, and its damage_max is added once per second.
            int shieldid = Main_menu.PD.Inventory[0, 109];
            if (shieldid != 0)
            {
                if (shieldclock)
                {
                    shieldclock = false;
                    // The sum is capped at 100, so 95 + 10 = 105 becomes 100.
                    Main.gui_shield += (short)Main_menu.item[shieldid].damage_max;
                    if (Main.gui_shield >100) Main.gui_shield = 100;
                }

                // Any change starts a flash, regeneration included. With no shield item nothing is
                // redrawn.
                if (Main.gui_shield != change)
                {
                    c = 0f;
                    col1 = new Color(col.r, col.g, col.b, 1.0f);
                    change = Main.gui_shield;
                    img.fillAmount = fillAmountMax / 100 * Main.gui_shield+0.24f;
                }
                if (c < 1f)
                {
                    c += 1 * Time.deltaTime;
                    img.color = Color.Lerp(col1, col, c);
                }
            }
        }

        // The shield-status icon reacts only when gui_shield changes. It is gold and disabled at
        // 100, green below 100, and red and blinking at 0.
        if (progress_num == 9)
        {
            if (blikac)
            {
                // Blik falls by 2 per second from 1, so the icon's visibility flips every 0.5 s.
                blik -= 2.0f * Time.deltaTime;
                if (blik <= 0)
                {
                    blik = 1.0f;
                    GameObject.Find("Weaponx9").GetComponent<Image>().enabled = !GameObject.Find("Weaponx9").GetComponent<Image>().enabled;
                }
            }

            if (Main.gui_shield != change)
            {
                // A blink ends with the icon shown, whichever phase it was in.
                if (blikac) GameObject.Find("Weaponx9").GetComponent<Image>().enabled = true;
                blikac = false;
                change = Main.gui_shield;
                // The zero check runs after the green check, so at 0 the icon goes green and then
                // red in the same frame, and zalstav ends at 3.
                if (Main.gui_shield<100) Main.isWeaponEnabled[progress_num] = true; else Main.isWeaponEnabled[progress_num] = false;
                if (!Main.isWeaponEnabled[progress_num] && zalstav != 1)
                {
                    zalstav = 1;
                    GetComponent<Image>().color = new Color(1f, 0.68f, 0f, 1f); //zlata
                }
                if (Main.isWeaponEnabled[progress_num] && zalstav != 2)
                {
                    zalstav = 2;
                    GetComponent<Image>().color = Color.green;
                }
                if (Main.isWeaponEnabled[progress_num] && Main.gui_shield == 0 && zalstav != 3)
                {
                    zalstav = 3;
                    blikac = true;
                    blik =1.0f;
                    GetComponent<Image>().color = Color.red;
                }
            }
        }

        if (progress_num < 7)
        {
            if (progress_num == 1 || progress_num == 2)
            {
                // Slots 1 and 2 use ammo in row 1. Gold means ammo is present but charging, green
                // means ammo is present and fully charged, and red means no ammo.
                if (Main_menu.PD.Inventory[1, 100 + progress_num] > 0 && nabijac != 1 && zalstav != 1)
                {
                    zalstav = 1;
                    GameObject.Find("Weaponx" + progress_num).transform.Find("Image" + progress_num).GetComponent<Image>().color = new Color(1f, 0.68f, 0f, 1f); //zlata
                }
                if (Main_menu.PD.Inventory[1, 100 + progress_num] > 0 && nabijac == 1 && zalstav != 2)
                {
                    zalstav = 2;
                    GameObject.Find("Weaponx" + progress_num).transform.Find("Image" + progress_num).GetComponent<Image>().color = Color.green;
                }
                if (Main_menu.PD.Inventory[1, 100 + progress_num] < 1 && zalstav != 3)
                {
                    zalstav = 3;
                    GameObject.Find("Weaponx" + progress_num).transform.Find("Image" + progress_num).GetComponent<Image>().color = Color.red;
                }

                // The isWeaponEnabled guards make each hide or show of the two slot images happen
                // once per transition, when an item is removed or fitted.
                if (Main_menu.PD.Inventory[0, 100 + progress_num] == 0 && Main.isWeaponEnabled[progress_num])
                {
                    Main.isWeaponEnabled[progress_num] = false;
                    GameObject.Find("Weaponx" + progress_num).GetComponent<Image>().enabled = false;
                    GameObject.Find("Weaponx" + progress_num).transform.Find("Image" + progress_num).GetComponent<Image>().enabled = false;
                }

                if (Main_menu.PD.Inventory[0, 100 + progress_num] != 0 && !Main.isWeaponEnabled[progress_num])
                {
                    Main.isWeaponEnabled[progress_num] = true;
                    GameObject.Find("Weaponx" + progress_num).GetComponent<Image>().enabled = true;
                    GameObject.Find("Weaponx" + progress_num).transform.Find("Image" + progress_num).GetComponent<Image>().enabled = true;
                }
            }
            // Slots 3 to 6 need a fitted item. While a target exists they are enabled by default,
            // with slot 5 restricted by its item's colortype and slots 3 and 4 barred from
            // asteroids.
            if (progress_num > 2 && progress_num < 7)
            {
                if (Main_menu.PD.Inventory[0, 100 + progress_num] == 0)
                {
                    Main.isWeaponEnabled[progress_num] = false;
                }
                else
                {

                    // A destroyed Unity object also tests false here.
                    if (Main.zamerany_obj){
                        Main.isWeaponEnabled[progress_num] = true;

                        // Slot 5 colortype rules: types 4 and 5 need an Asteroid target, 7 needs
                        // Turets and 9 needs MainShip. Other types accept any target.
                        if (100 + progress_num == 105 )
                        {
                            if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 4 && Main.zamerany_obj.tag != "Asteroid")
                            {
                                Main.isWeaponEnabled[progress_num] = false;
                            }
                            if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 5 && Main.zamerany_obj.tag != "Asteroid")
                            {
                                Main.isWeaponEnabled[progress_num] = false;
                            }
                            if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 7 && Main.zamerany_obj.tag != "Turets")
                            {
                                Main.isWeaponEnabled[progress_num] = false;
                            }
                            if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 9 && Main.zamerany_obj.tag != "MainShip")
                            {
                                Main.isWeaponEnabled[progress_num] = false;
                            }
                        }
                        if (progress_num < 5 && Main.zamerany_obj.tag== "Asteroid")
                        {
                            Main.isWeaponEnabled[progress_num] = false;
                        }
                    }
                    else
                    {
                        // With no target, slot 5 stays enabled only for colortypes 8, 11, 12 and
                        // 13. Slots 3, 4 and 6 keep whatever isWeaponEnabled already held.
                        if (100 + progress_num == 105 )
                        {
                            if (Main_menu.item[Main_menu.PD.Inventory[0 , 105]].colortype == 8 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 11 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 12 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 13)
                            {
                                Main.isWeaponEnabled[progress_num] = true;
                            }
                            else
                            {
                                Main.isWeaponEnabled[progress_num] = false;
                            }
                        }
                    }

                    // Slot 5 with colortype 8, 11, 12 or 13 turns green when enabled and charged,
                    // without needing a lock. Other cases fall to the branch below, which also
                    // requires Main.jelocknuty.
                    if (progress_num == 5 && Main_menu.PD.Inventory[0, 105]!=0)
                    {
                        if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 8 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 11 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 12 || Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 13)
                        {
                            if (Main.isWeaponEnabled[progress_num] == false || nabijac != 1)
                            {
                                if (zalstav != 1)
                                {
                                    zalstav = 1;
                                    GameObject.Find("WeapImage" + progress_num).GetComponent<Image>().color = new Color(1f, 0.68f, 0f, 1f); //zlata
                                }
                            }
                            if (Main.isWeaponEnabled[progress_num] == true && nabijac == 1 && zalstav != 2)
                            {
                                zalstav = 2;
                                GameObject.Find("WeapImage" + progress_num).GetComponent<Image>().color = Color.green;
                            }
                        }
                    }
                    else {

                        // Gold whenever the slot is disabled, still charging, or not locked.
                        if (Main.isWeaponEnabled[progress_num] == false || nabijac != 1 || Main.jelocknuty==false) {
                            if (zalstav != 1) {
                                zalstav = 1;
                                GameObject.Find("WeapImage" + progress_num).GetComponent<Image>().color = new Color(1f, 0.68f, 0f, 1f); //zlata
                            }
                        }
                        if (Main.isWeaponEnabled[progress_num] == true && Main.jelocknuty == true && nabijac == 1 && zalstav != 2)
                        {
                            zalstav = 2;
                            GameObject.Find("WeapImage" + progress_num).GetComponent<Image>().color = Color.green;
                        }
                    }
                }
            }

            //Nabíjanie
            if (Main_menu.PD.Inventory[0, 100 + progress_num] != 0)
            {
                // Charge rises by the item's speed per second, so speed 0.5 reaches full in 2 s.
                nabijac += Time.deltaTime * Main_menu.item[Main_menu.PD.Inventory[0, 100 + progress_num]].speed;
                if (nabijac >= 1)
                {
                    nabijac = 1f;
                    _loaded = 1;
                }
            }

            // A disabled slot is reset every frame, so it starts charging from zero when
            // re-enabled.
            if (!Main.isWeaponEnabled[progress_num])
            {
                _loaded = 0;
                nabijac = 0f;
            }

            if (progress_num == 5 && Main_menu.PD.Inventory[0,105] != 0)
            {
                // A charged slot 5 with an AI consumable (colortype above 10) triggers its action
                // automatically and starts charging again.
                if(_loaded == 1 && Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype>10)
                {
                    _loaded = 0;
                    nabijac = 0f;
                    Main_menu.StartAkcie = true;
                }
            }

            //Air Fighters
            if(Main.vystrel && _loaded == 1 && progress_num<3)
            {
                // Main.vystrel fires only slots below 3. Each charged slot consumes its charge and
                // raises isShot, and is not reset here, so slots fire again as they recharge.
                _loaded = 0;
                nabijac = 0f;
                Main.isShot[progress_num] = true;
            }
            //RoketMissil
            if (Main.rocket == progress_num && _loaded != 1)
            {
                // A rocket request for an uncharged slot is dropped rather than kept until the
                // charge is ready.
                Main.rocket = 0;
            }
            if (Main.rocket == progress_num && _loaded == 1)
            {
                Main.rocket = 0;
                _loaded = 0;
                nabijac = 0f;
                Main.isShot[progress_num] = true;
            }

            // Slots 1 and 2 use half the fill range, so charge 0.6 draws 0.3. Other slots use the
            // full range.
            if (nabijac != change)
            {
                change = nabijac;
                if (progress_num == 1 || progress_num == 2)
                {
                    img.fillAmount = nabijac / 2;
                }else
                {
                    img.fillAmount = nabijac;
                }
            }

        }

    }//update
}
