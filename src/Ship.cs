/*
 * Runs one networked player ship in a Photon match. The owning client steers, fires, takes damage,
 * dies and respawns. Every other client keeps a remote copy that mirrors hull, shield, dodge,
 * team, sign and visibility through PunRPC calls. Start splits setup on photonView.isMine. Update
 * and FixedUpdate then run input, speed, hacking, respawn and sync checks for the owner, and only
 * engine visuals and laser fades for remote copies. State is shared through static fields on Main,
 * Main_menu and Camera_move and through Photon player and room custom properties, while kill,
 * lock, hack and flag events are appended to the Main.addtext feed. Shot and hit descriptors are
 * packed into single bytes by the Combine/Decombine helpers so each RPC carries one byte instead
 * of several.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Random = UnityEngine.Random;

/// <summary>
/// Remote copies learn hull, shield, dodge, team and drone only through the RPCs below. A value the
/// owner changes locally stays unseen by other clients until the matching RPC is sent, which is why
/// Update re-sends shield, immunity and team whenever they drift.
/// </summary>
public class Ship : Photon.MonoBehaviour
{
    /// <summary>
    /// Owner name captured in Marker, so the floating label can be rebuilt as name + hack tag
    /// (kustringu) + " (hull/max)" every time hull or hack state changes.
    /// </summary>
    private string zalnamex = string.Empty;
    /// <summary>
    /// p_hull_min is the current hull and p_hull_max the ceiling; the label fraction is min/max and
    /// death is min &lt;= 0.
    /// </summary>
    public short p_hull_min = 500;
    public short p_hull_max = 500;

    /// <summary>
    /// Starts at -1, a value no byte sign can equal, so the first HealthSetting on a remote copy
    /// always applies the sign.
    /// </summary>
    private int Sign = -1;
    private GUI_ShipNames gui_sn;

    /// <summary>
    /// Pitch rate in degrees per second. It is static, so only one set of rates exists for the
    /// process; FixedUpdate copies it into Camera_move and rotates the owned ship with it.
    /// </summary>
    public static float moveSpeedy;
    public GameObject marker;
    private GameObject atacheditem;
    private float cosTime;
    public GameObject ShieldObject;


    private AudioSource audioImpact;
    private AudioSource audioFriction;
    private AudioSource audioLaser;
    private AudioSource audioHum;

    /// <summary>
    /// Assist tracker: up to 16 attacker player IDs, 0 meaning an empty slot. take_damage fills it
    /// and the death branch credits and clears it; a 17th distinct attacker is not stored.
    /// </summary>
    private int[] asist = new int[16];
    private ParticleSystem iskry;
    private GameObject atachedIskry;

    /// <summary>
    /// psirka/pvyska hold the screen position of the KITarget reticle centre, and psirka2/pvyska2
    /// are one hundredth of them, so mouse steering becomes a percentage offset from that centre.
    /// </summary>
    private float psirka;
    private float psirka2;
    private float pvyska;
    private float pvyska2;

    public GameObject[] strelaPrefab1;
    public GameObject torpedoPrefab;
    public GameObject[] vybuchPrefab;
    public GameObject endboomPrefab;
    public ParticleSystem iskryPrefab;
    /// <summary>
    /// Cooldown gates: getdmg limits crash damage to once per second, nextmsg throttles hit sound
    /// cues, nexthello throttles quick chat. Each is set false on use and re-enabled by its
    /// coroutine.
    /// </summary>
    private bool getdmg = true;
    private bool nextmsg = true;
    private bool nexthello = true;
    public GameObject jets;
    private GameObject atachedstrela;

    private Transform leftweapon1;
    private Transform leftweapon2;
    private Transform rightweapon1;
    private Transform rightweapon2;
    private Transform midleweapon;
    /// <summary>
    /// Current shield, 0 to 100. On the owner it follows Main.gui_shield and drops by 10 per
    /// absorbed hit; remote copies receive it through ShieldUpdate.
    /// </summary>
    private short p_shield;

    /// <summary>
    /// Shield strength: the percentage of damage absorbed when p_shield is full. It stays 0 without
    /// a shield item, and the label then hides the shield bar.
    /// </summary>
    private short powershield;

    /// <summary>
    /// Dodge accumulator: each hit adds powerdodge, and when it reaches 100 that hit is nullified
    /// and the counter resets to 0.
    /// </summary>
    private int p_dodge;
    private int powerdodge;

    private GameObject diza_1;
    private GameObject diza_2;
    private GameObject diza_3;
    private GameObject diza_4;
    private GameObject diza_5;
    private GameObject diza_6;

    /// <summary>
    /// Remote copies read cspeed from this NetScript to switch engine effects on and off.
    /// </summary>
    private NetScript ship_speed;

    private bool dizaktive;
    private string kustringu = string.Empty;

    private Transform spawnpoint;

    private int bonusdmg;
    /// <summary>
    /// Length of the current respawn wait in seconds, either 10 or 2. Resp waits this long and the
    /// progress bar divides by it.
    /// </summary>
    private float respawnfull = 10f;
    public bool isalive = false;
    private bool ismarker;
    private int gamestate;

    /// <summary>
    /// Colour index of the last shot or hit. It indexes strelaPrefab1 and vybuchPrefab and is
    /// packed into the low four bits of shot bytes.
    /// </summary>
    private byte farba;
    /// <summary>
    /// Second field packed into a projectile's shot byte. SpawnStrela sets it to 1 only for
    /// ordinary shots.
    /// </summary>
    private byte _speed;
    private GameObject respawnfader;
    private GameObject hackfader;
    private float respawntimer;
    private float hacktimer;
    private Transform[] spawnPoint;
    private AchievementController achivcontroll;
    private bool zallocknuty;
    private int zalIDLock;
    /// <summary>
    /// Initial distance from the ship to the hacked target, measured once per hacking session. It
    /// is reset to 0 when hacking stops so the next session measures again.
    /// </summary>
    private float turet_size;
    public GameObject laser;
    /// <summary>
    /// LineRenderer of the hacking beam, created in Start on every client and destroyed in
    /// OnDestroy.
    /// </summary>
    private LineRenderer lr7;
    /// <summary>
    /// Last value of Main_menu.newplayer that was served; a change triggers a full state push to
    /// that player.
    /// </summary>
    private int zalnewplayer;
    private bool hacked;
    private float htimer2;
    /// <summary>
    /// Stage of the hack-defence sequence in Update: 0 waiting, 1 text shown, 2 firewall rolled, 3
    /// broken and winding down.
    /// </summary>
    private int posun;
    private bool firewall_break;
    /// <summary>
    /// Seconds a hitscan laser line stays visible before Update disables it.
    /// </summary>
    private float LaserDisplayTime = 0.2f;
    public GameObject Signs;
    private Grayscale grays;
    private RectTransform itarget;

    /// <summary>
    /// Last screen size seen. A change makes Update re-read the reticle rectangles, because their
    /// pixel positions move with resolution.
    /// </summary>
    private int swidth;
    private int sheight;
    private LineRenderer gunLineLeft;
    private LineRenderer gunLineRight;
    private float LaserTimerLeft;
    private bool LShoot;
    private float LaserTimerRight;
    private bool RShoot;

    private Ray ray;
    /// <summary>
    /// Cooldown in seconds before shot RPCs may again set Main_menu.playsuspense.
    /// </summary>
    private float nextplay_suspense = 60f;
    private float nextplay_suspense_timer;
    private bool nextplaysuspense = true;
    public byte team;
    private float iskrytimer;
    private bool immun;
    /// <summary>
    /// Drone prefab index into droid, or -1 for no drone. Visibility toggles skip atachdroid when
    /// it is -1.
    /// </summary>
    private int dron = -1;
    public GameObject[] droid;
    private GameObject atachdroid;
    /// <summary>
    /// True while this ship carries an enemy flag. Death drops it, and reaching the own base
    /// trigger scores it.
    /// </summary>
    private bool FlagOwner;

    public static float moveSpeedx = 0;


    /// <summary>
    /// Creates the floating name and health marker for a remote ship. The ismarker guard makes
    /// repeat calls from Start and every HealthSetting harmless. The marker goes under the Canvas
    /// as first sibling so it draws behind other UI, and gui_sn keeps a reference for later label,
    /// lives and shield updates.
    /// </summary>
    private void Marker(int shiptype)
    {
        if (ismarker)
        {
            return;
        }

        ismarker = true;
        atacheditem = null;
        atacheditem = (GameObject)Instantiate(marker, new Vector3(0, 0, 0), Quaternion.identity);
        if (atacheditem)
        {
            atacheditem.transform.SetParent(GameObject.Find("Canvas").transform, false);
            atacheditem.transform.SetAsFirstSibling();

            gui_sn = atacheditem.GetComponent<GUI_ShipNames>();
            gui_sn.namex = photonView.owner.name;
            zalnamex = photonView.owner.name;
            gui_sn.shiptype = shiptype;
            gui_sn.go = gameObject; //Set the tracking target
            gui_sn.lives_view = true;
            if (powershield == 0)
            {
                gui_sn.shields_view = false;
            }
            else
            {
                gui_sn.shields_view = true;
            }
        }
    }

    /// <summary>
    /// Cleans up objects created outside this ship's hierarchy (sparks, marker, hacking beam),
    /// since destroying the ship does not remove them.
    /// </summary>
    private void OnDestroy()
    {
        if (iskry)
        {
            DestroyObject(iskry.gameObject);
        }
        DestroyObject(atacheditem);
        if (lr7)
        {
            DestroyObject(lr7.gameObject);
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Steering rates are static and shared, so they are zeroed here to keep a previous ship's
        // turn rate from carrying over.
        moveSpeedx = 0;
        moveSpeedy = 0;
        GameObject laserObject = (GameObject)Instantiate(laser, new Vector3(0, 0f, 0f), Quaternion.identity);
        lr7 = laserObject.GetComponent<LineRenderer>();

        // Relies on four AudioSources on the prefab in a fixed order: impact, friction, laser,
        // hum.
        AudioSource[] au = GetComponents<AudioSource>();
        audioImpact = au[0];
        audioFriction = au[1];
        audioLaser = au[2];
        audioHum = au[3];

        // Remote copy: gets a marker, a layer, weapon mounts for replaying shots and lasers, and
        // engine objects that start hidden until NetScript reports speed.
        if (!photonView.isMine)
        {
            if (Main_menu.TeamBattle)
            {
                Marker(2);
            }
            else
            {
                Marker(20);
            }
            gameObject.layer = LayerMask.NameToLayer("Friendly");

            // The remote copy needs weapon mount transforms because shot and shotlaser spawn
            // projectiles and draw lasers from them.
            leftweapon1 = transform.Find("LP1_").transform;
            leftweapon2 = transform.Find("LP2_").transform;
            rightweapon1 = transform.Find("RP1_").transform;
            rightweapon2 = transform.Find("RP2_").transform;

            gunLineLeft = leftweapon1.GetComponent<LineRenderer>();
            gunLineRight = rightweapon1.GetComponent<LineRenderer>();

            midleweapon = transform.Find("Laser_stred").transform;
            diza_1 = transform.Find("diza1").gameObject;
            // The diza scripts on diza1 and diza2 are disabled on remote copies; Update only
            // toggles these objects on and off.
            diza_1.GetComponent<diza>().enabled = false;
            diza_2 = transform.Find("diza2").gameObject;
            diza_2.GetComponent<diza>().enabled = false;
            diza_3 = transform.Find("diza3").gameObject;
            diza_4 = transform.Find("diza4").gameObject;
            diza_5 = transform.Find("diza5").gameObject;
            diza_6 = transform.Find("diza6").gameObject;
            ship_speed = GetComponent<NetScript>();
            jets.SetActive(false);
            dizaktive = false;
            diza_1.SetActive(false);
            diza_2.SetActive(false);
            diza_3.SetActive(false);
            diza_4.SetActive(false);
            diza_5.SetActive(false);
            diza_6.SetActive(false);
        }
        else
        {
            // Owner branch: local UI references, optional drone, spawn list and fader panels.
            isalive = true;
            swidth = Screen.width;
            sheight = Screen.height;

            itarget = GameObject.Find("ITarget").GetComponent<RectTransform>(); //REC

            // Inventory column 105 holds the drone item id; 107, 108 and 109 map to droid indices
            // 0, 1 and 2.
            if (Main_menu.PD.Inventory[0, 105] > 0)
            {
                if (Main_menu.PD.Inventory[0, 105] >= 107)
                {
                    if (Main_menu.PD.Inventory[0, 105] == 107)
                    {
                        dron = 0;
                    }

                    if (Main_menu.PD.Inventory[0, 105] == 108)
                    {
                        dron = 1;
                    }

                    if (Main_menu.PD.Inventory[0, 105] == 109)
                    {
                        dron = 2;
                    }


                    // The drone spawns 7.5 up and 5 back from the ship, faces it, and is parented
                    // so it follows; NewRotateAroundPointScript1 receives the ship and shield as
                    // its centre.
                    Vector3 newposx = transform.position + new Vector3(0f, 7.5f, -5f);
                    atachdroid = (GameObject)Instantiate(droid[dron], newposx, transform.rotation);
                    atachdroid.transform.LookAt(transform.position);

                    atachdroid.GetComponent<NewRotateAroundPointScript1>().stred = transform;
                    atachdroid.GetComponent<NewRotateAroundPointScript1>().shield = ShieldObject;

                    atachdroid.transform.parent = transform;
                }
            }

            grays = Camera.main.GetComponent<Grayscale>();

            Main_menu.viewID = GetComponent<PhotonView>().viewID;

            achivcontroll = GameObject.Find("GameController").GetComponent<AchievementController>();

            // Team 0 means free-for-all. In team battles the spawn list is chosen by team, and a
            // team other than 1 or 2 leaves spawnPoint unset.
            Main_menu.myTeam = 0;
            if (Main_menu.TeamBattle)
            {
                if (team == 1)
                {
                    spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team1spawnPoint;
                }

                if (team == 2)
                {
                    spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team2spawnPoint;
                }

                Main_menu.myTeam = team;
            }
            else
            {
                Main_menu.myTeam = 0;
                spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnPoint;
            }

            respawnfader = GameObject.Find("RespawnFader").gameObject;
            hackfader = GameObject.Find("HackFader").gameObject;
            // The sparks system is created unparented and stopped; OnCollisionEnter parents it to
            // the ship on first impact.
            iskry = Instantiate(iskryPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
            iskry.Stop();
        }

        if (photonView.isMine == true)
        {
            transform.Find("diza3").gameObject.SetActive(false);
            transform.Find("diza4").gameObject.SetActive(false);
            transform.Find("diza5").gameObject.SetActive(false);
            transform.Find("diza6").gameObject.SetActive(false);
            // Children are walked from the last index down, and every one whose name contains
            // "trailik" is hidden on the owner's own ship.
            for (int i = transform.childCount - 1; i >= 0; --i)
            {
                GameObject o = transform.GetChild(i).gameObject;
                if (o.name.Contains("trailik"))
                {
                    o.SetActive(false);
                }
            }

            Main.main_ship = transform;
            Main.isAlive = true;
            // With CrossThis set, the Photon name carries a platform prefix, and that name is what
            // other clients show in kill feed and lock messages.
            if (Main_menu.CrossThis == 1)
            {
                PhotonNetwork.player.name = Main_menu.MyPlatform + " " + Main_menu.p_namem;
            }
            else
            {
                PhotonNetwork.player.name = Main_menu.p_namem;
            }

            // Reticle centre and its one-percent step, used by mouse steering: the offset divided
            // by psirka2 gives percent of the centre coordinate.
            psirka = GameObject.Find("KITarget").GetComponent<RectTransform>().position.x;
            psirka2 = psirka / 100;
            pvyska = GameObject.Find("KITarget").GetComponent<RectTransform>().position.y;
            pvyska2 = pvyska / 100;

            leftweapon1 = transform.Find("LP1_").transform;
            leftweapon2 = transform.Find("LP2_").transform;
            rightweapon1 = transform.Find("RP1_").transform;
            rightweapon2 = transform.Find("RP2_").transform;
            midleweapon = transform.Find("Laser_stred").transform;

            gunLineLeft = leftweapon1.GetComponent<LineRenderer>();
            gunLineRight = rightweapon1.GetComponent<LineRenderer>();

            if (iskry)
            {
                iskry.Stop();
                iskry.Clear();
            }
            else
            {
                Debug.Log("Iskry nie su aktivovane");
            }

            // The master moves game_state from 6 to 4 when its own ship spawns.
            if (PhotonNetwork.isMasterClient)
            {
                if (Main_menu.game_state == 6)
                {
                    Main_menu.game_state = 4;
                }
            }

            // Dodge per hit comes from AI value 3, and the accumulator starts at that same value.
            p_dodge = (int)Main.AIValue(3);
            powerdodge = p_dodge;

            // Hull max comes from the ship type table, then a hull boost item adds damage_min
            // times the Inventory[3,110] value, but only while charges (Inventory[1,110]) remain.
            // Example: base 500, damage_min 50, value 2 gives 600.
            p_hull_max = Main_menu.ship_hull[Main_menu.p_shipm];
            if (Main_menu.PD.Inventory[0, 109] > 0)
            {
                Main.gui_shield = 100;
            }
            else
            {
                Main.gui_shield = 0;
            }

            p_shield = Main.gui_shield;

            // Shield strength is the shield item's damage_min plus its Inventory[3,109] value; it
            // stays 0 without an item.
            powershield = 0;
            if (Main_menu.PD.Inventory[0, 109] > 0)
            {
                powershield = (short)(Main_menu.item[Main_menu.PD.Inventory[0, 109]].damage_min + Main_menu.PD.Inventory[3, 109]);
            }

            //hull boost
            if (Main_menu.PD.Inventory[0, 110] > 0)
            {
                if (Main_menu.PD.Inventory[1, 110] > 0)
                {
                    p_hull_max += (short)(Main_menu.item[Main_menu.PD.Inventory[0, 110]].damage_min * Main_menu.PD.Inventory[3, 110]);
                }
            }

            p_hull_min = p_hull_max;
            Main_menu.p_hull_max = p_hull_max;
            Main_menu.p_hull_min = p_hull_max;

            // A fresh ship starts with no recorded attackers.
            for (int i = 0; i < 16; i++)
            {
                asist[i] = 0;
            }

            Main.playfx = 1;

            Signs.transform.Find("sign1").GetComponent<AutoChangeSign>().NewSign(Main_menu.signselected);
            Signs.transform.Find("sign2").GetComponent<AutoChangeSign>().NewSign(Main_menu.signselected);
            Signs.transform.Find("sign3").GetComponent<AutoChangeSign>().NewSign(Main_menu.signselected);

            // Pushes this ship's starting stats, sign and drone to every client already in the
            // room. Later joiners get the same data from Update's newplayer check.
            GetComponent<PhotonView>().RPC("HealthSetting", PhotonTargets.Others, p_hull_max, p_shield, powershield, p_dodge, powerdodge, Main_menu.signselected, dron);
        }
    }

    /// <summary>
    /// Hides the owner's own ship on death: every child renderer, jets, its own renderer and
    /// collider, and the drone. Trails and signs are left as they are.
    /// </summary>
    private void invisibleMain()
    {
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.GetComponent<Renderer>())
            {
                child.GetComponent<Renderer>().enabled = false;
            }
        }

        jets.SetActive(false);
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = false;

        if (dron != -1)
        {
            atachdroid.SetActive(false);
        }
    }

    /// <summary>
    /// Remote-side death: also hides trails, signs and hum, marks the label dead and clears
    /// isalive. HealthUpdate then calls visibleEnemy once hull turns positive.
    /// </summary>
    private void invisibleEnemy()
    {
        gui_sn.isAlive = false;
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.GetComponent<Renderer>())
            {
                child.GetComponent<Renderer>().enabled = false;
            }

            if (child.GetComponent<TrailRenderer>())
            {
                child.GetComponent<TrailRenderer>().enabled = false;
            }
        }

        jets.SetActive(false);
        Signs.SetActive(false);

        if (Main_menu.Setting_sounds)
        {
            audioHum.Stop();
        }

        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        isalive = false;
        if (dron != -1)
        {
            atachdroid.SetActive(false);
        }
    }

    /// <summary>
    /// Reverse of invisibleEnemy, called from HealthUpdate when a dead remote ship gets positive
    /// hull back after respawn.
    /// </summary>
    private void visibleEnemy()
    {
        Debug.Log("visible enemy .....");
        gui_sn.isAlive = true;
        GetComponent<Renderer>().enabled = true;
        GetComponent<Collider>().enabled = true;
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.GetComponent<Renderer>())
            {
                child.GetComponent<Renderer>().enabled = true;
            }

            if (child.GetComponent<TrailRenderer>())
            {
                child.GetComponent<TrailRenderer>().enabled = true;
            }
        }

        jets.SetActive(true);
        Signs.SetActive(true);

        isalive = true;
        if (dron != -1)
        {
            atachdroid.SetActive(true);
        }
    }

    /// <summary>
    /// Reverse of invisibleMain, called by Resp when the respawn wait ends.
    /// </summary>
    private void visibleMain()
    {
        GetComponent<Renderer>().enabled = true;
        GetComponent<Collider>().enabled = true;
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.GetComponent<Renderer>())
            {
                child.GetComponent<Renderer>().enabled = true;
            }
        }

        jets.SetActive(true);
        if (dron != -1)
        {
            atachdroid.SetActive(true);
        }
    }

    /// <summary>
    /// Hack notice, received on every client. Only the target player (id) opens the hack panel and
    /// starts a 20-second countdown driven by Update. Every client adds "target text attacker" to
    /// the feed and tags this ship's label with the GetText(333) marker until unhack.
    /// </summary>
    [PunRPC]
    private void hack(int pid, int id)
    {
        if (PhotonNetwork.player.ID == id)
        {
            hackfader.GetComponent<Image>().enabled = true;
            hackfader.GetComponent<Image>().color = new Color32(255, 58, 13, 255);
            hackfader.transform.Find("HackText").GetComponent<Text>().enabled = true;
            hackfader.transform.Find("HackTop").GetComponent<Image>().enabled = true;
            hackfader.transform.Find("HackTop").GetComponent<Image>().color = new Color32(255, 58, 13, 255);
            hackfader.transform.Find("Hackprog_down").GetComponent<Image>().enabled = true;
            hackfader.transform.Find("Hackprog").GetComponent<Image>().enabled = true;
            hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().enabled = true;
            hacktimer = 20f;
            // Format index 1 picks the int timer, zero-padded to two digits, so 20 shows as "20"
            // and 7 as "07"; the leading 0 argument is ignored.
            hackfader.transform.Find("HackText").GetComponent<Text>().text = string.Format("{1:00}", 0, (int)hacktimer);
            posun = 0;
            hacked = true;
            firewall_break = false;
        }

        string arow = string.Empty;
        string brow = string.Empty;

        // Names are looked up from the current player list; an ID not found leaves an empty name.
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].ID == pid)
            {
                arow = PhotonNetwork.playerList[i].name;
            }

            if (PhotonNetwork.playerList[i].ID == id)
            {
                brow = PhotonNetwork.playerList[i].name;
            }
        }

        if (Main.addtext != String.Empty)
        {
            Main.addtext = Main.addtext + "|";
        }

        Main.addtext = Main.addtext + brow + "<color=#FFFFFFFF> " + Main_menu.PD.GetText(332) + " </color>" + arow;
        kustringu = " <" + Main_menu.PD.GetText(333) + ">";
        gui_sn.namex = zalnamex + kustringu + " (" + p_hull_min + "/" + p_hull_max + ")";
    }

    /// <summary>
    /// Sent to all clients when the hack ends or is broken; it removes the hack tag from the label
    /// and keeps the hull counts.
    /// </summary>
    [PunRPC]
    private void unhack()
    {
        kustringu = string.Empty;
        gui_sn.namex = zalnamex + kustringu + " (" + p_hull_min + "/" + p_hull_max + ")";
    }

    /// <summary>
    /// Full stat sync for a remote copy, sent by the owner at start, after a match reset and to
    /// each new joiner. It resets current hull to the max, so a HealthUpdate must follow when the
    /// ship is damaged, as Update does for joiners. Signs are re-applied only when the value
    /// changed.
    /// </summary>
    [PunRPC]
    private void HealthSetting(short newhealthmax, short shield, short powshield, int dodge, int powdodge, byte newSign, int dronn)
    {
        // Out-of-range drone indexes become -1, so droid is never indexed with a bad value here.
        // The drone is created only once per copy.
        dron = (dronn >= 0 && dronn < droid.Length) ? dronn : -1;

        if (dron != -1 && atachdroid == null)
        {
            Vector3 newposx = transform.position + new Vector3(0f, 7.5f, -5f);
            atachdroid = (GameObject)Instantiate(droid[dron], newposx, transform.rotation);
            atachdroid.transform.LookAt(transform.position);
            atachdroid.GetComponent<NewRotateAroundPointScript1>().stred = transform;
            atachdroid.GetComponent<NewRotateAroundPointScript1>().shield = ShieldObject;
            atachdroid.transform.parent = transform;
        }

        p_hull_min = newhealthmax;
        p_hull_max = newhealthmax;
        p_dodge = dodge;
        powerdodge = powdodge;
        p_shield = shield;
        powershield = powshield;

        if (Main_menu.TeamBattle)
        {
            Marker(2);
        }
        else
        {
            Marker(20);
        }

        if (powershield == 0)
        {
            gui_sn.shields_view = false;
        }
        else
        {
            gui_sn.shields_view = true;
        }

        // Fraction filled, hull / max: 250 of 500 gives 0.5. Shield 0 to 100 maps to 0 to 1.
        gui_sn.lives = 1f / p_hull_max * p_hull_min;
        gui_sn.shields = 0.01f * p_shield;
        gui_sn.namex = zalnamex + kustringu + " (" + p_hull_min + "/" + p_hull_max + ")";
        if (!photonView.isMine)
        {
            if (Sign != newSign)
            {
                Sign = newSign;
                Signs.transform.Find("sign1").GetComponent<AutoChangeSign>().NewSign(newSign);
                Signs.transform.Find("sign2").GetComponent<AutoChangeSign>().NewSign(newSign);
                Signs.transform.Find("sign3").GetComponent<AutoChangeSign>().NewSign(newSign);
            }
        }
    }

    /// <summary>
    /// Team change for a remote copy. spawnPoint follows this copy's team field, while the marker
    /// type takes the received number.
    /// </summary>
    [PunRPC]
    private void SetTeam(byte num)
    {
        if (team == 1)
        {
            spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team1spawnPoint;
        }

        if (team == 2)
        {
            spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team2spawnPoint;
        }
        gui_sn.shiptype = num;
    }

    /// <summary>
    /// Replays a projectile fired by the owner on another client. The byte unpacks into slot-1,
    /// speed and colour, and slot-1 gets 1 added back. Slots 3 and 4 launch a homing torpedo from
    /// the right or left second mount, aimed at the PhotonView passed in. Slots 1 and 2 spawn a
    /// visual bolt at the sent pose. strelec 0 marks the copy as not owned, and its damage stays at
    /// the component default.
    /// </summary>
    [PunRPC]
    private void shot(byte combo, Vector3 position, Quaternion rotation, int idecko)
    {
        // The first shot after the cooldown sets a six-second suspense value in Main_menu, then
        // waits for Update to re-arm it after 60 seconds of play.
        if (nextplaysuspense)
        {
            Main_menu.playsuspense = 6f;
            nextplaysuspense = false;
        }
        byte strbyte1 = Decombine224(combo, 0);
        strbyte1 += 1;

        byte speed = Decombine224(combo, 1);
        byte color = Decombine224(combo, 2);

        // Example: SpawnStrela packs slot 4 as 3 in the top two bits; adding 1 gives strbyte1 4,
        // the left torpedo mount.
        if (strbyte1 > 2)
        {
            if (strbyte1 == 3)
            {
                atachedstrela = (GameObject)Instantiate(torpedoPrefab, rightweapon2.position, rightweapon2.rotation);
            }

            if (strbyte1 == 4)
            {
                atachedstrela = (GameObject)Instantiate(torpedoPrefab, leftweapon2.position, leftweapon2.rotation);
            }

            if (atachedstrela != null)
            {
                Strela_local str = atachedstrela.GetComponent<Strela_local>();
                str.strelec = 0;
                str.speed_metersec = 60;
                PhotonView target = PhotonView.Find(idecko);
                str.zamerany_obj = target ? target.gameObject : null;
            }
        }
        else
        {
            // Colours beyond the prefab array are dropped instead of spawned.
            if (color >= strelaPrefab1.Length)
            {
                return;
            }

            atachedstrela = (GameObject)Instantiate(strelaPrefab1[color], position, rotation);
            Strela_local str = atachedstrela.GetComponent<Strela_local>();
            str.strelec = 0;
            str.colorx = color;
            str.speed_metersec = 1200;
            if (speed == 1)
            {
                str.speed_metersec = 1200;
            }
        }
    }

    /// <summary>
    /// Owner-sent hull value for a remote copy. Reaching zero plays a pooled blast, clears the
    /// local lock if it pointed here, and hides the ship once. A later positive value while dead
    /// shows it again, which is how respawn becomes visible. The label fraction and text are always
    /// refreshed.
    /// </summary>
    [PunRPC]
    private void HealthUpdate(short newhealth)
    {
        p_hull_min = newhealth;
        if (p_hull_min <= 0)
        {
            GameObject expls = Main.endBlast.GetPooledObject();
            expls.transform.position = transform.position;
            expls.SetActive(true);
            if (isalive)
            {
                // The view ID comparison keeps the local player from staying locked onto a ship
                // that just died.
                if (Main.zamerany_obj && Main.zamerany_obj.GetComponent<PhotonView>().viewID == gameObject.GetComponent<PhotonView>().viewID)
                {
                    Main.zamerany_obj = null;
                }

                invisibleEnemy();
            }
        }
        else
        {
            if (!isalive)
            {
                visibleEnemy();
            }
        }

        if (powershield == 0)
        {
            gui_sn.shields_view = false;
        }
        else
        {
            gui_sn.shields_view = true;
        }

        gui_sn.lives = 1f / p_hull_max * p_hull_min;
        gui_sn.namex = zalnamex + kustringu + " (" + p_hull_min + "/" + p_hull_max + ")";
    }

    [PunRPC]
    private void ShieldUpdate(short newshield)
    {
        p_shield = newshield;
        gui_sn.shields = 0.01f * p_shield;
    }

    /// <summary>
    /// Keeps the remote dodge counter in step so attackers' damage previews in take_damage match
    /// the victim's roll.
    /// </summary>
    [PunRPC]
    private void DodgeUpdate(byte dodge)
    {
        p_dodge = dodge;
    }

    /// <summary>
    /// Runs on each receiver of the victim's kill report (id = killer, id2 = victim). The killer's
    /// client awards experience and money, bumps its Kills property, advances double-kill state and
    /// adds team score. All receivers print the kill line through kup.
    /// </summary>
    [PunRPC]
    private void KillsUpdate(int id, int id2, byte turrethit) //turrethit 1=turret
    {
        if (turrethit == 1)
        {
            if (id == PhotonNetwork.player.ID)
            {
                Main_menu.STAT_YourTurretsKilled++;
                achivcontroll.Achievements();
            }
        }

        if (id == PhotonNetwork.player.ID && id != id2)
        {
            // Reward grows with the victim's rank and shrinks with the killer's rank. Example:
            // victim rank 3 gives vypocetranku 4; killer rank 5 gives vranku 6. Since 6 > 4, the
            // base is 5 - 2 = 3, the reward 3 × 4 = 12, and 24 under double. Money adds base + 2 =
            // 5, or 10 under double.
            int vypocetranku = 1;
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                if (PhotonNetwork.playerList[i].ID == id2)
                {
                    // Rank is read as a byte from custom properties, so every player is expected
                    // to have a "Rank" property set.
                    vypocetranku = vypocetranku + (byte)PhotonNetwork.playerList[i].customProperties["Rank"];
                    break;
                }
            }

            byte vranku = (byte)PhotonNetwork.player.customProperties["Rank"];
            vranku++;

            int vypocetafinal = 0; //vypocet odmeny
            if (vranku <= vypocetranku)
            {
                vypocetafinal = 5 + (vypocetranku - vranku);
            }

            if (vranku > vypocetranku)
            {
                // The base never drops below 1 when the killer outranks the victim.
                vypocetafinal = 5 - (vranku - vypocetranku);
                if (vypocetafinal < 1)
                {
                    vypocetafinal = 1;
                }
            }

            int zalozna = vypocetafinal;

            vypocetafinal = vypocetafinal * vypocetranku;
            if (vypocetafinal < 1)
            {
                vypocetafinal = 1;
            }

            if (Main_menu.double_active)
            {
                vypocetafinal = vypocetafinal * 2;
            }

            Main_menu.p_expm_buffer = Main_menu.p_expm_buffer + vypocetafinal;

            Main.VypisExp(transform.position, vypocetafinal);

            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#99CCFFFF>" + Main_menu.PD.GetText(334) + " " + vypocetafinal + " " + Main_menu.PD.GetText(335) + ".</color>";

            if (Main_menu.double_active)
            {
                Main_menu.zalmoney += (zalozna + 2) * 2;
            }
            else
            {
                Main_menu.zalmoney += zalozna + 2;
            }
        }

        kup(id, id2); //vypise

        if (id == PhotonNetwork.player.ID && id != id2)
        {
            ExitGames.Client.Photon.Hashtable custProp = PhotonNetwork.player.customProperties;
            byte zalozna = (byte)custProp["Kills"];
            custProp["Kills"] = (byte)(zalozna + 1);
            PhotonNetwork.player.SetCustomProperties(custProp);

            // A first kill starts a double-kill window of double_static; a second kill while it is
            // open turns on double rewards. Closing the window or ending double is done outside
            // this method.
            if (!Main_menu.double_kill && !Main_menu.double_active)
            {
                //first kill
                Main_menu.double_kill = true;
                Main_menu.double_counter = Main_menu.double_static;
            }
            else if (Main_menu.double_kill && !Main_menu.double_active)
            {
                //second
                Main_menu.double_active = true;
                Main_menu.double_kill = false;
            }

            if (Main_menu.TeamBattle)
            {
                ExitGames.Client.Photon.Hashtable customPropx = PhotonNetwork.room.customProperties;

                // The victim's team decides the score: a team-2 victim gives ScoreB a point, a
                // team-1 victim gives ScoreR a point. The score is a byte, so it wraps after 255.
                if ((byte)PhotonPlayer.Find(id2).customProperties["Team"] == 2) //team modri dostal killa
                {
                    byte zalozna2 = (byte)customPropx["ScoreB"];
                    zalozna2++;
                    customPropx["ScoreB"] = zalozna2;
                }

                if ((byte)PhotonPlayer.Find(id2).customProperties["Team"] == 1) //team cerveny dostal killa
                {
                    byte zalozna3 = (byte)customPropx["ScoreR"];
                    zalozna3++;
                    customPropx["ScoreR"] = zalozna3;
                }
                PhotonNetwork.room.SetCustomProperties(customPropx);
            }
        }
    }

    /// <summary>
    /// Appends one kill line to the feed. Equal ids give a self-kill line with the victim name
    /// only; otherwise it reads victim, text, killer. Lines are separated by "|".
    /// </summary>
    private void kup(int id, int id2)
    {
        string arow = string.Empty;
        string brow = string.Empty;

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].ID == id)
            {
                arow = PhotonNetwork.playerList[i].name;
            }

            if (PhotonNetwork.playerList[i].ID == id2)
            {
                brow = PhotonNetwork.playerList[i].name;
            }
        }

        if (id == id2)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF3333FF>";
            Main.addtext = Main.addtext + brow + "</color> " + Main_menu.PD.GetText(336);
        }
        else
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF3333FF>";
            Main.addtext = Main.addtext + brow + "</color> " + Main_menu.PD.GetText(337) + " <color=#FFFFFFFF> " + arow;
            Main.addtext = Main.addtext + "</color>";
        }
    }
    /// <summary>
    /// Spawn immunity flag mirrored from the owner; attackers then show their damage numbers in
    /// style 5.
    /// </summary>
    [PunRPC]
    public void immunity(bool im)
    {
        immun = im;
    }

    /// <summary>
    /// Sent to every client for each hit. Three parts run by role. Every client spawns the hit
    /// effect unless the bonus field is set. The attacker's client (id matches) previews the damage
    /// after the victim's replicated shield and dodge and shows the number. The owning client
    /// applies the real damage, updates shield and dodge, and handles death.
    /// </summary>
    [PunRPC]
    public void take_damage(short amount, Vector3 hitpoint, byte hittype, byte dmginfo, int id)
    {
        if (Main_menu.MyFriend)
        {
            amount = (short)(amount + 20);
        }

        // Damage is ignored while the score table (game state 7) is shown.
        if (Main_menu.game_state == 7)
        {
            return;
        } //nepocitaj damage ked sa skore

        bool direkt = false;
        farba = dmginfo;

        // hittype packs four 2-bit fields: direct/critical, crash, turret, and no-effect. Example:
        // laser crits send Combine2222(1,0,0,1) = 65, which unpacks to direct 1, crash 0, turret
        // 0, bonus 1.
        if (Decombine2222(hittype, 0) == 1)
        {
            direkt = true;
        }

        byte hittypelaser = Decombine2222(hittype, 1);
        byte hittypeturret = Decombine2222(hittype, 2);
        byte hittypebonus = Decombine2222(hittype, 3);

        // Lasers set the bonus field because shotlaser has already spawned the impact effect, so
        // it is skipped here to avoid two.
        if (hittypebonus == 0 && farba < vybuchPrefab.Length)
        {
            Instantiate(vybuchPrefab[farba], hitpoint, Quaternion.identity);
        }

        if (p_shield > 0)
        {
            AnimShield shld2 = ShieldObject.GetComponent<AnimShield>();
            if (shld2)
            {
                shld2.aktivate = 1;
            }
        }

        if (id == PhotonNetwork.player.ID)
        {
            // Shield absorption scales with both strength and charge. Example: powershield 30 and
            // p_shield 100 give vypur 30; a 50 hit loses 15 and shows 35.
            int vypur = (int)(powershield / 100f * p_shield); //uber z damage;
            int intdam = (int)(amount / 100f * vypur);
            amount = (short)(amount - intdam);

            p_dodge = p_dodge + powerdodge;
            if (p_dodge >= 100)
            {
                amount = 0;
                p_dodge = 0;
            }

            // Only non-crash hits show a preview. Turret-sourced hits use style 3, others style 1
            // plus AI experience 16, and immunity uses style 5.
            if (hittypelaser == 0)
            {
                if (hittypeturret == 1)
                {
                    if (immun)
                    {
                        Main.VypisDmg(hitpoint, amount, 5, direkt);
                    }
                    else
                    {
                        Main.VypisDmg(hitpoint, amount, 3, direkt);
                    }
                }
                else
                {
                    if (immun)
                    {
                        Main.VypisDmg(hitpoint, amount, 5, direkt);
                    }
                    else
                    {
                        if (amount > 0)
                        {
                            Main.AddAIExp(16, 1);
                        }

                        Main.VypisDmg(hitpoint, amount, 1, direkt);
                    }
                }
            } //0= pistol
        }

        if (photonView.isMine)
        {
            // The owner applies damage only while alive; spawn immunity stops everything after the
            // effect and preview.
            if (p_hull_min > 0)
            {
                if (Main_menu.spawn_immnunity)
                {
                    return;
                }
                    Camera_move.shake_time = 0.5f;
                    // Damage from another player records the attacker once in the first free
                    // assist slot, then rolls dodge on the real counter and syncs it to others.
                    // Self-inflicted crash damage skips both.
                    if (id != PhotonNetwork.player.ID)
                    {
                        bool vn = false;
                        for (int k = 0; k < 16; k++)
                        {
                            if (asist[k] == id)
                            {
                                vn = true;
                            }
                        }

                        if (!vn)
                        {
                            for (int k = 0; k < 16; k++)
                            {
                                if (asist[k] == 0)
                                {
                                    asist[k] = id;
                                    break;
                                }
                            }
                        }

                        p_dodge = p_dodge + powerdodge;
                        if (p_dodge >= 100)
                        {
                            amount = 0;
                            p_dodge = 0;
                            Main.AddAIExp(3, 1);
                        }

                        GetComponent<PhotonView>().RPC("DodgeUpdate", PhotonTargets.Others, (byte)p_dodge);
                    }

                    // Each absorbed hit costs 10 shield and is reduced as in the preview. Example:
                    // shield 100 and strength 30 turn a 50 hit into 35 and leave shield 90.
                    // Dropping below 0 clamps to 0 and plays cue 5.
                    if (Main.gui_shield > 0 && amount != 0)
                    {
                        int vypur = (int)(powershield / 100f * Main.gui_shield); //uber z damage;
                        int intdam = (int)(amount / 100f * vypur);
                        amount = (short)(amount - intdam);

                        Main.gui_shield = (short)(Main.gui_shield - 10);
                        if (Main.gui_shield < 0)
                        {
                            Main.gui_shield = 0;
                            Main.playfx = 5;
                        }

                        p_shield = Main.gui_shield;

                        GetComponent<PhotonView>().RPC("ShieldUpdate", PhotonTargets.Others, Main.gui_shield);
                    }

                    // Hit cues are throttled: a direct or nearly fatal hit (under 20 hull left)
                    // plays cue 3 and locks for 2 s, others play cue 2 and lock for 5 s.
                    if (nextmsg)
                    {
                        if (direkt || p_hull_min - amount < 20)
                        {
                            Main.playfx = 3;
                            nextmsg = false;
                            StartCoroutine(pregetmsg(2));
                        }
                        else
                        {
                            Main.playfx = 2;
                            nextmsg = false;
                            StartCoroutine(pregetmsg(5));
                        }
                    }

                    Main.VypisDmg(hitpoint, amount, 2, direkt);
                    p_hull_min = (short)(p_hull_min - amount);

                    // Each hit taken uses one hull boost charge. When charges run out, max hull
                    // drops back to the ship type value and current hull is cut to fit.
                    if (Main_menu.PD.Inventory[0, 110] != 0)
                    {
                        int prom = Main_menu.PD.Inventory[1, 110];
                        if (prom > 0)
                        {
                            prom = prom - 1;
                            Main_menu.PD.SetInventory(1, 110, prom);
                            if (prom <= 0)
                            {
                                p_hull_max = Main_menu.ship_hull[Main_menu.p_shipm];
                                if (p_hull_min > p_hull_max)
                                {
                                    p_hull_min = p_hull_max;
                                }
                            }
                        }
                    }

                    // Death: update stats and flags, report the kill, credit assists, blast, hide,
                    // start the respawn countdown and move to a spawn.
                    if (p_hull_min <= 0)
                    {
                        if (hittypelaser == 1)
                        {
                            Main_menu.STAT_CrashDeath++;
                            achivcontroll.Achievements();
                        }

                        if (hittypeturret == 1)
                        {
                            Main_menu.STAT_TurretsDeaths++;
                        }

                        // A turret-crew kill calls AddKill on the killer's view so the turret
                        // operator is credited.
                        if (hittypeturret == 2) //ked me zabila obsluha turetu
                        {
                            PhotonView.Find(id).gameObject.GetComponent<PhotonView>().RPC("AddKill", PhotonTargets.All);
                        }

                        // A carried flag is dropped at the death position; the master handles it
                        // directly, other clients ask the master by RPC.
                        if (FlagOwner)
                        {
                            if (PhotonNetwork.isMasterClient)
                            {
                                dropflag(PhotonNetwork.player.ID, transform.position);
                                FlagOwner = false;
                            }
                            else
                            {
                                GetComponent<PhotonView>().RPC("dropflag", PhotonTargets.MasterClient, PhotonNetwork.player.ID, transform.position);
                                FlagOwner = false;
                            }
                        }

                        ExitGames.Client.Photon.Hashtable custProp = PhotonNetwork.player.customProperties;
                        byte zalozna = (byte)custProp["Death"];
                        custProp["Death"] = (byte)(zalozna + 1);
                        PhotonNetwork.player.SetCustomProperties(custProp);

                        // Other clients handle the kill report through KillsUpdate; the owner
                        // prints its own feed line with kup, since the RPC goes to Others only.
                        GetComponent<PhotonView>().RPC("KillsUpdate", PhotonTargets.Others, id, PhotonNetwork.player.ID, hittypeturret);
                        kup(id, PhotonNetwork.player.ID); //som asistent

                        // Every recorded attacker except the killer gets +1 to their Asist
                        // property, and the slot is cleared. The killer's slot stays in the array.
                        for (int k = 0; k < 16; k++)
                        {
                            if (asist[k] != 0 && asist[k] != id)
                            {
                                for (int o = 0; o < PhotonNetwork.playerList.Length; o++)
                                {
                                    if (PhotonNetwork.playerList[o].ID == asist[k])
                                    {
                                        ExitGames.Client.Photon.Hashtable customProp2 = PhotonNetwork.playerList[o].customProperties;
                                        byte zalozna2 = (byte)customProp2["Asist"];
                                        customProp2["Asist"] = (byte)(zalozna2 + 1);
                                        PhotonNetwork.playerList[o].SetCustomProperties(customProp2);
                                        break;
                                    }
                                }

                                asist[k] = 0;
                            }
                        }

                        GameObject explx = Main.endBlast.GetPooledObject();
                        explx.transform.position = hitpoint;
                        explx.SetActive(true);

                        hacked = false;
                        invisibleMain();

                        respawnfader.GetComponent<Image>().enabled = true;
                        respawnfader.transform.Find("RespawnText").GetComponent<Text>().enabled = true;
                        respawnfader.transform.Find("RespawnText").transform.Find("Resptext2").GetComponent<Text>().enabled = true;
                        respawnfader.transform.Find("RespawnTop").GetComponent<Image>().enabled = true;
                        respawnfader.transform.Find("Respawnprog_down").GetComponent<Image>().enabled = true;
                        respawnfader.transform.Find("Respawnprog").GetComponent<Image>().enabled = true;
                        grays.enabled = true;
                        Main.isAlive = false;
                        isalive = false;

                        StartCoroutine(FindSpawn());

                        // Quick respawn chance from AI value 15 against a roll of 1 to 99: with
                        // value 30, rolls 1 to 29 give a 2-second respawn, others 10 seconds.
                        int quickChance = (int)Main.AIValue(15);
                        int roll = Random.Range(1, 100);
                        if (quickChance > roll)
                        {
                            respawntimer = 2f;
                            respawnfull = 2f;
                        }
                        else
                        {
                            respawntimer = 10f;
                            respawnfull = 10f;
                        }

                        StartCoroutine(Resp());

                        // The fader text is written once here, and Update counts it down each
                        // frame afterwards.
                        respawnfader.transform.Find("RespawnText").GetComponent<Text>().text = string.Format("{1:00}", 0, (int)respawntimer);
                    }

                    // Sent after every applied hit, fatal or not, so remote labels and visibility
                    // follow the owner.
                    GetComponent<PhotonView>().RPC("HealthUpdate", PhotonTargets.Others, p_hull_min);
            }
        }
    }

    /// <summary>
    /// Moves the owned ship to its spawn slot, given by the SpawnNum player property. Team battles
    /// use the exact team point; free-for-all adds up to 5 units of random offset. The ship then
    /// faces the world origin and the camera is told to snap instead of glide.
    /// </summary>
    private void changeposition()
    {
        byte how = (byte)PhotonNetwork.player.customProperties["SpawnNum"];
        if (Main_menu.TeamBattle)
        {
            if (team == 1)
            {
                transform.position = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team1spawnPoint[how].position;
            }

            if (team == 2)
            {
                transform.position = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team2spawnPoint[how].position;
            }
        }
        else
        {
            transform.position = spawnPoint[how].position + Random.insideUnitSphere * 5f;
        }

        transform.LookAt(new Vector3(0, 0, 0));
        Camera_move.setPosInstant = true;
    }

    /// <summary>
    /// Relocation waits one second after death, while the ship is already hidden.
    /// </summary>
    private IEnumerator FindSpawn()
    {
        yield return new WaitForSeconds(1f);
        changeposition();
    }

    /// <summary>
    /// Respawn wait. A quick (2 s) respawn earns AI experience 15. The wait clears suspense,
    /// restores full hull, broadcasts it so remote copies reappear, shows the ship, and grants 10
    /// units of spawn immunity. The Update countdown hides the fader on its own schedule.
    /// </summary>
    private IEnumerator Resp()
    {
        if (respawnfull < 10f)
        {
            Main.AddAIExp(15, 1);
        }

        Main_menu.playsuspense = 0;
        nextplay_suspense_timer = 0;
        nextplaysuspense = false;
        yield return new WaitForSeconds(respawnfull);
        Camera_move.insphere = false;
        Camera_move.SetInOut = false;
        FlagOwner = false;
        Main.isAlive = true;
        isalive = true;
        bonusdmg = 0;
        p_hull_min = p_hull_max;
        GetComponent<PhotonView>().RPC("HealthUpdate", PhotonTargets.Others, p_hull_min);
        visibleMain();

        //spawn immunity
        Main_menu.spawn_counter = 10;
        Main_menu.spawn_immnunity = true;
        Debug.Log("respawnute");
    }

    /// <summary>
    /// Disabling the owned ship resets the shared game state to 0.
    /// </summary>
    private void OnDisable()
    {
        if (!photonView.isMine)
        {
            return;
        }

        Main_menu.game_state = 0;
    }

    /// <summary>
    /// Flag-drop notice: 1 prints the blue-text line with cue 13, 2 the red-text line with cue 14.
    /// Both clear carrier status, and the marker flag only on remote copies.
    /// </summary>
    [PunRPC]
    private void dropflag2(byte point) //1=R 2=B
    {
        if (point == 1)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#9999FFFF> " + Main_menu.PD.GetText(454) + " </color>";
            Main.playfx = 13;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = false;
            }
            FlagOwner = false;
        }

        if (point == 2)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF9999FF> " + Main_menu.PD.GetText(453) + " </color>";
            Main.playfx = 14;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = false;
            }
            FlagOwner = false;
        }
    }
    /// <summary>
    /// Drop from outside this class: clears the flag position, tells others through setflag3 and
    /// shows the local drop notice.
    /// </summary>
    public void dropsetflag(byte point)
    {
        if (point==1)
        {
            GetComponent<PhotonView>().RPC("setflag3", PhotonTargets.Others, (byte)1);
            Main_menu.FlagPos = Vector3.zero;
            dropflag2(1);
        }
        if (point==2)
        {
            GetComponent<PhotonView>().RPC("setflag3", PhotonTargets.Others, (byte)2);
            Main_menu.FlagPos = Vector3.zero;
            dropflag2(2);
        }
    }

    /// <summary>
    /// Master-only drop. If the room property FlagB or FlagR names this owner, it is cleared to 0,
    /// the drop flag and position are set, and everyone is told through dropflag2. A non-master
    /// call changes nothing.
    /// </summary>
    [PunRPC]
    private void dropflag(int ownerID, Vector3 posflag)
    {
        //modri artefakt
        if ((int)PhotonNetwork.room.customProperties["FlagB"] == ownerID && PhotonNetwork.isMasterClient)
        {
            ExitGames.Client.Photon.Hashtable customPropx = PhotonNetwork.room.customProperties;
            customPropx["FlagB"] = 0;
            PhotonNetwork.room.SetCustomProperties(customPropx);

            Main_menu.FlagBlueDrop = true;
            GetComponent<PhotonView>().RPC("dropflag2", PhotonTargets.Others, (byte)1);
            Main_menu.FlagPos = posflag;
            dropflag2(1);
        }

        //cerveny artefakt
        if ((int)PhotonNetwork.room.customProperties["FlagR"] == ownerID && PhotonNetwork.isMasterClient)
        {
            ExitGames.Client.Photon.Hashtable customPropx = PhotonNetwork.room.customProperties;
            customPropx["FlagR"] = 0;
            PhotonNetwork.room.SetCustomProperties(customPropx);
            Main_menu.FlagRedDrop = true;
            GetComponent<PhotonView>().RPC("dropflag2", PhotonTargets.Others, (byte)2);
            Main_menu.FlagPos = posflag;
            dropflag2(2);
        }
    }

    /// <summary>
    /// Quick chat line for all clients. Types 1 to 3 pick one of four texts at random
    /// (Random.Range(1,5) gives 1 to 4); type 4 always uses text 359. The line reads sender, label,
    /// message.
    /// </summary>
    [PunRPC]
    public void PlayerMsg(byte messagetype, int id)
    {
        string arow = string.Empty;
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].ID == id)
            {
                arow = PhotonNetwork.playerList[i].name;
            }
        }

        int asild = Random.Range(1, 5);
        string tomsg = string.Empty;

        if (messagetype == 1)
        {
            if (asild == 1)
            {
                tomsg = Main_menu.PD.GetText(347);
            }

            if (asild == 2)
            {
                tomsg = Main_menu.PD.GetText(348);
            }

            if (asild == 3)
            {
                tomsg = Main_menu.PD.GetText(349);
            }

            if (asild == 4)
            {
                tomsg = Main_menu.PD.GetText(350);
            }
        }

        if (messagetype == 2)
        {
            if (asild == 1)
            {
                tomsg = Main_menu.PD.GetText(351);
            }

            if (asild == 2)
            {
                tomsg = Main_menu.PD.GetText(352);
            }

            if (asild == 3)
            {
                tomsg = Main_menu.PD.GetText(353);
            }

            if (asild == 4)
            {
                tomsg = Main_menu.PD.GetText(354);
            }
        }

        if (messagetype == 3)
        {
            if (asild == 1)
            {
                tomsg = Main_menu.PD.GetText(355);
            }

            if (asild == 2)
            {
                tomsg = Main_menu.PD.GetText(356);
            }

            if (asild == 3)
            {
                tomsg = Main_menu.PD.GetText(357);
            }

            if (asild == 4)
            {
                tomsg = Main_menu.PD.GetText(358);
            }
        }

        if (messagetype == 4)
        {
            asild = 1;
            if (asild == 1)
            {
                tomsg = Main_menu.PD.GetText(359);
            }
        }

        if (Main.addtext != String.Empty)
        {
            Main.addtext = Main.addtext + "|";
        }

        Main.addtext = Main.addtext + "<color=#A7FF00FF>";
        Main.addtext = Main.addtext + arow + " " + Main_menu.PD.GetText(338) + ": </color><color=#FFFFFFFF>" + tomsg + "</color>";
    }

    /// <summary>
    /// Lock notice; only the owner of the locked ship prints it, with different texts for lock and
    /// release.
    /// </summary>
    [PunRPC]
    public void lockplayer(bool locked, int pid)
    {
        if (photonView.isMine)
        {
            string arow = string.Empty;

            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                if (PhotonNetwork.playerList[i].ID == pid)
                {
                    arow = PhotonNetwork.playerList[i].name;
                    break;
                }
            }
                if (locked)
                {
                    if (Main.addtext != String.Empty)
                    {
                        Main.addtext = Main.addtext + "|";
                    }

                    Main.addtext = Main.addtext + arow + "<color=#FFED00FF> " + Main_menu.PD.GetText(339) + " </color>";
                }
                else
                {
                    if (Main.addtext != String.Empty)
                    {
                        Main.addtext = Main.addtext + "|";
                    }

                    Main.addtext = Main.addtext + arow + "<color=#C6FF00FF> " + Main_menu.PD.GetText(340) + " </color>";
            }
		}
    }

    /// <summary>
    /// Score point notice: 1 prints text 452 in blue, 2 prints text 451 in red. Update calls it
    /// locally and sends it to others.
    /// </summary>
    [PunRPC]
    public void smPoint(byte point) //1= modry 2 =cerveny
	{
        if (point == 1)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#9999FFFF> " + Main_menu.PD.GetText(452) + " </color>";
        }

        if (point == 2)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF9999FF> " + Main_menu.PD.GetText(451) + " </color>";
        }
    }

    /// <summary>
    /// Physics-step movement for the owned ship. A pending jump moves the ship by the whole jump
    /// distance in one step and counts it; otherwise it advances by Camera_move.Speed × 100 ×
    /// deltaTime. Turn rates from Update are applied as pitch and yaw in degrees per second.
    /// </summary>
    private void FixedUpdate()
    {
        if (photonView.isMine)
        {
            if (Main.jump_distance != 0)
            {
                Main_menu.STAT_Jump++;
                transform.Translate(Vector3.forward * Main.jump_distance);
                Main.jump_distance = 0;
            }
            else
            {
                transform.Translate(Vector3.forward * Camera_move.Speed * (100 * Time.deltaTime));
            }
            cosTime += Time.deltaTime;

                Camera_move.moveSpeedx = moveSpeedx;
                Camera_move.moveSpeedy = moveSpeedy;
                transform.Rotate(Vector3.right, Time.deltaTime * moveSpeedy, Space.Self);
                transform.Rotate(Vector3.up, Time.deltaTime * moveSpeedx, Space.Self);
            }
    }

    /// <summary>
    /// Runs on every client: fades laser lines, then either toggles engine effects for remote
    /// copies and returns, or runs all owner logic.
    /// </summary>
    private void Update()
    {
        //Laser
        if (LShoot)
        {
            // The line's start follows the gun each frame while the end stays at the hit point,
            // until LaserDisplayTime (0.2 s) passes.
            LaserTimerLeft += Time.deltaTime;
            gunLineLeft.SetPosition(0, leftweapon1.position);

            if (LaserTimerLeft >= LaserDisplayTime)
            {
                gunLineLeft.enabled = false;
                LShoot = false;
            }
        }

        if (RShoot)
        {
            LaserTimerRight += Time.deltaTime;
            gunLineRight.SetPosition(0, rightweapon1.position);

            if (LaserTimerRight >= LaserDisplayTime)
            {
                gunLineRight.enabled = false;
                RShoot = false;
            }
        }

        if (!photonView.isMine)
        {
            // Remote engines switch on when replicated speed is non-zero and off at zero;
            // dizaktive makes each switch happen once.
            if (ship_speed.cspeed != 0 && !dizaktive)
            {
                if (Main_menu.Setting_sounds)
                {
                    audioHum.Play();
                }
                    dizaktive = true;
                    diza_1.SetActive(true);
                    diza_2.SetActive(true);
                    diza_3.SetActive(true);
                    diza_4.SetActive(true);
                    diza_5.SetActive(true);
                    diza_6.SetActive(true);
            }

            if (ship_speed.cspeed == 0 && dizaktive)
            {
                if (Main_menu.Setting_sounds)
                {
                    audioHum.Stop();
                }
                    dizaktive = false;
                    diza_1.SetActive(false);
                    diza_2.SetActive(false);
                    diza_3.SetActive(false);
                    diza_4.SetActive(false);
                    diza_5.SetActive(false);
                    diza_6.SetActive(false);
            }

            return;
        }

        if (Main_menu.sendmessagepoint != 0)
        {
            GetComponent<PhotonView>().RPC("smPoint", PhotonTargets.Others, (byte)Main_menu.sendmessagepoint);
            smPoint((byte)Main_menu.sendmessagepoint);
            Main_menu.sendmessagepoint = 0;
        }

        // Pending repair: only when damaged, one use is taken from Inventory[1,105] and hull rises
        // by INCArmor, capped at max and synced if it changed. The request is cleared either way.
        if (Main_menu.INCArmor != 0)
        {
            if (p_hull_min < p_hull_max)
            {
                Main_menu.PD.SetInventory(1, 105, (Main_menu.PD.Inventory[1, 105] - 1));
                short zal = p_hull_min;
                p_hull_min = (short)(p_hull_min + Main_menu.INCArmor);
                if (p_hull_min > p_hull_max)
                {
                    p_hull_min = p_hull_max;
                }
                if (p_hull_min != zal)
                {
                    GetComponent<PhotonView>().RPC("HealthUpdate", PhotonTargets.Others, p_hull_min);
                }
            }
            Main_menu.INCArmor = 0;
        }

        // Sparks and friction sound are stopped after a second of running; OnCollisionStay
        // restarts them during sustained contact.
        if (audioFriction.isPlaying || iskry.isPlaying)
        {
            iskrytimer = iskrytimer + Time.deltaTime;
            if (iskrytimer > 1f)
            {
                iskrytimer = 0f;
                if (Main_menu.Setting_sounds)
                {
                    if (audioFriction.isPlaying)
                    {
                    audioFriction.Stop();
                    }
                }
                    if (iskry.isPlaying)
                {
                    iskry.Stop();
                    iskry.Clear();
                    }
                }
        }

        // During play (state 2, no fade) the suspense cooldown runs, and after 60 s the next shot
        // may set suspense again.
        if (Main_menu.game_state == 2)
        {
            if (!Main_menu.multakfade)
            {
                if (!nextplaysuspense)
                {
                    nextplay_suspense_timer = nextplay_suspense_timer + Time.deltaTime;
                    if (nextplay_suspense_timer >= nextplay_suspense)
                    {
                        nextplay_suspense_timer = 0f;
                        nextplaysuspense = true;
                    }
                }
            }
        }

        //knowed width and height of screen
        if (Screen.width != swidth || Screen.height != sheight)
        {
            itarget = GameObject.Find("ITarget").GetComponent<RectTransform>(); //REC
            psirka = GameObject.Find("KITarget").GetComponent<RectTransform>().position.x;
            psirka2 = psirka / 100;
            pvyska = GameObject.Find("KITarget").GetComponent<RectTransform>().position.y;
            pvyska2 = pvyska / 100;

            swidth = Screen.width;
            sheight = Screen.height;
        }

        // Spawn immunity is stored by Main_menu; this mirrors each change to remote copies.
        if (Main_menu.spawn_immnunity != immun)
        {
            immun = Main_menu.spawn_immnunity;
            GetComponent<PhotonView>().RPC("immunity", PhotonTargets.Others, immun);
        }

        // A team change in the player properties is applied only in team battles, then sent to
        // others and shown as a blue or red tint on TBC.
        if (team != (byte)PhotonNetwork.player.customProperties["Team"])
        {
            if (Main_menu.TeamBattle)
            {
                team = (byte)PhotonNetwork.player.customProperties["Team"];
                Main_menu.myTeam = team;
                GetComponent<PhotonView>().RPC("SetTeam", PhotonTargets.Others, team);

                if (team == 1)
                {
                    GameObject.Find("TBC").GetComponent<Image>().color = new Color(0f, 0.5f, 1f, 0.7f);
                }

                if (team == 2)
                {
                    GameObject.Find("TBC").GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.7f);
                }
            }
        }

        // A newly joined player gets this ship's stats, current hull and team directly, since the
        // earlier broadcasts happened before it joined.
        if (Main_menu.newplayer != zalnewplayer)
        {
            zalnewplayer = Main_menu.newplayer;
            GetComponent<PhotonView>().RPC("HealthSetting", PhotonPlayer.Find(zalnewplayer), p_hull_max, p_shield, powershield, p_dodge, powerdodge, Main_menu.signselected, dron);
            GetComponent<PhotonView>().RPC("HealthUpdate", PhotonPlayer.Find(zalnewplayer), p_hull_min);

            if (Main_menu.TeamBattle)
            {
                GetComponent<PhotonView>().RPC("SetTeam", PhotonPlayer.Find(zalnewplayer), team);
            }
        }

        // Shift+1/2/3 sends quick chat type 1 to 3, limited to one message per 3 seconds.
        if (nexthello)
        {
            //Single
            if (Input.GetKey(KeyCode.LeftShift))
            {
                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    nexthello = false;
                    StartCoroutine(pregethello(3));
                    GetComponent<PhotonView>().RPC("PlayerMsg", PhotonTargets.All, (byte)1, PhotonNetwork.player.ID);
                }

                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    nexthello = false;
                    StartCoroutine(pregethello(3));
                    GetComponent<PhotonView>().RPC("PlayerMsg", PhotonTargets.All, (byte)2, PhotonNetwork.player.ID);
                }

                if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    nexthello = false;
                    StartCoroutine(pregethello(3));
                    GetComponent<PhotonView>().RPC("PlayerMsg", PhotonTargets.All, (byte)3, PhotonNetwork.player.ID);
                }
            }
        }

        // Reacts to lock changes. On lock, the target's view ID is stored and the target is told,
        // unless it is a turret. On release, the stored view is told, if it still exists. The
        // stored ID lets release reach the old target after Main.zamerany_obj has changed.
        if (Main.jelocknuty != zallocknuty)
        {
            zallocknuty = Main.jelocknuty;
            if (zallocknuty)
            {
                if (Main.zamerany_obj != null)
                {
                    if (Main.zamerany_obj.transform.tag != "Turets")
                    {
                        zalIDLock = Main.zamerany_obj.GetComponent<PhotonView>().viewID;
                        Main.zamerany_obj.GetComponent<PhotonView>().RPC("lockplayer", PhotonTargets.All, true, PhotonNetwork.player.ID);
                    }
                }
            }
            else
            {
                if (zalIDLock != 0)
                {
                    if (PhotonView.Find(zalIDLock) != null)
                    {
                        PhotonView pv2 = PhotonView.Find(zalIDLock);
                        if (pv2.gameObject.transform.tag != "Turets")
                        {
                            pv2.gameObject.GetComponent<PhotonView>().RPC("lockplayer", PhotonTargets.All, false, PhotonNetwork.player.ID);
                        }
                    }
                }

                zalIDLock = 0;
            }
        }

        // Hack defence countdown, active only on the targeted player. In 2.5-second cycles it
        // shows status at 0.5 s, rolls a 1 to 99 value against AI value 13 at 1.5 s, and at 2.5 s
        // either restarts or, on success, sets 0.1 s left and stage 3 so it ends almost at once.
        // At zero it closes the panel and sends unhack to all.
        if (hacktimer > 0f)
        {
            hacktimer = hacktimer - 1f * Time.deltaTime;
            if (hacktimer <= 0f)
            {
                hackfader.GetComponent<Image>().enabled = false;
                hackfader.transform.Find("HackText").GetComponent<Text>().enabled = false;
                hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().enabled = false;
                hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().text = Main_menu.PD.GetText(341); //"DEATH IS IMMINET";
                hackfader.transform.Find("HackTop").GetComponent<Image>().enabled = false;
                hackfader.transform.Find("Hackprog_down").GetComponent<Image>().enabled = false;
                hackfader.transform.Find("Hackprog").GetComponent<Image>().enabled = false;
                hacktimer = 0f;
                hacked = false;
                kustringu = string.Empty;
				posun = 0;
                GetComponent<PhotonView>().RPC("unhack", PhotonTargets.All);
            }
            else
            {
                htimer2 = htimer2 + 1f * Time.deltaTime;

                if (htimer2 >= 0.5f && posun == 0)
                {
                    posun = 1;
                    hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().text = Main_menu.PD.GetText(342); //"> hack being active...";
                }
                if (htimer2 >= 1.5f && posun == 1)
                {
                    posun = 2;
                    int fl = Random.Range(1, 100);
                    float ai13value = Main.AIValue(13);

                    if (fl < ai13value)
                    {
                        firewall_break = true;
                    }

                    if (firewall_break)
                    {
                        hackfader.GetComponent<Image>().color = new Color32(61, 188, 0, 255);
                        hackfader.transform.Find("HackTop").GetComponent<Image>().color = new Color32(61, 188, 0, 255);
                        Main.AddAIExp(13, 1);
                        hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().text = Main_menu.PD.GetText(178);
                    }
                    else
                    {
                        hackfader.transform.Find("HackText").transform.Find("HackText2").GetComponent<Text>().text = Main_menu.PD.GetText(179);
                    }
                }

                if (htimer2 >= 2.5f && posun == 2)
                {
                    posun = 0;
                    htimer2 = 0f;
                    if (firewall_break)
                    {
                        hacktimer = 0.1f;
                        posun = 3;

                        //hostile immunity
                        GetComponent<PhotonView>().RPC("PlayerMsg", PhotonTargets.All, (byte)4, PhotonNetwork.player.ID);
                    }
                }

                hackfader.transform.Find("HackText").GetComponent<Text>().text = string.Format("{1:00}", 0, (int)hacktimer);
                // Bar fills as time runs out: 20 s left gives 0, 10 s gives 0.5, 0 gives 1.
                hackfader.transform.Find("Hackprog").GetComponent<Image>().fillAmount = 1f - 0.05f * hacktimer;
            }
        }

        // Respawn fader countdown. The bar fills as 1 - t/respawnfull, so 5 s left of 10 shows
        // 0.5. At zero the panels and grayscale are turned off.
        if (respawntimer > 0f)
        {
            respawntimer = respawntimer - 1f * Time.deltaTime;
            if (respawntimer <= 0f)
            {
                respawnfader.GetComponent<Image>().enabled = false;
                respawnfader.transform.Find("RespawnText").GetComponent<Text>().enabled = false;
                respawnfader.transform.Find("RespawnText").transform.Find("Resptext2").GetComponent<Text>().enabled = false;
                respawnfader.transform.Find("RespawnTop").GetComponent<Image>().enabled = false;
                respawnfader.transform.Find("Respawnprog_down").GetComponent<Image>().enabled = false;
                respawnfader.transform.Find("Respawnprog").GetComponent<Image>().enabled = false;
                respawntimer = 0f;
                grays.enabled = false;
            }
            else
            {
                respawnfader.transform.Find("RespawnText").GetComponent<Text>().text = string.Format("{1:00}", 0, (int)respawntimer);
                respawnfader.transform.Find("Respawnprog").GetComponent<Image>().fillAmount = 1f - 1f / respawnfull * respawntimer;
            }
        }

        // Game-state transitions. Leaving states 7 or 3 moves the ship to its spawn. Entering 7
        // clears flags, suspense and camera state, adds match stats to totals and achievements,
        // rebuilds hull, shield, dodge and assists from the loadout as in Start, and sends
        // HealthSetting.
        if (gamestate != Main_menu.game_state)
        {
            if (gamestate == 7 || gamestate == 3) //7 score table
            {
                Debug.Log("Finding spawn");
                changeposition();
            }
            gamestate = Main_menu.game_state;
            if (gamestate == 7)
            {
                if (!photonView.isMine)
                {
                    gui_sn.AretfactOwner = false;
                }
                FlagOwner = false;
                Main_menu.playsuspense = 0;
                nextplay_suspense_timer = 0;
                nextplaysuspense = false;
                Camera_move.insphere = false;
                Camera_move.SetInOut = false;
                Camera_move.setSpeed = 0;
                Main_menu.automode = false;
                bonusdmg = 0;

                //for AI stats info
                if (Main_menu.STAT_KillsInGame < (byte)PhotonNetwork.player.customProperties["Kills"])
                {
                    Main_menu.STAT_KillsInGame = (byte)PhotonNetwork.player.customProperties["Kills"];
                }

                Main_menu.STAT_Kills = Main_menu.STAT_Kills + (byte)PhotonNetwork.player.customProperties["Kills"];
                if (Main_menu.STAT_AsistsInGame < (byte)PhotonNetwork.player.customProperties["Asist"])
                {
                    Main_menu.STAT_AsistsInGame = (byte)PhotonNetwork.player.customProperties["Asist"];
                }

                Main_menu.STAT_Asists = Main_menu.STAT_Asists + (byte)PhotonNetwork.player.customProperties["Asist"];
                Main_menu.STAT_Deaths = Main_menu.STAT_Deaths + (byte)PhotonNetwork.player.customProperties["Death"];
                achivcontroll.Achievements();

                p_dodge = (int)Main.AIValue(3);
                powerdodge = p_dodge;
                p_hull_max = Main_menu.ship_hull[Main_menu.p_shipm];
                if (Main_menu.PD.Inventory[0, 109] > 0)
                {
                    Main.gui_shield = 100;
                    p_shield = Main.gui_shield;
                }

                powershield = 0;
                if (Main_menu.PD.Inventory[0, 109] > 0)
                {
                    powershield = (short)(Main_menu.item[Main_menu.PD.Inventory[0, 109]].damage_min + Main_menu.PD.Inventory[3, 109]);
                }

                //hull boost
                if (Main_menu.PD.Inventory[0, 110] > 0 && Main_menu.PD.Inventory[1, 110] > 0)
                {
                    p_hull_max += (short)(Main_menu.item[Main_menu.PD.Inventory[0, 110]].damage_min * Main_menu.PD.Inventory[3, 110]);
                }

                p_hull_min = p_hull_max;
                Main_menu.p_hull_max = p_hull_max;
                Main_menu.p_hull_min = p_hull_max;

                for (int i = 0; i < 16; i++)
                {
                    asist[i] = 0;
                }

                GetComponent<PhotonView>().RPC("HealthSetting", PhotonTargets.Others, p_hull_max, p_shield, powershield, p_dodge, powerdodge, Main_menu.signselected, dron);
            }
        }

        // Main_menu keeps a copy of the current hull for ratio displays, and shield changes from
        // Main.gui_shield are synced to others.
        Main_menu.p_hull_min = p_hull_min;    // for ratio info
        if (Main.gui_shield != p_shield)
        {
            p_shield = Main.gui_shield;
            GetComponent<PhotonView>().RPC("ShieldUpdate", PhotonTargets.Others, Main.gui_shield);
        }

        //Animacia Hack Pri hackovani
        if (Main.hacking && Main.zamerany_obj)
        {
            if (turet_size == 0)
            {
                midleweapon.position = transform.Find("Laser_stred").transform.position;
                turet_size = Vector3.Distance(midleweapon.position, Main.zamerany_obj.transform.position);
            }
            lr7.SetWidth(3, 5);
            lr7.SetPosition(0, midleweapon.position);

            float polomer = turet_size / 2;

            Vector3 posun = Main.zamerany_obj.transform.position;
            float t = 10.7f * Time.deltaTime;
            posun.x += Mathf.Sin(t / 180) * polomer;
            lr7.SetPosition(1, posun);

            if (Main.hacking)
            {
                if (!lr7.enabled)
                {
                    lr7.enabled = true;
                }
            }
        }

        if (!Main.hacking)
        {
            if (lr7.enabled)
            {
                Debug.Log("hacking disabled");
                turet_size = 0;
                lr7.enabled = false;
            }
        }

        //Movement
        if (!Main_menu.multakfade && Main_menu.game_state == 2 && !Main_menu.stop_rotation)
        {
            if (Main_menu.typ_ovladania == (int)Main.Typ.Dotyk || Main_menu.isJoy) //joy
            {
                if (!hacked)
                {
                    // Deadzone: stick values within ±0.15 count as 0. A held stick sets rate =
                    // axis × 60 (0.5 gives 30 degrees per second, y inverted). A released stick
                    // decays the rate by 2 × rate × deltaTime each frame.
                    if (Mathf.Abs(Main.Joy.x) <= 0.15f)
                    {
                        Main.Joy.x = 0f;
                    }

                    if (Mathf.Abs(Main.Joy.y) <= 0.15f)
                    {
                        Main.Joy.y = 0f;
                    }

                    if (Main.Joy.x != 0)
                    {
                        moveSpeedx = Main.Joy.x * 60;
                    }
                    else
                    {
                        if (moveSpeedx > 0)
                        {
                            moveSpeedx -= Time.deltaTime * (moveSpeedx * 2);
                        }

                        if (moveSpeedx < 0)
                        {
                            moveSpeedx += Time.deltaTime * ((-moveSpeedx) * 2);
                        }
                    }

                    if (Main.Joy.y != 0)
                    {
                        moveSpeedy = -Main.Joy.y * 60;
                    }
                    else
                    {
                        if (moveSpeedy > 0)
                        {
                            moveSpeedy -= Time.deltaTime * (moveSpeedy * 2);
                        }

                        if (moveSpeedy < 0)
                        {
                            moveSpeedy += Time.deltaTime * ((-moveSpeedy) * 2);
                        }
                    }

                    // Turning slows with speed: at Speed 0.65 the factor is 1 - 0.5 = 0.5, and at
                    // 1.3 it is 0.
                    moveSpeedx = moveSpeedx * (1 - Camera_move.Speed / 1.3f);
                    moveSpeedy = moveSpeedy * (1 - Camera_move.Speed / 1.3f);
                }
            }

            if (Main_menu.typ_ovladania == (int)Main.Typ.Mys && !hacked && isalive)
            {
                if (!Main_menu.isJoy)
                {
                    Vector2 lockx = Main_menu.lockpos;

                    //snap
                    if (Main.local_jump_status == 0 || Main_menu.automode)
                    {
                        // Mouse offset in percent of the reticle centre. Example: centre x 500,
                        // lock x 600 gives 100 / 5 = 20 degrees per second; values under 6 are
                        // zeroed as a deadzone. While jumping (outside automode) the rates decay
                        // instead.
                        float y = (lockx.x - psirka) / psirka2;
                        moveSpeedx = y;

                        y = (lockx.y - pvyska) / pvyska2;
                        moveSpeedy = -y;
                        if (Mathf.Abs(moveSpeedy) < 6f)
                        {
                            moveSpeedy = 0f;
                        }

                        if (Mathf.Abs(moveSpeedx) < 6f)
                        {
                            moveSpeedx = 0f;
                        }

                        moveSpeedx = moveSpeedx * (1 - Camera_move.Speed / 1.3f);
                        moveSpeedy = moveSpeedy * (1 - Camera_move.Speed / 1.3f);
                    }
                    else
                    {
                        if (moveSpeedx > 0)
                        {
                            moveSpeedx -= Time.deltaTime * (moveSpeedx * 2);
                        }

                        if (moveSpeedx < 0)
                        {
                            moveSpeedx += Time.deltaTime * ((-moveSpeedx) * 2);
                        }

                        if (moveSpeedy > 0)
                        {
                            moveSpeedy -= Time.deltaTime * (moveSpeedy * 2);
                        }

                        if (moveSpeedy < 0)
                        {
                            moveSpeedy += Time.deltaTime * ((-moveSpeedy) * 2);
                        }
                    }
                }
            }

            // No speed changes during the first tutorial steps. setSpeed 2 ramps toward highspeed,
            // 1 toward lowspeed and 0 toward stop, each at 0.2 per second with clamping;
            // accelerate stays true while ramping.
            bool tutorial = Main_menu.space_type == 0 && Main.Help_status < 6; //no accelerate when tutorial
            if (Camera_move.setSpeed == 2 && !tutorial)
            {
                if (Camera_move.Speed < Main_menu.highspeed)
                {
                    Camera_move.Speed = Camera_move.Speed + 0.2f * Time.deltaTime;
                    Main_menu.accelerate = true;
                }

                if (Camera_move.Speed > Main_menu.highspeed)
                {
                    Camera_move.Speed = Main_menu.highspeed;
                    Main_menu.accelerate = false;
                }
            }

            if (Camera_move.setSpeed == 1 && !tutorial)
            {
                if (Camera_move.Speed > Main_menu.lowspeed)
                {
                    Camera_move.Speed = Camera_move.Speed - 0.2f * Time.deltaTime;
                    Main_menu.accelerate = true;
                }
                else
                {
                    if (Camera_move.Speed < Main_menu.lowspeed)
                    {
                        Camera_move.Speed = Camera_move.Speed + 0.2f * Time.deltaTime;
                        Main_menu.accelerate = true;
                    }

                    if (Camera_move.Speed > Main_menu.lowspeed)
                    {
                        Camera_move.Speed = Main_menu.lowspeed;
                        Main_menu.accelerate = false;
                    }
                }
            }

            if (Camera_move.setSpeed == 0 && !tutorial)
            {
                if (Camera_move.Speed > 0)
                {
                    Camera_move.Speed = Camera_move.Speed - 0.2f * Time.deltaTime;
                    Main_menu.accelerate = true;
                }

                if (Camera_move.Speed < 0f)
                {
                    Camera_move.Speed = 0f;
                    Main_menu.accelerate = false;
                }
            }

            // Weapon slots 1 to 4 map to inventory columns 101 to 104. A pending shot is consumed
            // only when not hacked. Slots 1 and 2 with colortype 10 or more fire a hitscan laser;
            // all others fire a projectile.
            for (byte i = 1; i < 5; i++)
            {
                if (Main.isShot[i])
                {
                    if (!hacked)
                    {
                        Main.isShot[i] = false;

                        // The aim ray goes through the ITarget reticle and skips the masked
                        // layers. A miss aims at the point 2000 units along the ray.
                        ray = Camera.main.ScreenPointToRay(new Vector3(itarget.position.x, itarget.position.y, 10000f)); //REC

                        Vector3 nvec;
                        RaycastHit hit;
                        int layerMask;
                        bool hitp = false;

                        layerMask = ~((1 << 23) | (1 << 18) | (1 << 17) | (1 << 13) | (1 << 12) | (1 << 9) | (1 << 0));

                        if (Physics.Raycast(ray, out hit, 10000f, layerMask))
                        {
                            hitp = true;
                            nvec = hit.point;
                        }
                        else
                        {
                            nvec = ray.GetPoint(2000f);
                        }

                        if (Main_menu.item[Main_menu.PD.Inventory[0, i + 100]].colortype >= 10 && i < 3)
                        {
                            SpawnLaser(i, nvec, hitp, hit);
                        }
                        else
                        {
                            SpawnStrela(i, nvec);
                        }
                    }
                }
            }
        }
        else if (Main_menu.stop_rotation)
        {
            moveSpeedx = 0;
            moveSpeedy = 0;
        }
    }

    /// <summary>
    /// Hitscan laser for slot 1 or 2. It broadcasts a packed byte (slot, hit 0/1, colortype - 10)
    /// so every client draws the beam. On a hit it rolls damage and sends take_damage to a player
    /// ship, or take_damage_turet to the turret's parent with a local preview.
    /// </summary>
    private void SpawnLaser(byte num, Vector3 nvec, bool hitp, RaycastHit hit)
    {
        byte typ = 0;
        if (hitp)
        {
            typ = 1;
        }

        byte combinator = Combine224(num, typ, (byte)(Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].colortype - 10));

        GetComponent<PhotonView>().RPC("shotlaser", PhotonTargets.All, combinator, nvec);

        if (hitp)
        {
            // Damage = roll × Inventory[3,slot] + bonusdmg, scaled by AI value 16 as a percent.
            // Example: 40 × 2 + 5 = 85, and at 120 it becomes 102. A 1 to 99 roll under AI value 1
            // doubles it.
            short damagex = (short)Random.Range(Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_min, Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_max);
            damagex = (short)(damagex * Main_menu.PD.Inventory[3, num + 100]);
            damagex = (short)(damagex + bonusdmg);
            damagex = (short)(damagex / 100f * Main.AIValue(16));
            int roll = Random.Range(1, 100);
            bool idemdmg2 = false;
            int ai1Value = (int)Main.AIValue(1);

            if (roll < ai1Value)
            {
                idemdmg2 = true;
            }

            if (idemdmg2)
            {
                Main.AddAIExp(1, 1);
                damagex = (short)(damagex + damagex);
            }

            if (Main_menu.MyFriend)
            {
                damagex = (short)Random.Range(3, 10);
            }

            byte vyhodou = 0;
            if (idemdmg2)
            {
                vyhodou = 1;
            }

            // Laser hits set the no-effect field, since shotlaser already spawned the impact, and
            // carry colortype - 10 as the effect colour.
            byte combinator2 = Combine2222(vyhodou, 0, 0, 1); // 0=pistol

            if (hit.collider.gameObject.tag == "MainShip")
            {
                hit.collider.gameObject.GetComponent<PhotonView>().RPC("take_damage", PhotonTargets.All, damagex, nvec, combinator2, (byte)(Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].colortype - 10), PhotonNetwork.player.ID);
            }

            if (hit.collider.gameObject.tag == "Turets")
            {
                if (hit.collider.gameObject.transform.parent.gameObject.tag == "Turets")
                {
                    GameObject oznac = hit.collider.gameObject.transform.parent.gameObject;
                    oznac.GetComponent<PhotonView>().RPC("take_damage_turet", PhotonPlayer.Find(PhotonNetwork.player.ID), damagex, nvec, combinator2);
                    Main.VypisDmg(nvec, damagex, 1, idemdmg2);
                }
            }
        }
    }

    /// <summary>
    /// Draws a hitscan beam on every client, including the shooter. Field 0 picks the gun (1 right,
    /// 2 left), field 1 says whether it hit, and field 2 is the colour. Example: Combine224(1,1,3)
    /// = 83 draws the right beam with the colour-3 impact. Update hides the line after
    /// LaserDisplayTime.
    /// </summary>
    [PunRPC]
    private void shotlaser(byte combo, Vector3 endposition)
    {
        if (nextplaysuspense)
        {
            Main_menu.playsuspense = 6f;
            nextplaysuspense = false;
        }
        byte typshot = Decombine224(combo, 0);
        byte hit = Decombine224(combo, 1);  //11 direct hit
        byte colorlaser = Decombine224(combo, 2);

        if (Main_menu.Setting_sounds)
        {
            audioLaser.Play();
        }

        if (hit == 1 && colorlaser < vybuchPrefab.Length)
        {
            //efekt na cieli
            Instantiate(vybuchPrefab[colorlaser], endposition, Quaternion.identity);
        }

        if (typshot == 1)
        {
            gunLineRight.enabled = true;
            gunLineRight.SetPosition(0, rightweapon1.position);
            gunLineRight.SetPosition(1, endposition);
            LaserTimerRight = 0f;
            RShoot = true;
        }

        if (typshot == 2)
        {
            gunLineLeft.enabled = true;
            gunLineLeft.SetPosition(0, leftweapon1.position);
            gunLineLeft.SetPosition(1, endposition);
            LaserTimerLeft = 0f;
            LShoot = true;
        }
    }

    /// <summary>
    /// Owner-side projectile. Slots 3 and 4 launch a homing torpedo with rolled damage, count the
    /// launch and use one piece of ammo from Inventory[2,slot], clearing the slot at 0. Slots 1 and
    /// 2 need a positive count in Inventory[1,slot] and spawn a colour bolt. Each spawned
    /// projectile faces the aim point and is sent to others as a packed shot with the locked
    /// target's view ID.
    /// </summary>
    public void SpawnStrela(byte num, Vector3 nvec)
    {
        atachedstrela = null;

        if (num == 3 || num == 4)
        {
            //Raketa Cielena
            if (num == 3)
            {
                atachedstrela = (GameObject)Instantiate(torpedoPrefab, rightweapon2.position, rightweapon2.rotation);
            }

            if (num == 4)
            {
                atachedstrela = (GameObject)Instantiate(torpedoPrefab, leftweapon2.position, leftweapon2.rotation);
            }

            if (atachedstrela != null)
            {
                Strela_local str = atachedstrela.GetComponent<Strela_local>();
                str.strelec = 1;
                str.speed_metersec = 60;
                str.damage = (short)Random.Range(Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_min, Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_max);
                str.damage = (short)(str.damage * Main_menu.PD.Inventory[3, num + 100]);
                str.damage = (short)(str.damage + bonusdmg);
                str.damage = (short)(str.damage / 100f * Main.AIValue(16));
                if (Main_menu.MyFriend)
                {
                    str.damage = (short)Random.Range(3, 10);
                }

                Main_menu.STAT_RocketLaunch++;
                achivcontroll.Achievements();

                // When ammo runs out, the item id in row 0 is cleared too, so the slot reads as
                // empty.
                Main_menu.PD.SetInventory(2, num + 100, Main_menu.PD.Inventory[2, num + 100] - 1);
                if (Main_menu.PD.Inventory[2, num + 100] <= 0)
                {
                    Main_menu.PD.SetInventory(2, num + 100, 0);
                    Main_menu.PD.SetInventory(0, num + 100, 0);
                }
            }
        }
        else
        {
            //LaserObycajny
            if (Main_menu.PD.Inventory[1, num + 100] > 0)
            {
                farba = Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].colortype;

                if (num == 1)
                {
                    atachedstrela = (GameObject)Instantiate(strelaPrefab1[farba], rightweapon1.position, rightweapon1.rotation);
                }

                if (num == 2)
                {
                    atachedstrela = (GameObject)Instantiate(strelaPrefab1[farba], leftweapon1.position, leftweapon1.rotation);
                }

                if (atachedstrela)
                {
                    Main_menu.PD.Inventory[1, 107] -= Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].consumable;
                    if (num == 1)
                    {
                        atachedstrela.transform.position = rightweapon1.position;
                        atachedstrela.transform.rotation = rightweapon1.rotation;
                        atachedstrela.SetActive(true);
                    }

                    if (num == 2)
                    {
                        atachedstrela.transform.position = leftweapon1.position;
                        atachedstrela.transform.rotation = leftweapon1.rotation;
                        atachedstrela.SetActive(true);
                    }

                    Strela_local str = atachedstrela.GetComponent<Strela_local>();
                    str.strelec = 1;
                    str.speed_metersec = 1200;
                    str.colorx = farba;
                    _speed = 1;
                    str.damage = (short)Random.Range(Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_min, Main_menu.item[Main_menu.PD.Inventory[0, num + 100]].damage_max);
                    str.damage = (short)(str.damage * Main_menu.PD.Inventory[3, num + 100]);
                    str.damage = (short)(str.damage + bonusdmg);
                    str.damage = (short)(str.damage / 100f * Main.AIValue(16));
                    if (Main_menu.MyFriend)
                    {
                        str.damage = (short)Random.Range(3, 10);
                    }

                    if (Main_menu.PD.Inventory[1, num + 100] > 0)
                    {
                        Main_menu.PD.SetInventory(1, num + 100, (Main_menu.PD.Inventory[1, num + 100] - 1));
                    }
                }
            }
            else
            {
                return;
            }
        }

        if (atachedstrela != null)
        {
            int vypred = 0;
            if (Main.zamerany_obj != null)
            {
                vypred = Main.zamerany_obj.GetComponent<PhotonView>().viewID;
            }

            atachedstrela.transform.LookAt(nvec);

            // Slot 1 to 4 is sent as 0 to 3 to fit two bits; shot adds 1 back. Colour must stay
            // below 16 to fit its four bits.
            num = (byte)(num - 1);
            byte combinator = Combine224(num, _speed, farba);
            GetComponent<PhotonView>().RPC("shot", PhotonTargets.Others, combinator, atachedstrela.transform.position, atachedstrela.transform.rotation, vypred);
        }
    }

    /// <summary>
    /// Ending a contact stops friction sound and sparks on the owner.
    /// </summary>
    private void OnCollisionExit(Collision col)
    {
        if (!photonView.isMine)
        {
            return;
        }
        if (Main_menu.Setting_sounds)
        {
            if (audioFriction.isPlaying)
            {
            audioFriction.Stop();
        }
        }

        if (iskry.isPlaying)
        {
            iskry.Stop();
            iskry.Clear();
        }
    }

    /// <summary>
    /// During sustained contact on the hull collider, sparks follow the contact point 1.5 units out
    /// along the normal, and friction sound plays at a random pitch of 1.00 to 1.49. Below speed
    /// 0.1 both stop.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        if (!photonView.isMine)
        {
            return;
        }

        foreach (ContactPoint contact in col.contacts)
        {
            if (contact.thisCollider == GetComponent<Collider>())
            {
                if (Camera_move.Speed < 0.1f)
                {
                    if (Main_menu.Setting_sounds)
                    {
                        if (audioFriction.isPlaying)
                        {
                            audioFriction.Stop();
                        }
                    }

                    if (iskry.isPlaying)
                    {
                        iskry.Stop();
                        iskry.Clear();
                    }
                }
                else
                {
                    if (iskry.isPlaying)
                    {
                        iskry.transform.position = contact.point + contact.normal * 1.5f;
                    }

                    if (!iskry.isPlaying)
                    {
                        iskry.Play();
                    }

                    if (Main_menu.Setting_sounds)
                    {
                        if (!audioFriction.isPlaying)
                        {
                            audioFriction.pitch = Random.Range(100, 150) / 100f;
                            audioFriction.Play();
                        }
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (!photonView.isMine)
        {
            return;
        }

        // Station contacts flash the station shield. Bonus objects are consumed once: bonusnum is
        // set to 0 and the master is asked to destroy them. Any other contact on the hull collider
        // counts as a crash.
        foreach (ContactPoint contact in col.contacts)
        {
            if (contact.otherCollider.gameObject.tag == "Station") //shield basic
            {
                AnimShield shld2 = contact.otherCollider.gameObject.GetComponent<AnimShield>();
                if (shld2)
                {
                    shld2.aktivate = 1;
                }
            }

            if (contact.otherCollider.gameObject.name.Contains("Bonus"))
            {
                if (photonView.isMine)
                {
                    if (contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum != 0)
                    {
                        Main.AddAIExp(9, 1);
                        Main_menu.STAT_BonusGrab++;
                        achivcontroll.Achievements();
                        if (contact.otherCollider.gameObject.name.Contains("Bonus1"))
                        {
                            //damage bonus
                            Main.playfx = 4;
                            contact.otherCollider.gameObject.GetComponent<Collider>().enabled = false;
                            contact.otherCollider.gameObject.GetComponent<Renderer>().enabled = false;
                            for (int i = contact.otherCollider.gameObject.transform.childCount - 1; i >= 0; --i)
                            {
                                GameObject child = contact.otherCollider.gameObject.transform.GetChild(i).gameObject;
                                if ((child) && (child.GetComponent<Renderer>()))
                                {
                                    child.GetComponent<Renderer>().enabled = false;
                                }
                            }

                            // Bonus size = (bonusnum + level + 1) / 100 × AI value 9. Example: 20
                            // + 5 at 80 gives 20. Damage bonuses are at least 1 and add to every
                            // later shot until death or match reset.
                            int koeficient = (int)((contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum + (Main_menu.p_levelm + 1)) / 100f * Main.AIValue(9));
                            if (koeficient < 1)
                            {
                                koeficient = 1;
                            }

                            bonusdmg = bonusdmg + koeficient;
                            if (Main_menu.MyFriend)
                            {
                                bonusdmg = 0;
                            }

                            Main.addtext_proggress = Main_menu.PD.GetText(334) + " + " + koeficient + " " + Main_menu.PD.GetText(343) + ".";
                            contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum = 0;
                            contact.otherCollider.gameObject.GetComponent<PhotonView>().RPC("destroyit", PhotonTargets.MasterClient);
                        }

                        if (contact.otherCollider.gameObject.name.Contains("Bonus2"))
                        {
                            //Health +

                            Main.playfx = 4;
                            contact.otherCollider.gameObject.GetComponent<Collider>().enabled = false;
                            contact.otherCollider.gameObject.GetComponent<Renderer>().enabled = false;
                            for (int i = contact.otherCollider.gameObject.transform.childCount - 1; i >= 0; --i)
                            {
                                GameObject child = contact.otherCollider.gameObject.transform.GetChild(i).gameObject;
                                if (child.GetComponent<Renderer>())
                                {
                                    child.GetComponent<Renderer>().enabled = false;
                                }
                            }

                            // Health bonus raises hull, capped at max, and syncs it to others.
                            short koeficient = (short)((contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum + (Main_menu.p_levelm + 1)) / 100f * Main.AIValue(9));
                            p_hull_min = (short)(p_hull_min + koeficient);
                            if (p_hull_min > p_hull_max)
                            {
                                p_hull_min = p_hull_max;
                            }

                            GetComponent<PhotonView>().RPC("HealthUpdate", PhotonTargets.Others, p_hull_min);

                            Main.addtext_proggress = Main_menu.PD.GetText(334) + " + " + koeficient + " " + Main_menu.PD.GetText(344) + ".";
                            contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum = 0;
                            contact.otherCollider.gameObject.GetComponent<PhotonView>().RPC("destroyit", PhotonTargets.MasterClient);
                        }

                        if (contact.otherCollider.gameObject.name.Contains("Bonus3"))
                        {
                            //Exp
                            Main.playfx = 4;
                            contact.otherCollider.gameObject.GetComponent<Collider>().enabled = false;
                            contact.otherCollider.gameObject.GetComponent<Renderer>().enabled = false;
                            for (int i = contact.otherCollider.gameObject.transform.childCount - 1; i >= 0; --i)
                            {
                                GameObject child = contact.otherCollider.gameObject.transform.GetChild(i).gameObject;
                                if (child.GetComponent<Renderer>())
                                {
                                    child.GetComponent<Renderer>().enabled = false;
                                }
                            }

                            int koeficient = (int)((contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum + (Main_menu.p_levelm + 1)) / 100f * Main.AIValue(9));
                            Main_menu.p_expm_buffer = Main_menu.p_expm_buffer + koeficient;
                            Main.addtext_proggress = Main_menu.PD.GetText(334) + " + " + koeficient + " " + Main_menu.PD.GetText(335) + ".";
                            contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum = 0;
                            contact.otherCollider.gameObject.GetComponent<PhotonView>().RPC("destroyit", PhotonTargets.MasterClient);
                        }

                        if (contact.otherCollider.gameObject.name.Contains("Bonus4"))
                        {
                            //extra credits

                            Main.playfx = 4;
                            contact.otherCollider.gameObject.GetComponent<Collider>().enabled = false;
                            contact.otherCollider.gameObject.GetComponent<Renderer>().enabled = false;
                            for (int i = contact.otherCollider.gameObject.transform.childCount - 1; i >= 0; --i)
                            {
                                GameObject child = contact.otherCollider.gameObject.transform.GetChild(i).gameObject;
                                if (child.GetComponent<Renderer>())
                                {
                                    child.GetComponent<Renderer>().enabled = false;
                                }
                            }

                            int koeficient = (int)((contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum + (Main_menu.p_levelm + 1)) / 100f * Main.AIValue(9));
                            Main_menu.zalmoney = Main_menu.zalmoney + koeficient;

                            Main.addtext_proggress = Main_menu.PD.GetText(334) + " + " + Main_menu.PD.Currency(koeficient) + "";

                            contact.otherCollider.gameObject.GetComponent<AddMarker>().bonusnum = 0;
                            contact.otherCollider.gameObject.GetComponent<PhotonView>().RPC("destroyit", PhotonTargets.MasterClient);
                        }
                    }
                }
            }
            else if (contact.thisCollider == GetComponent<Collider>())
            {
                //shields
                if (p_shield > 0)
                {
                    AnimShield shld2 = ShieldObject.GetComponent<AnimShield>();
                    if (shld2)
                    {
                        shld2.aktivate = 1;
                    }
                }

                if (!photonView.isMine)
                {
                    return;
                }

                // Crash damage 5 to 14, at most once per second, sent through take_damage locally
                // with the crash field set so a death counts as a crash.
                if (getdmg)
                {
                    getdmg = false;
                    StartCoroutine(pregetdmg());
                    byte combinator2 = Combine2222(0, 1, 0, 0); //0 namebted hit type 0=pistol

                    int dmgr = Random.Range(5, 15);

                    take_damage((short)dmgr, contact.point, combinator2, 0, PhotonNetwork.player.ID);
                    Main_menu.STAT_Crash++;
                }

                if (Main_menu.Setting_sounds)
                {
                    audioImpact.pitch = Random.Range(80, 180) / 100f;
                    if (audioImpact.isPlaying)
                    {
                        audioImpact.Stop();
                    }

                    audioImpact.Play();
                }

                // Sparks are parented to the ship on first impact so they follow it.
                if (!iskry.isPlaying)
                {
                    iskry.transform.SetParent(transform, false);
                    iskry.transform.position = contact.point + contact.normal * 1.5f;
                    iskry.Play();
                }
            }
        }
        return;
    }

    /// <summary>
    /// Capture notice: 2 prints text 456 with cue 11, 1 prints text 455 with cue 12. Both clear
    /// carrier state.
    /// </summary>
    [PunRPC]
    private void setflag2(byte point) //1=R 2=B
    {
        if (point == 2)
        {
            //blue
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#9999FFFF> " + Main_menu.PD.GetText(456) + " </color>";
            Main.playfx = 11;
            gui_sn.AretfactOwner = false;
            FlagOwner = false;
        }

        if (point == 1)
        {
            //red
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF9999FF> " + Main_menu.PD.GetText(455) + " </color>";
            Main.playfx = 12;
            gui_sn.AretfactOwner = false;
            FlagOwner = false;
        }
    }

    /// <summary>
    /// Flag-return notice: 1 prints text 458 with cue 15, 2 prints text 457 with cue 16. Both clear
    /// carrier state.
    /// </summary>
    [PunRPC]
    private void setflag3(byte point)
    {
        if (point == 1)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#9999FFFF> " + Main_menu.PD.GetText(458) + " </color>";
            Main.playfx = 15;
            gui_sn.AretfactOwner = false;
            FlagOwner = false;
        }

        if (point == 2)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF9999FF> " + Main_menu.PD.GetText(457) + " </color>";
            Main.playfx = 16;
            gui_sn.AretfactOwner = false;
            FlagOwner = false;
        }
    }

    /// <summary>
    /// Flag pickup notice: team 2 prints text 460 with cue 9, team 1 prints text 459 with cue 10.
    /// Only remote copies show the carrier mark on their label.
    /// </summary>
    [PunRPC]
    private void setflag4(byte point)
    {
        if (point == 2)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#9999FFFF> " + Main_menu.PD.GetText(460) + " </color>";
            Main.playfx = 9;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = true;
            }
        }

        if (point == 1)
        {
            if (Main.addtext != String.Empty)
            {
                Main.addtext = Main.addtext + "|";
            }

            Main.addtext = Main.addtext + "<color=#FF9999FF> " + Main_menu.PD.GetText(459) + " </color>";
            Main.playfx = 10;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = true;
            }
        }
    }

    /// <summary>
    /// Master-side capture. The holder of FlagB gives ScoreR +10, the holder of FlagR gives ScoreB
    /// +10; the flag property is cleared, the drop flag set and the position reset. Byte scores
    /// wrap after 255.
    /// </summary>
    [PunRPC]
    private void setflag(int ownerID)
    {
        //modri artefakt
        if ((int)PhotonNetwork.room.customProperties["FlagB"] == ownerID)
        {
            ExitGames.Client.Photon.Hashtable customPropx = PhotonNetwork.room.customProperties;
            byte zalozna2 = (byte)customPropx["ScoreR"];
            zalozna2 += 10;
            customPropx["ScoreR"] = zalozna2;
            customPropx["FlagB"] = 0;
            PhotonNetwork.room.SetCustomProperties(customPropx);

            Main_menu.FlagBlueDrop = true;
            Main_menu.FlagPos = Vector3.zero;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = false;
            }
            FlagOwner = false;
        }

        //cerveny artefakt
        if ((int)PhotonNetwork.room.customProperties["FlagR"] == ownerID)
        {
            ExitGames.Client.Photon.Hashtable customPropx = PhotonNetwork.room.customProperties;
            byte zalozna2 = (byte)customPropx["ScoreB"];
            zalozna2 += 10;
            customPropx["ScoreB"] = zalozna2;
            customPropx["FlagR"] = 0;
            PhotonNetwork.room.SetCustomProperties(customPropx);
            Main_menu.FlagRedDrop = true;
            Main_menu.FlagPos = Vector3.zero;
            if (!photonView.isMine)
            {
                gui_sn.AretfactOwner = false;
            }
            FlagOwner = false;
        }
    }

    /// <summary>
    /// Owner-side triggers. The sphere and cubes set camera flags. Touching an enemy flag picks it
    /// up through the master. Touching the own flag away from base returns it. Carrying a flag into
    /// the own team's base trigger scores it.
    /// </summary>
    private void OnTriggerEnter(Collider aCol)
    {
        if (!photonView.isMine)
        {
            return;
        }

        if (aCol.gameObject.name == "TriggerSphere") //mimo sferu
        {
            Camera_move.insphere = true;
        }

        if (aCol.gameObject.name == "TriggerCubeOut") //trvala msiera
        {
            Camera_move.SetInOut = false;
        }
            
        if (aCol.gameObject.name == "TriggerCubeIn") //docasna mierka
        {
            Camera_move.SetInOut = true;
        }
        if (aCol.gameObject.tag == "Flag")
        {
            if (aCol.gameObject.GetComponent<RpcCallsScript>().team != team)
            {
                //set flag
                aCol.gameObject.GetComponent<PhotonView>().RPC("destroyitflag", PhotonTargets.MasterClient, PhotonNetwork.player.ID);
                GetComponent<PhotonView>().RPC("setflag4", PhotonTargets.Others, team);
                setflag4(team);
                FlagOwner = true;
            }
            else
            {
                //vratenie flag
                if (!aCol.gameObject.GetComponent<RpcCallsScript>().inbase)
                {
                    aCol.gameObject.GetComponent<PhotonView>().RPC("backitflag", PhotonTargets.MasterClient, team); //team vola jej vlastnika a farbu 1=R 2=B inak
                    GetComponent<PhotonView>().RPC("setflag3", PhotonTargets.Others, team);
                    setflag3(team);
                }
            }
        }

        if (FlagOwner)
        {
            if ((aCol.gameObject.tag == "TriggerFlag1" && team == 1) || (aCol.gameObject.tag == "TriggerFlag2" && team == 2))
            {
                //ak nosis flagu aktivuj body bodovat
                GetComponent<PhotonView>().RPC("setflag", PhotonTargets.MasterClient, PhotonNetwork.player.ID);
                GetComponent<PhotonView>().RPC("setflag2", PhotonTargets.Others, team);
                setflag2(team);
                FlagOwner = false;
            }
        }
    }

    private void OnTriggerExit(Collider aCol)
    {
        if (!photonView.isMine)
        {
            return;
        }

        if (aCol.gameObject.name == "TriggerSphere") //mimo sferu
        {
            Camera_move.insphere = false;
        }
    }

    /// <summary>
    /// Re-enables quick chat after the given delay.
    /// </summary>
    private IEnumerator pregethello(float tim)
    {
        yield return new WaitForSeconds(tim);
        nexthello = true;
    }

    private IEnumerator pregetmsg(float tim)
    {
        yield return new WaitForSeconds(tim);
        nextmsg = true;
    }

    private IEnumerator pregetdmg()
    {
        yield return new WaitForSeconds(1f);
        getdmg = true;
    }
    /// <summary>
    /// Packs four 2-bit values, high to low. Each input must be 0 to 3, or it spills into the next
    /// field. Example: (1,0,0,1) gives 64 + 1 = 65.
    /// </summary>
    private static byte Combine2222(byte b1, byte b2, byte b3, byte b4)
    {
        return (byte)((b1 << 6) + (b2 << 4) + (b3 << 2) + b4);
    }

    /// <summary>
    /// Reads field ord of a Combine2222 byte; 0 is the top two bits. Any ord other than 1 to 3
    /// returns field 0.
    /// </summary>
    private static byte Decombine2222(byte b, byte ord)
    {
        if (ord == 3)
        {
            return (byte)(b & 3);
        }

        if (ord == 2)
        {
            return (byte)((b & 12) >> 2);
        }

        if (ord == 1)
        {
            return (byte)((b & 48) >> 4);
        }

        return (byte)(b >> 6);
    }
    /// <summary>
    /// Packs two 4-bit values, high and low nibble. Example: (2,5) gives 37.
    /// </summary>
    private static byte Combine44(byte b1, byte b2)
    {
        return (byte)((b1 << 4) + b2);
    }

    /// <summary>
    /// ord 1 returns the low nibble; any other value returns the high one.
    /// </summary>
    private static byte Decombine44(byte b, byte ord)
    {
        if (ord == 1)
        {
            return (byte)(b & 15);
        }

        return (byte)(b >> 4);
    }

    /// <summary>
    /// Packs a 6-bit value above a 2-bit value. Example: (5,2) gives 22.
    /// </summary>
    private static byte Combine62(byte b1, byte b2)
    {
        return (byte)((b1 << 2) + b2);
    }

    private static byte Decombine62(byte b, byte ord)
    {
        if (ord == 1)
        {
            return (byte)(b & 3);
        }

        return (byte)(b >> 2);
    }

    /// <summary>
    /// Packs 2-bit, 2-bit and 4-bit fields. Example: (2,1,7) gives 128 + 16 + 7 = 151.
    /// </summary>
    private static byte Combine224(byte b1, byte b2, byte b3)
    {
        return (byte)((b1 << 6) + (b2 << 4) + b3);
    }

    /// <summary>
    /// Reverses Combine224: ord 2 gives the low four bits, 1 the middle pair, any other value the
    /// top pair. Example: 151 gives 2, 1 and 7.
    /// </summary>
    private static byte Decombine224(byte b, byte ord)
    {
        if (ord == 2)
        {
            return (byte)(b & 15);
        }

        if (ord == 1)
        {
            return (byte)((b & 48) >> 4);
        }

        return (byte)(b >> 6);
    }
}
