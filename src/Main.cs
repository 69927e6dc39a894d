/*
 * Runs the in-flight HUD, audio, target picking and lock-on each frame, working through static
 * state shared with Main_menu, Camera_move and Ship. Start caches the AudioSource components by
 * index and finds the object poolers and reticle RectTransforms by name. Update then runs blocks
 * that don't depend on each other: countdown overlays, the music fade and game-state transitions.
 * Only in game state 2 it also sizes the reticle, builds the lock, plays queued cues, drives the
 * scan and mining beams, steps the speed, shows weapon slots from the inventory, raycasts for a
 * candidate and feeds the message log. Many public static fields act as mailboxes: other code sets
 * a flag, text or code, and Update acts on it and then clears it. The static helpers VypisDmg,
 * VypisExp, VypisLvlUp and AddAIExp use textpooler, so they need Start to have run first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Compared with Main_menu.typ_ovladania cast to int. Dotyk (0) uses the raycast branch that
    /// needs isAlive; Mys (1) swaps Weapon slots in Start and uses the raycast branch that needs no
    /// isAlive check.
    /// </summary>
    public enum Typ { Dotyk, Mys }
    public enum keync { Lazer, rocket1, rocket2, energy, speedUp, speedDown, outsidePadle, insidePadle, brzda, max_speed, joystick }
    /// <summary>
    /// Layers tested by both picking raycasts in Update; a collider outside this mask can never
    /// become the candidate target.
    /// </summary>
    public LayerMask layermask_ray;
    public byte set_spacetype = 1;
    public static byte speed_zone = 1;
    public static byte aibutton = 0;
    public static byte repairbutton = 0;
    public static float mousex;
    public static float mousey;
    /// <summary>
    /// Copies of mousex and mousey, taken when a raycast picks an enemy in mouse mode or a visible
    /// Friendly-layer object in mselect 3. A touch-mode enemy hit does not copy them.
    /// </summary>
    public static float zalmousex;
    public static float zalmousey;

    public static byte aktive_trade_type = 1;

    /// <summary>
    /// Written by the raycast in Update every frame of game state 2. SetKurzor turns it into
    /// Kurzor_type 2, and a new lock marker gets typ_lock 1 while it is set.
    /// </summary>
    public static bool slow_aim = false;

    /// <summary>
    /// Prefab instantiated under the canvas each time a lock completes; the instance is kept in
    /// atachedmarker.
    /// </summary>
    public GameObject Marker_target;
    Transform midleweapon;
    public Texture arrow;
    public Texture crosshair;
    public Texture crosshair2;
    Transform spawn;
    public Texture2D cursorTexture;
    public Texture2D crossTexture;
    public Texture2D crossTexture2;
    public Texture2D crossTexture3;
    public CursorMode cursorMode;
    /// <summary>
    /// Candidate under the reticle. Update sets it to null and then refills it from the raycast
    /// near the end of the frame, so the lock logic earlier in Update always sees the previous
    /// frame's candidate.
    /// </summary>
    GameObject zamerany_objx;
    /// <summary>
    /// Locked target. It replaces the candidate only after the lock timer fills, and the scan and
    /// mining beams aim at it.
    /// </summary>
    public static GameObject zamerany_obj;
    /// <summary>
    /// Marker instance for the current lock. It is destroyed when a new lock replaces it, or when
    /// zamerany_obj becomes null while jelocknuty is set.
    /// </summary>
    GameObject atachedmarker;
    public static byte zvec = 0;
    public static bool vystrel = false;
    /// <summary>
    /// Recomputed from crossTexture every time a crosshair type is applied, so the other crosshair
    /// textures also use crossTexture's centre.
    /// </summary>
    Vector2 hotSpot = Vector2.zero;
    /// <summary>
    /// station, asteroid and turret are reset to 0 at the start of each state-2 frame's picking
    /// pass and set to 1 by the tag of the raycast hit.
    /// </summary>
    public static byte station = 0;
    public static byte asteroid = 0;
    public static byte turret = 0;
    public static byte rocket = 0;
    /// <summary>
    /// One flag per weapon index. Update consumes indices 5 and 6 and clears them once handled.
    /// </summary>
    public static bool[] isShot = new bool[11];
    /// <summary>
    /// Same length as keync: the first seven entries start false and the last four start true.
    /// </summary>
    public static bool[] isWeaponEnabled = {false,false,false,false,false,false,false,true,true,true,true};
    public static bool armed = false;
    public static bool details = true;
    public static short gui_shield = 0;
    public static short gui_kmh = 0;
    public static short gui_energy = 0;
    public static short gui_hull = 0;

    /// <summary>
    /// 0 selects cursorTexture with a top-left hotspot; 1 to 4 select crosshair textures centred on
    /// hotSpot. SetKurzor applies it.
    /// </summary>
    public static byte Kurzor_type = 1;
    public static byte typlock = 0;
    /// <summary>
    /// Counts down in real seconds inside Update while it is above zero; the last step can leave it
    /// slightly negative.
    /// </summary>
    public static float volny_vybuch = 0f;
    /// <summary>
    /// Prefab for the success popup; a copy is instantiated whenever success is non-empty in game
    /// state 2.
    /// </summary>
    public GameObject Vyskakovaci_text;
    /// <summary>
    /// Non-empty text is turned into a popup, coloured with succes_color, on the next state-2 frame
    /// and then cleared, so each string shows once.
    /// </summary>
    public static string success = string.Empty;
    public static Vector3 succes_position = Vector3.zero;
    public static Color succes_color = Color.white;
    /// <summary>
    /// txt1 to txt5 form the message log: txt1 holds the newest line and each new line pushes the
    /// others down one place.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txt5;
    public Text txt6;
    Vector3 scale;

    AudioSource flyMusic1;
    AudioSource audioEnemy;
    AudioSource audioShip;
    AudioSource audioCink;
    AudioSource audioLoot;
    AudioSource audioEnergy;
    AudioSource audioJump;
    AudioSource audioThunder;
    AudioSource audioWelcome;
    AudioSource audioShielddown;
    AudioSource flyMusic2;
    AudioSource audioShipAccelerate;
    AudioSource audioSkillup;
    AudioSource audioLevelStart;
    AudioSource audioLevelAmbient;
    AudioSource audioSlider;
    AudioSource audioEPB;
    AudioSource audioEPR;
    AudioSource audioFPS;
    AudioSource audioBAS;
    AudioSource audioRAS;
    AudioSource audioBAD;
    AudioSource audioRAD;
    AudioSource audioBADR;
    AudioSource audioRADR;
    AudioSource audioBAR;
    AudioSource audioRAR;
    /// <summary>
    /// The array sizes 3, 4 and 2 match the Random.Range upper bounds used for the hit and power-up
    /// cues in Update.
    /// </summary>
    AudioSource[] audioShipHitNormal = new AudioSource[3];
    AudioSource[] audioShipHitCritical = new AudioSource[4];
    AudioSource[] audioPowerUp = new AudioSource[2];

    public static int AILevelPoint = 0;
    public static Transform main_ship = null;
    public static bool drag = false;
    public static short Help_status = -1;
    public static bool ActiveHelp = false;

    public static bool quakni = false;
    public static bool cinkni = false;
    /// <summary>
    /// Set false three seconds after each entry into game state 2 by the OffAllStarts coroutine.
    /// </summary>
    public static bool firstrun = true;
    public static bool enemy_detected = false;
    public static bool jelocknuty = false;
    public static byte local_jump_status = 0;
    public static float Minimum_distance_jump = 2000f;

    /// <summary>
    /// True while the left mouse button is held, but forced false whenever the pointer is over a UI
    /// element.
    /// </summary>
    public static bool bmouse0 = false;
    public static bool isDraged = false;

    public static byte zone = 1;
    public static byte ActionSlot = 0;
    /// <summary>
    /// Lines queued for the message log, joined with '|'. Update in game state 2 splits the text,
    /// shows the lines and clears it; AddAIExp appends to it with a separator.
    /// </summary>
    public static string addtext = string.Empty;
    /// <summary>
    /// Shown in the questprogress text on the next state-2 frame and then cleared.
    /// </summary>
    public static string addtext_proggress = string.Empty;
    public static bool change_ai = false;
    public static bool minning = false;
    public static bool scanning = false;
    public static bool hacking = false;
    public static bool jumping = false;
    public static short jump_distance = 0;
    public static bool isloot = false;
    public static bool AutoLoot = true;
    /// <summary>
    /// zalstrelec, zaltime and zaldmg remember the last damage popup, so VypisDmg can merge quick
    /// repeat hits into it.
    /// </summary>
    public static byte zalstrelec = 0;
    public static float zaltime = 0;
    public static bool zalcritical = false;
    public static short zaldmg = 0;
    public static bool Anim2text = false;
    public static bool prepare_energy = false;
    public static bool zal_money = false;
    public static float[] bumtime = { 0, 0 };
    public static bool isAlive = false;
    /// <summary>
    /// Cue code from 1 to 16, handled once per state-2 frame unless multakfade is set. A code
    /// written during the fade stays pending, and a newer write replaces an older one that is still
    /// pending.
    /// </summary>
    public static byte playfx = 0;
    /// <summary>
    /// Last cursor type passed to Cursor.SetCursor. It starts at 0, so the first SetKurzor call
    /// applies the cursor unless Kurzor_type is also 0.
    /// </summary>
    private byte zalkurzortype = 0;
    /// <summary>
    /// Starts at a value game_state never takes, so the first Update always runs the transition
    /// block.
    /// </summary>
    private int zalgamestate = -10;
    public static bool destroylock = false;
    /// <summary>
    /// Indices 1, 3 to 6 and 9 are driven by inventory slots; in mouse mode Start copies 11, 13 to
    /// 16 and 19 into them, so the array must reach index 19 there.
    /// </summary>
    public GameObject[] Weapon;
    public static string space_name;
    public GameObject spacename;
    public GameObject spacezone;
    public GameObject questprogress;
    /// <summary>
    /// lr and lr2 draw the mining beam and lr3 to lr6 draw the scanner beams; pars is the mining
    /// particle effect.
    /// </summary>
    public LineRenderer lr;
    public LineRenderer lr2;
    public LineRenderer lr3;
    public LineRenderer lr4;
    public LineRenderer lr5;
    public LineRenderer lr6;
    public ParticleSystem pars;
    /// <summary>
    /// 0 means the scanner beam widths still have to be measured from the target's bounds; it goes
    /// back to 0 when scanning stops.
    /// </summary>
    float asteroid_size = 0;
    /// <summary>
    /// Grows by 10.7 every scanning frame, so the sweep speed follows the frame rate, not time.
    /// </summary>
    float scanpos = 0;

    /// <summary>
    /// Found by scene object name in Start and kept static so the static helpers can take pooled
    /// objects.
    /// </summary>
    public static NewObjectPoolerScript audioBlast;
    public static NewObjectPoolerScript strela3Shot;
    public static NewObjectPoolerScript endBlast;
    public static NewObjectPoolerScript textpooler;
    public static NewObjectPoolerScript lootpooler;
    public static Vector3 zalpos;
    /// <summary>
    /// Last damage text object, so a merged hit can rewrite its number in place.
    /// </summary>
    public static GameObject zaltxtp;
    public static GameObject jump_object;
    public GameObject dialog;
    public GameObject PlayerTable;
    public GameObject PlayerTableTeam;
    bool looktab = false;
    /// <summary>
    /// Music volume, kept between 0 and 0.9 by the fade in Update.
    /// </summary>
    float suspense_volume = 0;

    /// <summary>
    /// Steps only between type 1 and one of the types 2, 3 or 4, never straight between two of
    /// those. slow_aim is checked first. So with slow_aim and asteroid both set, type 1 becomes 2
    /// and the asteroid test then sees 2 and does nothing. If slow_aim has just cleared and
    /// asteroid is set, 2 becomes 1 and then 4 in the same call. SetCursor runs only when the
    /// result differs from zalkurzortype.
    /// </summary>
    private void SetKurzor()
    {
        if (slow_aim && Kurzor_type == 1) // lock_objekt
        {
            Kurzor_type = 2;
        }
        if (!slow_aim && Kurzor_type == 2) // lock_objekt
        {
            Kurzor_type = 1;
        }

        if (asteroid == 1 && Kurzor_type == 1) // lock_objekt
        {
            Kurzor_type = 4;
        }
        if (asteroid == 0 && Kurzor_type == 4)
        {
            Kurzor_type = 1;
        }

        if (turret == 1 && Kurzor_type == 1) // lock_objekt
        {
            Kurzor_type = 3;
        }
        if (turret == 0 && Kurzor_type == 3)
        {
            Kurzor_type = 1;
        }
    
        if (zalkurzortype != Kurzor_type)
        {
            zalkurzortype = Kurzor_type;

            if (Kurzor_type == 0)
            {
                Cursor.SetCursor(cursorTexture, Vector2.zero, cursorMode);
            }
            else
            {
                // Integer division: a 33×33 texture gives a hotspot of (16,16). Types 3 and 4 both
                // use crossTexture3.
                hotSpot = new Vector2(crossTexture.width / 2, crossTexture.height / 2);
                if (Kurzor_type == 1)
                    Cursor.SetCursor(crossTexture, hotSpot, cursorMode);
                if (Kurzor_type == 2)
                    Cursor.SetCursor(crossTexture2, hotSpot, cursorMode);
                if (Kurzor_type == 3)
                    Cursor.SetCursor(crossTexture3, hotSpot, cursorMode);
                if (Kurzor_type == 4)
                    Cursor.SetCursor(crossTexture3, hotSpot, cursorMode);
            }
        }


    }

    /// <summary>
    /// Returns basic_value + level × add_value_per_level for an active skill and 1 for an inactive
    /// one. For example, basic 50, level 3 and step 5 give 65.
    /// </summary>
    public static float AIValue(byte aivalue)
    {
        if (Main_menu.aicka[aivalue].active)
            return Main_menu.aicka[aivalue].basic_value + Main_menu.aicka[aivalue].level * Main_menu.aicka[aivalue].add_value_per_level;
        else
            return 1;
    }

    /// <summary>
    /// A hit from the same strelec within 0.6 s of the run's first hit, with both damages non-zero,
    /// adds to the existing popup instead of spawning a new one. Trace: 30 at t=1.0 and 20 at t=1.4
    /// show "50". zaltime is not refreshed on a merge, so a third hit at t=1.7 starts a new popup.
    /// When zaltxtp is null the merged hit updates nothing.
    /// </summary>
    public static void VypisDmg(Vector3 pos, short dmg,byte strelec, bool critical)
    {
        if (Time.time - zaltime < 0.6f && strelec == zalstrelec && dmg != 0 && zaldmg != 0)
        {
            if (zaltxtp != null)
            {
                zaldmg = (short)(zaldmg + dmg);
                zaltxtp.GetComponent<SuccesScript2>().txt = string.Empty + zaldmg;
            }
        }
        else
        {
            zaltime = Time.time;
            zalstrelec = strelec;
            zaldmg = dmg;
            // strelec 5 with zero damage shows nothing, but the timing fields above are still
            // updated. zaldmg is now 0, so the next hit cannot merge.
            if (strelec == 5 && dmg == 0)
            { }
            else
            {
                GameObject go = textpooler.GetPooledObject();
                zaltxtp = go;
                // Zero damage shows a miss text for strelec 1, 2 or 3; for any other strelec, txt
                // is not assigned here.
                if (dmg == 0)
                {
                    if (strelec == 2)
                    {
                        go.GetComponent<SuccesScript2>().txt = Main_menu.PD.GetText(345);
                    }
                    if (strelec == 1)
                    {
                        go.GetComponent<SuccesScript2>().txt = Main_menu.PD.GetText(360);
                    }
                    if (strelec == 3)
                    {
                        go.GetComponent<SuccesScript2>().txt = Main_menu.PD.GetText(360);
                    }

                    go.GetComponent<SuccesScript2>().miss = true;
                    go.GetComponent<SuccesScript2>().critical = false;

                }
                else
                {
                    go.GetComponent<SuccesScript2>().txt = string.Empty + dmg;
                    go.GetComponent<SuccesScript2>().critical = critical;
                    go.GetComponent<SuccesScript2>().miss = false;
                }
                go.GetComponent<SuccesScript2>().strelec = strelec;
                go.GetComponent<SuccesScript2>().position = pos;
                go.SetActive(true);
            }
        }
    }
    /// <summary>
    /// expa 25 gives "+25 " followed by the looked-up text and a period. strelec 100 tags the
    /// popup, and the merge fields are left untouched, so a later VypisDmg can still merge into the
    /// previous damage text.
    /// </summary>
    public static void VypisExp(Vector3 pos, int expa)
    {
        GameObject go = textpooler.GetPooledObject();

            go.GetComponent<SuccesScript2>().txt = "+" + expa + " "+ Main_menu.PD.GetText(43)+".";

            go.GetComponent<SuccesScript2>().critical = false;
            go.GetComponent<SuccesScript2>().miss = false;
        
        go.GetComponent<SuccesScript2>().strelec = 100;
        go.GetComponent<SuccesScript2>().position = pos;
        go.SetActive(true);
    }
    /// <summary>
    /// Also queues cue 8, so Update plays audioSkillup. The popup uses strelec 101.
    /// </summary>
    public static void VypisLvlUp(Vector3 pos, string str)
    {
        playfx = 8;

        GameObject go = textpooler.GetPooledObject();

        go.GetComponent<SuccesScript2>().txt = string.Empty+ str + string.Empty;

        go.GetComponent<SuccesScript2>().critical = false;
        go.GetComponent<SuccesScript2>().miss = false;

        go.GetComponent<SuccesScript2>().strelec = 101;
        go.GetComponent<SuccesScript2>().position = pos;
        go.SetActive(true);
    }
    /// <summary>
    /// Skills at or above lvlmax are ignored. An inactive skill is only activated, saved under
    /// "AI"+index and announced; it gets no experience on that call. For an active skill,
    /// spomalovac is counted down, and experience is added only when it reaches 0 or goes above
    /// 250. It then restarts at the current level, so a level-3 skill gains experience on every
    /// third call.
    /// </summary>
    public static void AddAIExp(byte aivalue, int addexperience)
    {
        if (Main_menu.aicka[aivalue].level < Main_menu.aicka[aivalue].lvlmax)
        {
            if (Main_menu.aicka[aivalue].active)
            {
                Main_menu.aicka[aivalue].spomalovac--;
                if (Main_menu.aicka[aivalue].spomalovac == 0 || Main_menu.aicka[aivalue].spomalovac > 250)
                {
                    Main_menu.aicka[aivalue].spomalovac = Main_menu.aicka[aivalue].level;
                    Main_menu.aicka[aivalue].exp += addexperience;
                    // Reaching need_exp_to_next_level always resets exp to 0, but level rises only
                    // while level+1 < lvlmax. With lvlmax 10 the level stops at 9, and later
                    // threshold hits just reset exp.
                    if (Main_menu.aicka[aivalue].exp >= Main_menu.aicka[aivalue].need_exp_to_next_level)
                    {
                        Main_menu.aicka[aivalue].exp = 0;
                        if (Main_menu.aicka[aivalue].level + 1 < Main_menu.aicka[aivalue].lvlmax)
                        {
                            Main_menu.aicka[aivalue].level++;
                            // Only a level-up writes to storage here; experience added without a
                            // level-up is not saved by this method.
                            Main_menu.SaveInt("AIExp"+ aivalue, 0,false);
                            Main_menu.SaveInt("AILvl" + aivalue, Main_menu.aicka[aivalue].level,false);
                            if (addtext != string.Empty)
                            {
                                addtext = addtext+"|";
                            }
                            string subtext0s1 = Main_menu.PD.GetText(142);
                            subtext0s1 = subtext0s1.Replace("{SKILL}", Main_menu.PD.GetTextName(Main_menu.aicka[aivalue].name));
                            addtext = addtext+"<color=#1DFD44FF>"+subtext0s1+"</color>";
                            // Screen point at mid-width, one third of the height up from the
                            // bottom and 10 units in front of the camera, converted to world space
                            // for the popup.
                            Vector3 pos2 = new Vector3(Screen.width / 2f, Screen.height / 3f, 10.0f);
                            pos2 = Camera.main.ScreenToWorldPoint(pos2);

                            subtext0s1 = Main_menu.PD.GetText(433);
                            subtext0s1 = subtext0s1.Replace("{SKILL}", Main_menu.PD.GetTextName(Main_menu.aicka[aivalue].name));

                            VypisLvlUp(pos2, subtext0s1 + " +1");
                            change_ai = true;
                        }
                    }
                    else
                    {
                        // Experience was added without a level-up: the log gets a progress line
                        // with the skill name spliced into the colour markup.
                        if (addtext != string.Empty)
                        {
                            addtext = addtext + "|";
                        }
                        string subtext0s0 = Main_menu.PD.GetText(140);
                        subtext0s0 = subtext0s0.Replace("{SKILL}", "</color> <color=#1DFD44FF>" + Main_menu.PD.GetTextName(Main_menu.aicka[aivalue].name) + "</color><color=#00ff0099>");

                        addtext = addtext + "<color=#00ff0099>" + subtext0s0 + "</color>";
                        change_ai = true;
                    }
                }
            }
            else
            {
                // First use of an inactive skill: it is marked active in memory and in storage,
                // and change_ai tells other code to refresh.
                if (addtext != string.Empty)
                {
                    addtext = addtext + "|";
                }
                addtext = addtext +"<color=#00ff0099>"+Main_menu.PD.GetText(136)+"</color>";
                addtext = addtext + "<color=#1DFD44FF>" + Main_menu.PD.GetTextName(Main_menu.aicka[aivalue].name) + "</color>";
                Main_menu.SaveInt("AI" + aivalue, 1,false);
                Main_menu.aicka[aivalue].active = true;
                change_ai = true;
            }
        }

    }
    public static Vector2 Joy = new Vector2(0f, 0f);
    /// <summary>
    /// 1 sends the reticle to PosTarget and builds the lock; 2 sends it back to its starting place
    /// and clears lock progress.
    /// </summary>
    public static int isTarget = 0;
    public static bool TargetSelected = false;
    /// <summary>
    /// Must be above 0 for the lock timer to advance.
    /// </summary>
    public static float TargetDistance = 0;
    /// <summary>
    /// speedKeyUp and speedKeyDown act like the SpeedUp and SpeedDown buttons in the speed-step
    /// block of Update.
    /// </summary>
    public static bool speedKeyUp = false;
    public static bool speedKeyDown = false;


    /// <summary>
    /// Runs before the first Update. It binds cached fields to AudioSource indices 1 to 34 and
    /// poolers and RectTransforms to scene names; a reordered component list or a renamed object
    /// changes or breaks these bindings. It also records the reticle's first size, position and
    /// rotation, which Update scales and returns to.
    /// </summary>
    void Start()
    {
        if (Main_menu.space_type != 0)
        {
            armed = true;
        }
        armed = true;
        // GetComponents returns the sources in their order on the GameObject; index 0 is not
        // cached here.
        AudioSource[] ac = GetComponents<AudioSource>();
        flyMusic1 = ac[1];
        audioEnemy = ac[2];
        audioShip = ac[3];
        audioCink = ac[4];

        audioLoot = ac[5];
        audioEnergy = ac[6];

        audioJump = ac[7];
        audioWelcome = ac[8];

        audioShipHitNormal[0] = ac[9];
        audioShipHitNormal[1] = ac[10];
        audioShipHitNormal[2] = ac[11];

        audioShipHitCritical[0] = ac[12];
        audioShipHitCritical[1] = ac[13];
        audioShipHitCritical[2] = ac[14];
        audioShipHitCritical[3] = ac[15];


        audioPowerUp[0] = ac[16];
        audioPowerUp[1] = ac[17];

        audioShielddown = ac[18];
        flyMusic2 = ac[19];
        audioThunder = ac[20];

        audioShipAccelerate = ac[21];
        audioSkillup= ac[22];

        audioLevelStart = ac[23];
        audioLevelAmbient = ac[24];
        audioSlider = ac[25];

        audioEPB= ac[26];
        audioEPR= ac[27];
        audioFPS= ac[28];
        audioBAS= ac[29];
        audioRAS= ac[30];
        audioBAD= ac[31];
        audioRAD= ac[32];
        audioBADR= ac[33];
        audioRADR= ac[34];
        audioBAR = ac[31];
        audioRAR= ac[32];

        txt5.text = string.Empty;
        txt4.text = string.Empty;
        txt3.text = string.Empty;
        txt2.text = string.Empty;
        txt1.text = string.Empty;
        addtext = string.Empty;
        playfx = 0;
        audioBlast = GameObject.Find("AudioPooler").GetComponent<NewObjectPoolerScript>();
        strela3Shot = GameObject.Find("ObjectPooler2").GetComponent<NewObjectPoolerScript>();

        endBlast = GameObject.Find("EndBlastPooler").GetComponent<NewObjectPoolerScript>();
        textpooler = GameObject.Find("TextPooler").GetComponent<NewObjectPoolerScript>();
        lootpooler = GameObject.Find("LootPooler").GetComponent<NewObjectPoolerScript>();

        // Mouse control takes the alternative weapon objects from indices 11 and up into the slots
        // that Update shows and hides.
        if(Main_menu.typ_ovladania == (int)Typ.Mys)
        {
            Weapon[1] = Weapon[11];
            Weapon[3] = Weapon[13];
            Weapon[4] = Weapon[14];
            Weapon[5] = Weapon[15];
            Weapon[6] = Weapon[16];
            Weapon[9] = Weapon[19];
        }
        can_transform = GameObject.Find("Canvas").transform; // for fix scaled ui
        KZacieleny = GameObject.Find("KZacieleny").GetComponent<RectTransform>();
        Main_menu.Target = GameObject.Find("Zacieleny").GetComponent<RectTransform>();
        zaciel = Main_menu.Target.sizeDelta;
        // TargetBorder is the reticle's world-space rectangle, built from the bottom-left and
        // top-right corners; Update rebuilds it whenever the reticle is resized.
        Vector3[] fourCorners = new Vector3[4];
        Main_menu.Target.GetWorldCorners(fourCorners);
        Main_menu.TargetBorder = new Rect(fourCorners[0], (fourCorners[2] - fourCorners[0]));
        // Start and end position and size for the DoubleActive shrink animation in Update.
        DA_position = DoubleActive.GetComponent<RectTransform>().localPosition;
        DA_Scale = DoubleActive.GetComponent<RectTransform>().sizeDelta;
        DAP_position = DoublePlaceholder.GetComponent<RectTransform>().localPosition;
        DAP_Scale = DoublePlaceholder.GetComponent<RectTransform>().sizeDelta;
        KITarget = GameObject.Find("KITarget").GetComponent<RectTransform>();
        itarget = GameObject.Find("ITarget").GetComponent<RectTransform>();
        iTarget2 = GameObject.Find("ITarget2").GetComponent<RectTransform>();
        // Home position and rotation the reticle returns to when isTarget is 2.
        PosTargetOriginal = KITarget.position;

        PosTargetRotation = itarget.rotation;
        iTarget3 = GameObject.Find("ITarget2").transform.Find("ITarget3").GetComponent<Image>();

        swidth = Screen.width;
        sheight = Screen.height;
    }

    bool fpsentered = false;
    /// <summary>
    /// Started on each entry into game state 2; several can overlap if the state is re-entered
    /// within three seconds.
    /// </summary>
    IEnumerator OffAllStarts()
    {
        yield return new WaitForSeconds(3.0f);
        firstrun = false;
    }
    RectTransform itarget;
    /// <summary>
    /// Reticle size read in Start, used as the 100% base when Update scales it.
    /// </summary>
    Vector2 zaciel;
    /// <summary>
    /// Previous isTarget, so a change can restart targettime.
    /// </summary>
    int zalTarget = 0;
    public static Vector3 PosTarget = Vector3.zero;
    Vector3 PosTargetOriginal = Vector3.zero;
    Quaternion PosTargetRotation;
    RectTransform iTarget2;
    Image iTarget3;
    RectTransform  KZacieleny, KITarget;
    /// <summary>
    /// Lock progress from 0 to 1, also shown as iTarget3's fill.
    /// </summary>
    float locktime = 0;
    float targettime = 0;
    /// <summary>
    /// zallAccur and zalspeedchange cache the inputs of the last reticle resize, so the resize runs
    /// only when one of them changes.
    /// </summary>
    float zallAccur = 0;
    Transform can_transform;
    float zalspeedchange = 0;
    /// <summary>
    /// Set after a speed-up step and cleared after a speed-down step or at speed 0; it keeps a held
    /// key from stepping more than once while Main_menu.accelerate stays set.
    /// </summary>
    bool ws = false;

    public GameObject SpawnImmunity;
    public Text SI_text;
    float SI_timer = 0;

    public GameObject DoubleKill;
    public Text DK_text;
    float DK_timer = 0;

    public GameObject DoubleActive;
    public GameObject DoublePlaceholder;
    public Text DA_text;

    public GameObject MNPoint;
    public Text MN_text;
    float MN_timer = 0;

    float DA_timer = 0;
    Vector2 DA_position;
    Vector2 DA_Scale;
    Vector2 DAP_position;
    Vector2 DAP_Scale;
    /// <summary>
    /// DoubleActive animation phase: 0 idle, 1 text shown, 2 sliding into the placeholder, 3 done.
    /// </summary>
    byte double_done = 0;
    int swidth = 0, sheight = 0, rat = 0;
    /// <summary>
    /// The overlay, music and transition blocks run in every state. The large block at the end runs
    /// only when zalgamestate, just synced from game_state, is 2.
    /// </summary>
    void Update()
    {


        // Once per second the counter drops and the fill becomes 1 − 0.1 × counter; 9 dropping to
        // 8 gives 0.2 and "08", as "{1:00}" pads the second argument to two digits. The counter
        // goes back to 9 while the ship is dead or the game is in state 7.
        if (Main_menu.game_state == 2 && Main_menu.spawn_immnunity)
        {
            SI_timer += 1.0f * Time.deltaTime;
            SpawnImmunity.SetActive(true);
            if (SI_timer >= 1.0f)
            {
                SI_timer = 0f;
                Main_menu.spawn_counter--;
                SI_text.text = string.Format("{1:00}", 0, Main_menu.spawn_counter);
                SpawnImmunity.transform.Find("Spawnprog").GetComponent<Image>().fillAmount = 1.0f - 0.1f * Main_menu.spawn_counter;
            }
            if (Main_menu.spawn_counter == 0)
            {
                Main_menu.spawn_immnunity = false;
            }
        }

        // Fill is 1 − counter / minning_static, so a static of 30 with counter 15 gives 0.5. When
        // the counter reaches 0 it restarts, and the local player's team score in the room custom
        // properties goes up by one: team 1 adds to ScoreB, team 2 to ScoreR. SetCustomProperties
        // then sends the change to the room.
        if (Main_menu.TeamBattle && Main_menu.game_state == 2 && Main_menu.minning_point)
        {
            MN_timer += 1.0f * Time.deltaTime;
            if(!MNPoint.activeSelf)
            {
                MNPoint.SetActive(true);
            }
            if (MN_timer >= 1.0f)
            {
                MN_timer = 0f;
                Main_menu.minning_counter--;
                MN_text.text = string.Format("{1:00}", 0, Main_menu.minning_counter);
                MNPoint.transform.Find("Minprog").GetComponent<Image>().fillAmount = 1.0f - (1f / Main_menu.minning_static * Main_menu.minning_counter);
            }
            if (Main_menu.minning_counter == 0)
            {
                Main_menu.minning_counter = Main_menu.minning_static;
                if (Main_menu.TeamBattle)
                {
                    ExitGames.Client.Photon.Hashtable props1 = PhotonNetwork.room.customProperties;
                    if ((byte)PhotonNetwork.player.customProperties["Team"] == 1)
                    {
                        if (Main_menu.Setting_voices == true)
                        {
                            audioEPB.Play();
                        }
                        byte score1 = (byte)props1["ScoreB"];
                        score1++;
                        props1["ScoreB"] = score1;
                        Main_menu.sendmessagepoint = 1;
                    }
                    if ((byte)PhotonNetwork.player.customProperties["Team"] == 2)
                    {
                        if (Main_menu.Setting_voices == true)
                        {
                            audioEPR.Play();
                        }
                        byte score2 = (byte)props1["ScoreR"];
                        score2++;
                        props1["ScoreR"] = score2;
                        Main_menu.sendmessagepoint = 2;
                    }
                    PhotonNetwork.room.SetCustomProperties(props1);

                }
            }
        }

        // Plays the same clip on entering and on leaving. Leaving is only taken while SetInOut is
        // false, so until then fpsentered stays true and the check repeats each frame.
        if (fpsentered != Camera_move.insphere)
        {
            if(Camera_move.insphere == true && fpsentered == false)
            {
                fpsentered = true;
                if (Main_menu.Setting_sounds == true)
                {
                    audioFPS.Play();
                }
            }
            if (Camera_move.insphere == false && fpsentered == true && Camera_move.SetInOut == false)
            {
                fpsentered = false;
                if (Main_menu.Setting_sounds == true)
                {
                    audioFPS.Play();
                }
            }
        }
        if (Main_menu.game_state == 2 && Main_menu.double_kill)
        {
            DK_timer += 1.0f * Time.deltaTime;
            if (!DoubleKill.activeSelf)
            {
                DoubleKill.SetActive(true);
            }
            if (DK_timer >= 1.0f)
            {
                DK_timer = 0f;
                Main_menu.double_counter--;
                DK_text.text = string.Format("{1:00}", 0, Main_menu.double_counter);
                // Fill is 1 − counter/60, so a counter of 30 gives 0.5.
                DoubleKill.transform.Find("Doubleprog").GetComponent<Image>().fillAmount = 1.0f - (0.016666668f * Main_menu.double_counter);
            }
            if (Main_menu.double_counter == 0)
            {
                Main_menu.double_counter = Main_menu.double_static;
                Main_menu.double_kill = false;
            }
        }

        if (Main_menu.double_active == false && double_done != 0)
        {
            DoubleActive.SetActive(false);
            double_done = 0;
        }
        // The timer runs at double speed. Phase 1 keeps the text for one second (timer reaches
        // 2.0). Phase 2 restarts it and lerps position and size over half a second (timer up to
        // 1.0). Phase 3 stops further updates until double_active clears and the panel is hidden.
        if (Main_menu.game_state == 2 && Main_menu.double_active && double_done < 3)
        {
            DA_timer += 2.0f * Time.deltaTime;
            if(double_done == 0)
            {
                DoubleActive.SetActive(true);
                DA_text.enabled = true;
                double_done = 1;
            }
            if (DA_timer >= 2.0f && double_done == 1)
            {
                DA_timer = 0f;
                DA_text.enabled = false;
                double_done = 2;
            }
            if(DA_timer <= 1.0f && double_done == 2)
            {
                DoubleActive.GetComponent<RectTransform>().localPosition = Vector2.Lerp(DA_position, DAP_position, DA_timer);
                DoubleActive.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(DA_Scale, DAP_Scale, DA_timer);
            }
            if (DA_timer >= 1.0f && double_done == 2)
            {
                DA_timer = 0f;
                double_done = 3;
            }
        }

        // Runs every frame while the condition holds, not only once: speed stays zero, firing
        // stops and looping engine and level sounds are stopped.
        if (Main_menu.game_state == 7 || Main_menu.multakfade ||  (isAlive == false))
        {
            Camera_move.setSpeed = 0;
            Camera_move.Speed = 0;
            vystrel = false;
            if (audioShip.isPlaying)
            {
                audioShip.Stop();
            }
            if (audioShipAccelerate.isPlaying)
            {
                audioShipAccelerate.Stop();
            }
            if (audioLevelAmbient.isPlaying)
            {
                audioLevelAmbient.Stop();
            }

            if (audioLevelStart.isPlaying)
            {
                audioLevelStart.Stop();
            }
            Main_menu.spawn_counter = 9;
        }
        // flyMusic1 keeps playing while music is on, and only its volume changes: it rises 0.3 per
        // second up to 0.9 while playsuspense counts down, reaching full in 3 s, and falls 0.2 per
        // second to 0 afterwards, taking 4.5 s.
        if (Main_menu.Setting_music == true)
        {
            if (!flyMusic1.isPlaying)
            {
                flyMusic1.Play();
            }
            if (Main_menu.playsuspense != 0)
            {
                Main_menu.playsuspense -= 1.0f * Time.deltaTime;
                if (Main_menu.playsuspense < 0)
                    Main_menu.playsuspense = 0;
                suspense_volume += 0.3f * Time.deltaTime;
                if (suspense_volume > 0.9f)
                    suspense_volume = 0.9f;
            }
            else
            {
                suspense_volume -= 0.2f * Time.deltaTime;
                if (suspense_volume < 0)
                    suspense_volume = 0;
            }
            flyMusic1.volume = suspense_volume;
        }
        if (zal_money == true)
        {
            zal_money = false;
            if (Main_menu.Setting_sounds == true)
            {
                audioCink.Play();
            }
        }

        // Runs once per change of game_state. Branches compare both the new state and the previous
        // one, so zalgamestate is updated only after the slider check.
        if (Main_menu.game_state != zalgamestate)
        {

            if (Main_menu.game_state == 3 && Main_menu.Setting_music == true)
            {
                audioLevelStart.Play();
            }
            if (Main_menu.game_state == 2)
            {
                // Slot 105 holds an item id; when it is set, Weapon[5] takes its colortype,
                // consumable and speed for the progress action.
                if(Main_menu.PD.Inventory[0, 105]!=0)
                {
                    Weapon[5].GetComponent<BScript>().typ_progress = Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype;
                    Weapon[5].GetComponent<BScript>().AINumber = (byte)Main_menu.item[Main_menu.PD.Inventory[0, 105]].consumable;
                    Weapon[5].GetComponent<BScript>().ProgressTime = Main_menu.item[Main_menu.PD.Inventory[0, 105]].speed;
                }
                ws = false;

                if (Main_menu.Setting_sounds == true)
                {
                    audioLevelAmbient.Play();
                }
            }
            if(Main_menu.game_state == 7)
            {
                Main_menu.double_kill = false;
                Main_menu.spawn_immnunity = false;
                Main_menu.double_active = false;
                txt5.text = string.Empty;
                txt4.text = string.Empty;
                txt3.text = string.Empty;
                txt2.text = string.Empty;
                txt1.text = string.Empty;
                if (Main_menu.Setting_music == true)
                {
                    if (!flyMusic2.isPlaying)
                    {
                        flyMusic2.Play();
                    }
                }
            }
            print("Main > " + Main_menu.game_state+"  stop_rot:"+ Main_menu.stop_rotation + " MFade:" + Main_menu.multakfade +" blueflag:"+ Main_menu.FlagBlueDrop + " redflag:" + Main_menu.FlagRedDrop);
            // The slider sound plays only when entering state 2 from state 7 or 3, and not while
            // WinOpen[25] is set.
            if (Main_menu.game_state == 2 && (zalgamestate == 7 || zalgamestate== 3))
            {
                if (Main_menu.WinOpen[25] == false)
                {
                    if (Main_menu.Setting_sounds == true)
                    {
                        audioSlider.Play();
                    }
                }
            }
            zalgamestate = Main_menu.game_state;
            if (zalgamestate == 2)
            {
                StartCoroutine(OffAllStarts());
                Main_menu.in_station = 0;
                space_name = Main_menu.PD.GetText(91);
                pars.Stop();
                pars.Clear();
                // mselect 3 skips the welcome clip and message.
                if (Main_menu.mselect != 3)
                {
                    print("welcome1");
                    if (Main_menu.Setting_sounds == true)
                    {
                        audioWelcome.PlayDelayed(0.5f);
                    }
                    addtext = Main_menu.PD.GetText(252, false);
                }
            }
        }


        if (zalgamestate == 2)
        {
            float speedOfClick = AIValue(11);
            if (Main_menu.improvetarget != 0)
            {
                speedOfClick = speedOfClick + Main_menu.improvetarget;
            }

            // Reticle size = zaciel × speedOfClick / 100 × max_speed_add, where max_speed_add = 1
            // − Speed/1.3, kept at 0.3 or more. Trace: zaciel 200×200, speedOfClick 65, Speed 0.65
            // give 0.5 and a 65×65 reticle. An inactive skill gives speedOfClick 1 plus any
            // improvetarget.
            float max_speed_add = 1.0f - (Camera_move.Speed / 1.3f);
            if (max_speed_add < 0.3f)
            {
                max_speed_add = 0.3f;
            }

            if (zallAccur != speedOfClick || zalspeedchange != max_speed_add)
            {
                zalspeedchange = max_speed_add;
                zallAccur = speedOfClick;
                Vector2 zac = zaciel;

                zac.x = (zaciel.x / 100 * speedOfClick);
                zac.y = (zaciel.y / 100 * speedOfClick);
                zac = zac * max_speed_add;
                Main_menu.Target.sizeDelta = zac;
                Vector3[] fourCorners = new Vector3[4];
                Main_menu.Target.GetWorldCorners(fourCorners);
                Main_menu.TargetBorder = new Rect(fourCorners[0], (fourCorners[2] - fourCorners[0]));
            }

            if (zalTarget != isTarget)
            {
                zalTarget = isTarget;
                targettime = 0;
            }
            // Lerp factor used below; it grows from 0 after each isTarget change, so the reticle
            // moves fast and lands exactly once a second has added up.
            targettime += Time.deltaTime;
            if (isTarget == 2)
            {
                itarget.rotation = PosTargetRotation;
                iTarget2.position = Vector3.Lerp(iTarget2.position, PosTargetOriginal, targettime);
                itarget.position = Vector3.Lerp(itarget.position, PosTargetOriginal, targettime);
                locktime = 0;
                iTarget3.fillAmount = locktime;
                itarget.transform.localScale = new Vector3(1, 1, 1);
            }

            // While moving to PosTarget the reticle spins at 160 degrees per second at 1.4× scale.
            // Lock time builds only once iTarget2 sits on PosTarget (Unity's Vector3 == allows a
            // tiny tolerance), the candidate differs from the current lock and TargetDistance is
            // above 0.
            if (isTarget == 1)
            {
                iTarget2.position = Vector3.Lerp(iTarget2.position, PosTarget, targettime);
                itarget.position = Vector3.Lerp(itarget.position, PosTarget, targettime);
                itarget.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                itarget.transform.Rotate(Vector3.forward, -160 * Time.deltaTime);
                if (iTarget2.position == PosTarget)
                {
                    if (zamerany_obj != zamerany_objx && TargetDistance > 0)
                    {

                        // Builds at 0.5 per second, so a lock takes two seconds. Completing it
                        // grants skill 11 one experience call and replaces any old marker.
                        locktime += 0.5f * Time.deltaTime;
                        if (locktime > 1.0f)
                        {
                            AddAIExp(11, 1);
                            itarget.rotation = PosTargetRotation;
                            TargetSelected = true;
                            locktime = 0;
                            if (atachedmarker)
                            {
                                DestroyObject(atachedmarker);
                            }
                            jelocknuty = false;
                            zamerany_obj = zamerany_objx;
                            atachedmarker = null;
                            // The marker is parented to the canvas without keeping world position
                            // and moved to first sibling, so it is drawn behind the other canvas
                            // children. slow_aim is applied after the turret check, so it wins
                            // when both are set.
                            atachedmarker = (GameObject)Instantiate(Marker_target, Vector3.zero, Quaternion.identity);
                            if (atachedmarker)
                            {
                                Main_menu.Oznaceny = atachedmarker;
                                atachedmarker.transform.SetParent(can_transform, false);
                                atachedmarker.transform.GetComponent<Image>().color = new Color(1.0f, 0.61f, 0.03f, 1.0f);

                                if (turret == 1)
                                {

                                    atachedmarker.transform.GetComponent<LockCursor>().typ_lock = 4;
                                }
                                if (slow_aim)
                                {
                                    atachedmarker.transform.GetComponent<LockCursor>().typ_lock = 1;
                                }
                                atachedmarker.transform.SetAsFirstSibling();

                                atachedmarker.transform.GetComponent<LockCursor>().Target = zamerany_obj;
                            }
                        }
                        iTarget3.fillAmount = locktime;
                    }
                }


            }

            // Each cue resets playfx to 0, so one cue plays per frame. For hits and power-ups the
            // same random index picks both the clip and the text id offset, so the spoken and
            // written lines match.
            if (playfx != 0 && !Main_menu.multakfade)
            {

                if (playfx == 1)
                {
                    playfx = 0;
                    print("welcome2");
                    if (Main_menu.Setting_voices == true)
                    {
                        audioWelcome.PlayDelayed(0.5f);
                    }
                    addtext = "AI: " + Main_menu.PD.GetText(252, false);
                }
                if (playfx == 2)
                {
                    playfx = 0;
                    int numHitNormal = UnityEngine.Random.Range(0, 3);
                    if (Main_menu.Setting_voices == true)
                        audioShipHitNormal[numHitNormal].Play();
                    addtext = "AI: " + Main_menu.PD.GetText(267 + numHitNormal, false);
                }
                if (playfx == 3)
                {
                    playfx = 0;
                    int numHitCritical = UnityEngine.Random.Range(0, 4);
                    if (Main_menu.Setting_voices == true)
                        audioShipHitCritical[numHitCritical].Play();
                    addtext = "AI: " + Main_menu.PD.GetText(270 + numHitCritical, false);
                }
                if (playfx == 4)
                {
                    playfx = 0;
                    int numPowerup = UnityEngine.Random.Range(0, 2);
                    if (Main_menu.Setting_voices == true)
                    {
                        if (audioPowerUp[0].isPlaying == true)
                        {
                            audioPowerUp[0].Stop();
                        }
                        if (audioPowerUp[1].isPlaying == true)
                        {
                            audioPowerUp[1].Stop();
                        }
                        audioPowerUp[numPowerup].Play();
                    }
                    addtext = "AI: " + Main_menu.PD.GetText(274 + numPowerup, false);
                }
                if (playfx == 5)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioShielddown.Play();
                    }
                    addtext = "AI: " + Main_menu.PD.GetText(276, false);
                }
                if (playfx == 6)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioEnergy.Play();
                    }
                }
                if (playfx == 7)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioThunder.Play();
                    }
                }
                if (playfx == 8)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioSkillup.Play();
                    }
                }
                if (playfx == 9)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioBAS.Play();
                    }
                }
                if (playfx == 10)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioRAS.Play();
                    }
                }
                if (playfx == 11)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioBAD.Play();
                    }
                }
                if (playfx == 12)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioRAD.Play();
                    }
                }
                if (playfx == 13)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioBADR.Play();
                    }
                }
                if (playfx == 14)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioRADR.Play();
                    }
                }
                if (playfx == 15)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioBAR.Play();
                    }
                }
                if (playfx == 16)
                {
                    playfx = 0;
                    if (Main_menu.Setting_voices == true)
                    {
                        audioRAR.Play();
                    }
                }
            }
            // Schedules audioEnergy after 1 s and audioJump after 2.9 s from the frame the flag is
            // seen.
            if (prepare_energy == true)
            {
                prepare_energy = false;
                if (Main_menu.Setting_sounds == true)
                {
                    audioEnergy.PlayDelayed(1f);}
                    if (Main_menu.Setting_sounds == true)
                {
                    audioJump.PlayDelayed(2.9f);
                }
            }

            if (isloot == true)
            {
                GameObject.Find("GameController").GetComponent<AddContent>().LootContent();
                if (Main_menu.Setting_sounds == true)
                {
                    audioLoot.Play();
                }
                isloot = false;
            }
            if (scanning == true && zamerany_obj)
            {

                // Centre-to-min distance of the renderer bounds is half the bounds diagonal. It is
                // measured once per scan and sets the far width of each beam to one eighth of it.
                if (asteroid_size == 0)
                {
                    midleweapon = main_ship.transform.Find("Laser_stred").transform;
                    asteroid_size = Vector3.Distance(zamerany_obj.GetComponent<Renderer>().bounds.center, zamerany_obj.GetComponent<Renderer>().bounds.min);
                    print("asteroid size:" + asteroid_size);

                    float shirka_scanner = asteroid_size / 8;
                    lr3.SetWidth(1, shirka_scanner);
                    lr4.SetWidth(1, shirka_scanner);
                    lr5.SetWidth(1, shirka_scanner);
                    lr6.SetWidth(1, shirka_scanner);
                }
                lr3.SetPosition(0, midleweapon.position);
                lr4.SetPosition(0, midleweapon.position);
                lr5.SetPosition(0, midleweapon.position);
                lr6.SetPosition(0, midleweapon.position);
                float polomer_scanu = asteroid_size / 2;
                Vector3 posss1 = zamerany_obj.transform.position;

                // Each frame adds 10.7/180 ≈ 0.059 rad to the sine argument, so one full sweep
                // takes about 106 frames. The four endpoints swing along world ±x and ±y by up to
                // half the measured size around the target.
                scanpos += 10.7f;
                posss1.x = posss1.x + Mathf.Sin(scanpos / 180) * polomer_scanu;
                lr3.SetPosition(1, posss1);

                Vector3 posss2 = zamerany_obj.transform.position;
                posss2.x = posss2.x - (Mathf.Sin(scanpos / 180) * polomer_scanu);
                lr4.SetPosition(1, posss2);

                Vector3 posss3 = zamerany_obj.transform.position;
                posss3.y = posss3.y + (Mathf.Sin(scanpos / 180) * polomer_scanu);
                lr5.SetPosition(1, posss3);

                Vector3 posss4 = zamerany_obj.transform.position;
                posss4.y = posss4.y - (Mathf.Sin(scanpos / 180) * polomer_scanu);
                lr6.SetPosition(1, posss4);

                if (scanning == true && lr3.enabled == false)
                {

                    lr3.enabled = true;
                    lr4.enabled = true;
                    lr5.enabled = true;
                    lr6.enabled = true;
                }
            }
            // Resetting asteroid_size makes the next scan measure its target again.
            if (scanning == false && lr3.enabled == true)
            {
                print("scanner disabled");
                asteroid_size = 0;
                lr3.enabled = false;
                lr4.enabled = false;
                lr5.enabled = false;
                lr6.enabled = false;
            }
            if (minning == true && zamerany_obj)
            {
                // Particles start at the laser origin, are pushed 100 units toward the target
                // along the direction from this object, and are rotated to face back toward this
                // object. The beams turn on once, and the particles start only when sounds are
                // enabled.
                midleweapon = main_ship.transform.Find("Laser_stred").transform;
                pars.transform.position = midleweapon.position;
                pars.transform.LookAt(zamerany_obj.transform.position);
                pars.transform.position = pars.transform.position + (Vector3.Normalize(zamerany_obj.transform.position - transform.position) * 100f);
                Quaternion q = Quaternion.LookRotation(transform.position - zamerany_obj.transform.position, zamerany_obj.transform.up);
                pars.transform.rotation = q;
                lr.SetPosition(0, midleweapon.position);
                lr.SetPosition(1, zamerany_obj.transform.position);
                lr2.SetPosition(0, midleweapon.position);
                lr2.SetPosition(1, zamerany_obj.transform.position);

                    if (minning == true && lr.enabled == false)
                {
                    lr.enabled = true;
                    lr2.enabled = true;
                    if (Main_menu.Setting_sounds == true && pars.isPlaying == false)
                    {
                        pars.Play();
                    }
                }
            }
            if (minning == false && lr.enabled == true)
            {
                lr.enabled = false;
                lr2.enabled = false;
                pars.Stop();
                pars.Clear();
            }
            if (success != string.Empty)
            {
                GameObject popup = (GameObject)Instantiate(Vyskakovaci_text, new Vector3(0f, 0f, 0f), Quaternion.identity);

                popup.GetComponent<Text>().text = success;
                popup.GetComponent<Text>().color = succes_color;
                success = string.Empty;
            }
            if (volny_vybuch > 0f)
            {
                volny_vybuch -= Time.deltaTime * 1f;
            }

            // Speed has three steps, 0 to 2, and the checks run so that each press moves only one
            // step. Trace: at 0, holding W gives 1 with accelerate and ws set; it stays 1 until
            // other code clears accelerate. S then works at once because ws is true. W and S are
            // ignored while chat is open.
            if (Main_menu.multakfade == false)
            {
                if (Camera_move.setSpeed == 0)
                {
                    ws = false;
                }
                if (Input.GetButton("SpeedUp")==true || speedKeyUp == true || (Input.GetKey("w") && !Main_menu.chatopen) == true)
                {
                    if (Main_menu.accelerate == false || ws == false)
                    {
                        ws = true;
                        if (Camera_move.setSpeed == 1)
                        {
                            Camera_move.setSpeed = 2;
                            Main_menu.accelerate = true;
                        }
                        if (Camera_move.setSpeed == 0)
                        {
                            Camera_move.setSpeed = 1;
                            Main_menu.accelerate = true;
                        }
                    }
                }
                if (Input.GetButton("SpeedDown")==true || speedKeyDown == true || (Input.GetKey("s") && Main_menu.chatopen == false) == true)
                {
                    if (Main_menu.accelerate == false || ws == true)
                    {
                        ws = false;
                        if (Camera_move.setSpeed == 1)
                        {
                            Camera_move.setSpeed = 0;
                            Main_menu.accelerate = true;
                        }
                        if (Camera_move.setSpeed == 2)
                        {
                            Camera_move.setSpeed = 1;
                            Main_menu.accelerate = true;
                        }
                    }
                }
            }
            else
            {
                Camera_move.setSpeed = 0;
                Camera_move.Speed = 0;
            }

            // Clicks on UI elements don't count as world clicks.
            bmouse0 = Input.GetMouseButton(0);
            if (EventSystem.current.IsPointerOverGameObject() == true)
            {
                bmouse0 = false;
            }
            station = 0;
            asteroid = 0;
            turret = 0;
            // Slots 3 to 6 follow inventory 103 to 106 and slot 9 follows 109; slot 1 is shown
            // when either 101 or 102 holds an item.
            for (int slot = 3; slot < 7; slot++)
            {
                if (Main_menu.PD.Inventory[0, 100 + slot] == 0 && Weapon[slot].activeSelf == true)
                    Weapon[slot].SetActive(false);
                if (Main_menu.PD.Inventory[0, 100 + slot] != 0 && Weapon[slot].activeSelf == false)
                    Weapon[slot].SetActive(true);
            }

            if (Main_menu.PD.Inventory[0, 109] == 0 && Weapon[9].activeSelf == true)
                Weapon[9].SetActive(false);
            if (Main_menu.PD.Inventory[0, 109] != 0 && Weapon[9].activeSelf == false)
                Weapon[9].SetActive(true);

            if (Main_menu.PD.Inventory[0, 101] == 0 && Main_menu.PD.Inventory[0, 102] == 0)
                if (Weapon[1].activeSelf == true)
                    Weapon[1].SetActive(false);
            if (Main_menu.PD.Inventory[0, 101] != 0 || Main_menu.PD.Inventory[0, 102] != 0)
                if (Weapon[1].activeSelf == false)
                    Weapon[1].SetActive(true);
            // The locked object is gone: its marker is destroyed and the lock flag cleared.
            if (zamerany_obj == null && jelocknuty == true)
            {

                if (atachedmarker)
                {
                    DestroyObject(atachedmarker);
                }
                jelocknuty = false;
            }
            // The larger of the two absolute ship speeds drives the engine sound. At 300 the
            // volume is 0.5 and the pitch 1.5; at 10 or below the sound stops while the camera
            // speed is zero.
            float mojaspeed2 = Mathf.Abs(Ship.moveSpeedx);
            float mojaspeed21 = Mathf.Abs(Ship.moveSpeedy);
            if (mojaspeed2 < mojaspeed21)
            {
                mojaspeed2 = mojaspeed21;
            }
            if (Camera_move.Speed <= 0)
            {
                if (Main_menu.Setting_sounds == true)
                {
                    if (mojaspeed2 > 10)
                    {
                        if (audioShip.isPlaying == false)
                        {
                            audioShip.Play();
                        }
                        audioShip.volume = mojaspeed2 / 600f;
                        audioShip.pitch = 1f + mojaspeed2 / 600f;
                    }
                    else if (audioShip.isPlaying == true)
                    {
                        audioShip.Stop();
                    }
                }

            }
            else
            {
                if (Main_menu.Setting_sounds == true)
                {
                    if (!audioShip.isPlaying)
                    {
                        audioShip.Play();
                    }
                    if (!audioShipAccelerate.isPlaying && Main_menu.accelerate == true)
                    {
                        audioShipAccelerate.Play();
                    }
                    if (Main_menu.accelerate == true)
                    {
                        // Volume follows Speed × 5, so Speed 0.1 already gives 0.5. When not
                        // accelerating the clip fades by 1 per second and stops at 0.
                        audioShipAccelerate.volume = Camera_move.Speed * 5;
                        audioShipAccelerate.pitch = 1f + Camera_move.Speed;
                    }
                    else
                    {
                        audioShipAccelerate.volume -= 1.0f * Time.deltaTime;
                        if (audioShipAccelerate.volume <= 0)
                        {
                            audioShipAccelerate.Stop();
                        }
                    }
                    audioShip.volume = Camera_move.Speed * 5;
                    audioShip.pitch = 1f + Camera_move.Speed;
                    if (mojaspeed2 > 10)
                    {
                        audioShip.volume = audioShip.volume + (mojaspeed2 / 600f);
                        audioShip.pitch = audioShip.pitch + (mojaspeed2 / 600f);
                    }
                }

            }
            if (enemy_detected == true)
            {
                enemy_detected = false;
                if (Main_menu.Setting_sounds == true)
                {
                    if (audioEnemy.isPlaying == false)
                    {
                        audioEnemy.Play();
                    }
                }
            }
            // ScreenPointToRay uses only the x and y of the reticle position, so the large z has
            // no effect; the 2000 limit bounds the hit.
            zamerany_objx = null;
            // Touch mode also picks stations, and asteroids outside mselect 3, and only while
            // alive. A turret collider counts as the candidate only through a parent also tagged
            // Turets, but the turret flag is set either way.
            if ( Main_menu.typ_ovladania == (int)Typ.Dotyk)
            {
                if (isAlive)
                {
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(itarget.position.x, itarget.position.y, 100000f));
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 2000f, layermask_ray))
                    {
                        if (hit.collider.gameObject.tag == "Station")
                        {
                            zamerany_objx = hit.collider.gameObject;
                            station = 1;
                        }
                        if (hit.collider.gameObject.tag == "Asteroid" && Main_menu.mselect!=3)
                        {
                            zamerany_objx = hit.collider.gameObject;
                            asteroid = 1;
                        }
                        if (hit.collider.gameObject.tag == "Turets")
                        {

                            if (hit.collider.gameObject.transform.parent.gameObject.tag =="Turets")
                            {
                                zamerany_objx = hit.collider.gameObject.transform.parent.gameObject;
                            }
                            turret = 1;
                        }
                        if (hit.collider.gameObject.tag == "Enemak")
                        {
                            slow_aim = true;
                            zamerany_objx = hit.collider.gameObject;
                        }
                        // An enemy keeps slow_aim; any other hit keeps it only for friendly targets
                        // in mselect 3.
                        else if (Main_menu.mselect==3 && hit.collider.gameObject.layer==LayerMask.NameToLayer("Friendly"))
                        {
                            if (hit.collider.gameObject.GetComponent<Renderer>().enabled)
                            {
                                slow_aim = true;
                                zamerany_objx = hit.collider.gameObject;
                                zalmousex = mousex;
                                zalmousey = mousey;
                            }
                        }
                        else
                        {
                            slow_aim = false;
                        }
                    }
                    else
                    {
                        slow_aim = false;
                    }
                }
            }
            if (Main_menu.typ_ovladania == (int)Typ.Mys)
            {
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(itarget.position.x, itarget.position.y, 1000000f));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 2000f, layermask_ray))
                {
                    // Mouse mode picks turrets only through a parent named "Turret" and never
                    // picks stations or asteroids, so those flags stay 0 here.
                    if (hit.collider.gameObject.tag == "Turets")
                    {
                        if (hit.collider.gameObject.transform.parent.gameObject.name == "Turret")
                        {
                            zamerany_objx = hit.collider.gameObject.transform.parent.gameObject;
                        }
                        turret = 1;
                    }


                    if (hit.collider.gameObject.tag == "Enemak")
                    {

                        slow_aim = true;
                        zamerany_objx = hit.collider.gameObject;
                        zalmousex = mousex;
                        zalmousey = mousey;
                    }

                    // As in the other control mode, an enemy keeps slow_aim.
                    else if (Main_menu.mselect == 3 && hit.collider.gameObject.layer == LayerMask.NameToLayer("Friendly"))
                    {
                        if (hit.collider.gameObject.GetComponent<Renderer>().enabled)
                        {
                            slow_aim = true;
                            zamerany_objx = hit.collider.gameObject;
                            zalmousex = mousex;
                            zalmousey = mousey;
                        }
                    }
                    else
                    {
                        slow_aim = false;
                    }
                }
                else
                {
                    slow_aim = false;
                }

            }


            // Each '|' segment pushes the five lines down one place and the oldest is dropped:
            // "a|b" leaves b in txt1 and a in txt2.
            if (addtext != string.Empty)
            {
                int pocet = 0;
                string[] vystr = addtext.Split('|');
                foreach (string line in vystr)
                {
                    txt5.text = txt4.text;
                    txt4.text = txt3.text;
                    txt3.text = txt2.text;
                    txt2.text = txt1.text;
                    txt1.text = line;
                    pocet++;
                }
                if (pocet == 0 && addtext != string.Empty)
                {
                    txt5.text = txt4.text;
                    txt4.text = txt3.text;
                    txt3.text = txt2.text;
                    txt2.text = txt1.text;
                    txt1.text = addtext;
                }

                addtext = string.Empty;
            }
            if (addtext_proggress != string.Empty)
            {
                questprogress.SetActive(true);
                questprogress.GetComponent<Text>().text = addtext_proggress;
                addtext_proggress = string.Empty;
            }
            // Keys 1 and 2 without left shift set rocket to 3 or 4, and only while armed.
            if (!Input.GetKey("left shift") && Input.GetKeyDown(KeyCode.Alpha1))
            {
                if (armed == true)
                {
                    rocket = 3;
                }
            }
            if (!Input.GetKey("left shift") && Input.GetKeyDown(KeyCode.Alpha2))
            {
                if (armed == true)
                {
                    rocket = 4;
                }
            }
            // The table matching the battle mode is filled once when Tab goes down and hidden when
            // Tab is released.
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (looktab == false)
                {
                        if (Main_menu.TeamBattle == false)
                        {
                            PlayerTable.SetActive(true);
                           GameObject.Find("GameController").GetComponent<AddContent>().TableContent();
                        }
                        if (Main_menu.TeamBattle == true)
                        {
                            PlayerTableTeam.SetActive(true);
                            GameObject.Find("GameController").GetComponent<AddContent>().TableContentTeam();
                        }
                }
                looktab = true;
            }
            if (Input.GetKeyUp(KeyCode.Tab) && looktab == true)
            {
                if (Main_menu.TeamBattle == false)
                {
                    PlayerTable.SetActive(false);
                }
                if (Main_menu.TeamBattle == true)
                {
                    PlayerTableTeam.SetActive(false);
                }
                looktab = false;
            }

            // Reads the item in inventory slot 105. colortype below 11 starts the progress action,
            // 4 starts scanning, 7 and 9 start hacking and 8 starts jumping.
            if (isShot[5] == true)
            {
                isShot[5] = false;
                Weapon[5].GetComponent<BScript>().typ_progress = Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype;
                Weapon[5].GetComponent<BScript>().AINumber = (byte)Main_menu.item[Main_menu.PD.Inventory[0, 105]].consumable;
                if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype < 11) //not AI consumable
                {
                    Weapon[5].GetComponent<BScript>().Progress();
                }
                if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 4)  //prepinac skenera
                {
                    scanning = true;
                }
                if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 7) // zacni hackovat
                {
                    hacking = true;
                }
                if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 8) // sakovaci skok
                {
                    jumping = true;
                }

                if (Main_menu.item[Main_menu.PD.Inventory[0, 105]].colortype == 9)
                {
                    hacking = true;
                }
            }
            // Starts Weapon[6]'s progress and turns on the mining beam, which the block above
            // draws while zamerany_obj is set.
            if (isShot[6] == true)
            {
                isShot[6] = false;
                Weapon[6].GetComponent<BScript>().Progress();
                minning = true;
            }
        }
    }
}
