/*
 * Runs a Photon-networked AI bot ship: the master client steers it, picks targets, fires, and
 * counts down its respawn, while every client mirrors shots, health and visibility through RPCs.
 * Update on the master drives a state machine in which state 10 is combat and states 1 and 2 walk
 * and idle along waypoints; the combat path runs DetermineTargets, AttackMove and EnemyFireStart.
 * Damage arrives through take_damage on each client, the master broadcasts the resulting health
 * through HealthUpdate, and reaching zero leads to DestroySelf. When respawn is on, the dead bot
 * is hidden and brought back by the visibleEnemy RPC after 15 seconds. Health and laser damage
 * scale with the owner's "Rank" custom property, and a UI marker created in Marker shows the name
 * and health.
 */
using UnityEngine;
using System.Collections;

public class AickaNet : Photon.MonoBehaviour {

	public GameObject marker;
	/// <summary>
	/// DetermineTargets selects targets only when this equals 2; with any other value the bot never
	/// acquires a target.
	/// </summary>
	public int ship_type=0;
	private GameObject atacheditem;
	public bool detected;
	public int identifi;
	/// <summary>
	/// Base health. Current and maximum health are life + 50 * Rank, so life 100 with Rank 3 gives
	/// 250.
	/// </summary>
	public short life;
	/// <summary>
	/// Gear from 0 to 2. Update eases SSpeed toward 0, 0.2 or 0.8 to match it, and FixedUpdate
	/// turns SSpeed into forward motion.
	/// </summary>
	public byte speed;
	/// <summary>
	/// 10 is combat, 1 is heading to a waypoint, 2 is idling at it, 20 forces top gear and 0 leaves
	/// the bot inactive.
	/// </summary>
	public int state;
    /// <summary>
    /// Grows by 0.3 per second while chasing and is added to dampinglong, so the turn rate rises
    /// the longer a chase lasts; NewPointMove resets it to zero.
    /// </summary>
    float subdamping=0.0f;
    /// <summary>
    /// Keeps Idluj1 from being started again while an earlier run is still waiting.
    /// </summary>
    bool idluje = false;
    public GameObject strelaPrefab;
    public GameObject torpedoPrefab;
    private GameObject atachedstrela;
    public Transform _L;
    public Transform _R;
    /// <summary>
    /// EnemyFireStart adds fireRate * deltaTime each call and fires at 1, so 1.0 gives about one
    /// volley per second and 2.0 one every half second.
    /// </summary>
    public float fireRate=1.0f;
    /// <summary>
    /// ready1 enables the laser volley from _L and ready2 the homing torpedo from _R.
    /// </summary>
    public bool ready1 = true;
    public bool ready2 = true;
    float nextFireTime = 0f;
    public Transform[] points;
    private int point_num = 0;
    /// <summary>
    /// Full cone width. Firing needs the target within half of it, so 30 allows 15 degrees either
    /// side of forward.
    /// </summary>
    public float fieldOfViewAngle = 30f;

    float dampinglong = 0.6f;
    float damping = 0.6f;
    public float idle=3.0f;
    /// <summary>
    /// new_point is the goal of a long maneuver (manever) and new_point2 the heading of a short
    /// obstacle-avoiding one (shortmanever).
    /// </summary>
    private Vector3 new_point;
    private Vector3 new_point2;
    /// <summary>
    /// A long maneuver ends after 5 s through StopManever or within 20 units of new_point; a short
    /// one ends after 1.5 s through StopShortManever.
    /// </summary>
    private bool manever = false;
    private bool shortmanever = false;
    public GameObject ShieldObject;
    public bool Loop_points=true;
    /// <summary>
    /// Start adds 8 per Rank, so Rank 2 gives 22, and each laser adds Random.Range(0,5), which
    /// yields 0 to 4, for 22 to 26 damage.
    /// </summary>
    short average_damage = 6;
    /// <summary>
    /// Torpedo base damage, which is not scaled by Rank, so each torpedo deals 20 to 24.
    /// </summary>
    public short average_damage2 = 20;
    /// <summary>
    /// Radius of the OverlapSphere used by FindTargets.
    /// </summary>
    public float Range = 1500f;
    public int expa = 10;
    /// <summary>
    /// Name copied from the marker, used both in the kill message and in the health label.
    /// </summary>
    private string zalnamex = "";
    /// <summary>
    /// Guard so Marker creates the UI element only once.
    /// </summary>
    private bool ismarker = false;

    /// <summary>
    /// Eyes are looked up globally by the names Eye1 to EyeN, so numEyes must not exceed the 10
    /// slots in eyes and Eyepos. The Rank property is unboxed as a byte and must be stored as one.
    /// </summary>
    void Start () {
        if (useEyes){
            for (int i = 1; i < numEyes + 1; i++) {
                GameObject eye = GameObject.Find("Eye" + i).gameObject;
                eyes[i - 1] = eye;
                Eyepos[i - 1] = (BotEye)eye.GetComponent("BotEye");
            }
        }

        Main_menu.botscount++;
        gameObject.layer = LayerMask.NameToLayer("Friendly");

        // Example: life 100 and Rank 2 give 200. The result is cast to short.
        zallife = (short)(this.life+50 * (byte)photonView.owner.customProperties["Rank"]);
        maxlife = (short)(this.life + 50 * (byte)photonView.owner.customProperties["Rank"]);
        average_damage = (short)(average_damage + 8 * (byte)photonView.owner.customProperties["Rank"]);

 		// Marker must run before any RPC that touches gui_sn, such as SetTeam or HealthUpdate.
 		Marker (2);    
    }
    /// <summary>
    /// Cleared on death by HealthUpdate and invisibleEnemy; set again by the respawn timer,
    /// visibleEnemy, or a positive health update.
    /// </summary>
    private bool isalive = true;
    public byte rank = 1;
    public string NetName = "";
    /// <summary>
    /// When true, a dead bot is hidden and reappears after 15 s; when false, the master destroys
    /// the networked object.
    /// </summary>
    public bool respawn = true;
    /// <summary>
    /// Hides the bot without destroying it. foreach over the transform visits only direct children,
    /// so deeper renderers are reached only through jets and Signs.
    /// </summary>
    private void invisibleEnemy(){
        gui_sn.isAlive = false;
		 
	    foreach (Transform child in transform) {
	        GameObject childGO = child.gameObject;
	        if (childGO.GetComponent<Renderer>()) childGO.GetComponent<Renderer>().enabled = false;
	        if (childGO.GetComponent<TrailRenderer>()) childGO.GetComponent<TrailRenderer>().enabled = false;
	    }
        jets.SetActive(false);
        Signs.SetActive(false);
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;

        // Resets the countdown that Update advances toward the 15 s respawn.
        respawntimer = 0;
        isalive = false;
    }
    [PunRPC]  
	private void visibleEnemy(){
        Debug.Log("visible enemy .....");
        transform.position = spawn_position;   
        transform.rotation = spawn_rotation; 

        zallife = (short)(life + 50 * (byte)photonView.owner.customProperties["Rank"]);
        maxlife = (short)(life + 50 * (byte)photonView.owner.customProperties["Rank"]);

        gui_sn.isAlive = true;
        GetComponent<Renderer>().enabled = true;

	    foreach (Transform child in transform) {
	        GameObject childGO = child.gameObject;
	        if (childGO.GetComponent<Renderer>()) childGO.GetComponent<Renderer>().enabled = true;
	        if (childGO.GetComponent<TrailRenderer>()) childGO.GetComponent<TrailRenderer>().enabled = true;
	    }
        jets.SetActive(true);
        Signs.SetActive(true);
        GetComponent<Collider>().enabled = true;

        isalive = true;

        // Refreshes the marker's alive flag and health label on this client without another RPC.
        HealthUpdate(maxlife);
    }
    /// <summary>
    /// Reached from HealthUpdate on every client, so each client counts deaths locally.
    /// </summary>
    public void DestroySelf(){
        if (respawn){
            Debug.Log("Bot death ++");
            deaths++;
            invisibleEnemy();
        }else if (PhotonNetwork.isMasterClient){
            PhotonNetwork.Destroy (this.gameObject);
        }
    }

    [PunRPC]
    public void lockplayer(bool locked,int pid){

    }
    [PunRPC]
    private void shot_bot(byte combo, Vector3 position,Quaternion rotation,int idecko){
        Main_menu.playsuspense = 6;
        // Example: combo 81 gives 81>>6 = 1, so type becomes 2; (81&48)>>4 = 1 for the lock, and
        // 81&15 = 1 for the color.
        byte type = Decombine224(combo,0);
        type++;
        byte lock1 = Decombine224(combo,1);
        byte color1 = Decombine224(combo,2);
        if (type == 2){
            // The torpedo starts at this client's own _R and homes on the object whose PhotonView
            // id is idecko. The laser instead uses the position and rotation sent by the master.
            atachedstrela = Instantiate (torpedoPrefab, _R.position, _R.rotation) as GameObject;
            if (atachedstrela!=null){
                Strela_local script = atachedstrela.GetComponent<Strela_local>();
                script.strelec = 0;
                script.speed_metersec = 60f;
                script.zamerany_obj = PhotonView.Find(idecko).gameObject;
            }
        }else{
            atachedstrela = Instantiate (strelaPrefab, position,rotation) as GameObject;
            Strela_local script = atachedstrela.GetComponent<Strela_local>();
            script.strelec = 0;
            script.colorx = color1;
            script.speed_metersec = 1200f;
            if (lock1 == 1) {
                script.speed_metersec = 1200f;
            }
        }
    }
    [PunRPC]
    public void AddKill(){
        Debug.Log("Bot kills ++");
        kills++;
    }

    [PunRPC]
    public void take_damage(short amount, Vector3 hitpoint, byte hittype, byte dmginfo, int id){
        //hittype    / 4 / 0=none 1=explode 2=lock 3=destroy
        //dmginfo    / 8 / 0= zisti sa ci vystrelil hrac 1=zisti sa farba
        if (Main_menu.game_state == 7){
            return; //rundy potom uz nie je mozne zvysovat skore respektive je to vyhodnotene co dostal kolko zabil
        }
        // dmginfo indexes vybuchPrefab. Values beyond the array spawn no hit effect.
        farba = dmginfo;

        // hittype holds four 2-bit fields. Example: 9 gives sign = (9&12)>>2 = 2 and explo = 9&3 =
        // 1, so a kill is credited to id and no hit effect is spawned.
        byte sign = Decombine2222(hittype,2);
        byte explo = Decombine2222(hittype,3);
        if (explo==0 && farba < vybuchPrefab.Length){
            Instantiate (vybuchPrefab[farba],hitpoint , Quaternion.identity);
        }

        this.zallife -= amount;

        if (this.zallife <= 0) {

            // Only the master credits a kill to the attacker's view, so a sign-2 kill is counted
            // once.
            if (PhotonNetwork.isMasterClient){
                if (sign==2){    
                    PhotonView.Find(id).gameObject.GetComponent<PhotonView>().RPC("AddKill",PhotonTargets.All);  
                }
            }

            // A local reward is granted only on the client whose player ID matches id, and only
            // when sign is 0.
            if (sign==0 && id==PhotonNetwork.player.ID){

                // Example: rank 1 gives 2 * (1 + 1) = 4, or 8 while double_active is set.
                int zmoney = 2*(1+(int)this.rank);
                if (Main_menu.double_active )zmoney *=2;
                Main_menu.p_expm_buffer += zmoney;
                Main.VypisExp(transform.position,zmoney);
                
                if (Main.addtext!="")Main.addtext = Main.addtext+ "|";
                Main.addtext = Main.addtext+"<color=#99CCFFFF>"+Main_menu.PD.GetText(334)+" " + zmoney + " "+Main_menu.PD.GetText(335)+".</color>";

                if (Main_menu.double_active){
                    Main_menu.zalmoney += (1+rank)*2;
                }else{
                    Main_menu.zalmoney += 1+rank;
                }

                ExitGames.Client.Photon.Hashtable playerprops = PhotonNetwork.player.customProperties;
                // The stored value must be a byte. The increment is written back through
                // SetCustomProperties so that other clients see it.
                byte oldkills = (byte)playerprops["Kills"];
                playerprops["Kills"] = (byte)(oldkills+1);
                PhotonNetwork.player.SetCustomProperties(playerprops);

                // The first kill arms double_kill and starts double_counter; a second kill while
                // it is still armed turns on double_active.
                if (!Main_menu.double_kill && !Main_menu.double_active){
                    Main_menu.double_kill = true;
                    Main_menu.double_counter = Main_menu.double_static;
                }else if (Main_menu.double_kill && !Main_menu.double_active){
                    Main_menu.double_active = true;
                    Main_menu.double_kill = false;
                }

                // Team 1 adds to ScoreB and team 2 to ScoreR; any other team value changes neither
                // score.
                if (Main_menu.TeamBattle){
                    ExitGames.Client.Photon.Hashtable totex = PhotonNetwork.room.customProperties;
                    if ((byte)PhotonNetwork.player.customProperties["Team"]==1) {
                        byte old1 = (byte)totex["ScoreB"];
                        old1++;
                        totex["ScoreB"] = old1;
                    }
                    if ((byte)PhotonNetwork.player.customProperties["Team"]==2) {
                        byte old2 = (byte)totex["ScoreR"];
                        old2++;
                        totex["ScoreR"] = old2;
                    }
                    PhotonNetwork.room.SetCustomProperties(totex);
                }

                if (Main.addtext!="")Main.addtext = Main.addtext+ "|";
                Main.addtext = Main.addtext+"<color=#FF3333FF>";
                Main.addtext = Main.addtext+ zalnamex + "</color> "+Main_menu.PD.GetText(337)+" <color=#FFFFFFFF> "+PhotonNetwork.player.name;
                Main.addtext = Main.addtext+"</color>";
            }
        }

        if (PhotonNetwork.isMasterClient) {
			// The master sends to Others and then applies the value locally, so its own copy
			// matches the broadcast.
			transform.GetComponent<PhotonView>().RPC ("HealthUpdate", PhotonTargets.Others, zallife);
            HealthUpdate(zallife);
        }
    }
    /// <summary>
    /// Builds the floating name and health marker under the scene's "Canvas". worldPositionStays
    /// false keeps the prefab's local layout, and first-sibling order draws it beneath later UI.
    /// </summary>
    private void Marker(int shiptype){
        if (ismarker==true)return;
        ismarker=true;
        atacheditem = null;

 		atacheditem = Instantiate(marker, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (atacheditem){
            atacheditem.transform.SetParent( GameObject.Find("Canvas").transform, false );
            atacheditem.transform.SetAsFirstSibling();
            gui_sn = atacheditem.GetComponent<GUI_ShipNames>();
            gui_sn.namex = NetName;
            gui_sn.isAlive = true;
            zalnamex = gui_sn.namex;
            gui_sn.shiptype = shiptype;
            gui_sn.go = this.gameObject;
            gui_sn.lives_view=true;
            if (this.powershield==0){gui_sn.shields_view=false;}else{gui_sn.shields_view=true;}
        }
    }
	[PunRPC] 
	private void SetTeam(byte num){
        gui_sn.shiptype=num;
	}
    [PunRPC] 
    private void HealthUpdate(short newhealth){
        zallife = newhealth;
        if (this.zallife <= 0) {
            GameObject tempExplode1 = Main.endBlast.GetPooledObject();
            tempExplode1.transform.position = transform.position;
            tempExplode1.SetActive(true);

            if (isalive){
                isalive = false;      
                gui_sn.isAlive = false;
                // If the player's locked target is this bot, the lock is cleared and destroylock
                // is raised.
                if (Main.zamerany_obj){
                    if (Main.zamerany_obj.GetComponent<PhotonView>().viewID==this.gameObject.GetComponent<PhotonView>().viewID){
                        Main.zamerany_obj = null;
                        Main.destroylock = true;
                    }
                }
                DestroySelf();
            }
        }else{
            if (!isalive){
                isalive = true;    
                gui_sn.isAlive = true;
            }
        }
        if (this.powershield==0){gui_sn.shields_view=false;}else{gui_sn.shields_view=true;}
        // Health fraction for the marker, e.g. 150/250 gives 0.6. The label then reads "name
        // (150/250)".
        gui_sn.lives=1f/ maxlife * zallife;
        gui_sn.namex = zalnamex+" ("+zallife+"/"+maxlife+")";
    }
    void OnDestroy(){
        Main_menu.botscount--;
    }

    /// <summary>
    /// Called every frame while the aim conditions in Update hold, and fires both enabled weapons
    /// once the accumulator reaches 1. The accumulator resets even if neither weapon was ready.
    /// </summary>
    private void EnemyFireStart(){
        nextFireTime += fireRate * Time.deltaTime;
        if (nextFireTime >= 1f) {
            if (ready1 == true) {
                atachedstrela = Instantiate (strelaPrefab, _L.position, _L.rotation) as GameObject;
                if (atachedstrela!=null){
                    farba = 1;
                    Strela_local script = atachedstrela.GetComponent<Strela_local>();
                    script.strelec = 2;
                    script.speed_metersec = 1200f;
                    script.colorx = farba; 
                    script.idecko=photonView.viewID;

                    byte lock1 = 1;
                    script.damage = (short)(average_damage+Random.Range(0,5));

                    Vector3 direction=_L.TransformDirection(Vector3.forward); 
                    // LookAt aims at a world point a million units along the gun's forward
                    // direction, which approximates facing along that direction.
                    atachedstrela.transform.LookAt(direction*1000000);

                    int selectship = 0;
                    // Type 0 marks a laser, and the lock and color values are 1. A selectship of 0
                    // means remote copies need no homing target.
                    byte combo = Combine224(0, lock1, farba);
                    GetComponent<PhotonView>().RPC ("shot_bot", PhotonTargets.Others, combo,atachedstrela.transform.position,atachedstrela.transform.rotation,selectship);
                }
            }
            if (ready2 == true) {
                atachedstrela = Instantiate (torpedoPrefab, _R.position, _R.rotation) as GameObject;
                if (atachedstrela != null) {
                    farba = 1;
                    Strela_local script = atachedstrela.GetComponent<Strela_local>();
                    script.strelec = 2;
                    script.speed_metersec = 60f;
                    script.colorx = farba;
                    script.idecko=photonView.viewID;
                    // The torpedo homes on Target, whose view id is sent so remote copies chase
                    // the same object; Target must therefore carry a PhotonView.
                    script.zamerany_obj = Target.gameObject;

                    byte lock1 = 1;
                    script.damage = (short)(average_damage2 + Random.Range(0, 5));

                    Vector3 direction = _L.TransformDirection (Vector3.forward); 
                    atachedstrela.transform.LookAt (direction * 1000000);

                    int selectship = Target.GetComponent<PhotonView> ().viewID;
                    byte combo = Combine224 (1, lock1, farba);
                    GetComponent<PhotonView> ().RPC ("shot_bot", PhotonTargets.Others, combo, atachedstrela.transform.position, atachedstrela.transform.rotation, selectship);
                }
            }
            nextFireTime = 0;
        }
    }
    /// <summary>
    /// Only the master moves the bot. In FixedUpdate, deltaTime is the fixed step, so SSpeed 0.8
    /// with a 0.02 s step moves 1.6 units per step, or 80 per second.
    /// </summary>
    void FixedUpdate () {
        if (PhotonNetwork.isMasterClient ){
            if (Main_menu.game_state == 2 && isalive) {
                transform.Translate(Vector3.forward * SSpeed * (100*Time.deltaTime));
            }
        }
    }
    public byte kills = 0;
    public byte assist = 0;
    public byte deaths = 0;
    public GameObject jets;
    public GameObject Signs;
    public byte spawnnum = 0;
    public Vector3 spawn_position;
    public Quaternion spawn_rotation;

    private float respawntimer = 0f;
    /// <summary>
    /// All AI runs on the master and only while game_state is 2. Respawn is counted first, then the
    /// combat state is set, then speed and steering are updated.
    /// </summary>
    void Update () {
        if (PhotonNetwork.isMasterClient) {
            if (Main_menu.game_state == 2) {
                if (respawn && !isalive) {
                    respawntimer += Time.deltaTime;
                    // isalive is set on the master here so the RPC is sent once, not every frame.
                    if (respawntimer>=15f){
                        isalive=true;
                        GetComponent<PhotonView>().RPC ("visibleEnemy", PhotonTargets.All);
                    }
                }

                if (Main_menu.game_state == 2 && state != 10) {
                    Debug.Log("aktivate bot id:"+(photonView.viewID));
                    state = 10;
                }
                if (Main_menu.game_state != 2 && state != 0) {
                    Debug.Log("Deaktivate bot id:"+(photonView.viewID));
                    state = 0;
                }

                if (isalive) {
                    if (speed == 2) {
                        // Rising at 0.2 per second, speed 2 takes the bot from 0 to the 0.8 cap in
                        // 4 s.
                        if (SSpeed < 0.8f) {
                            SSpeed += 0.2f * Time.deltaTime;
                        }
                        if (SSpeed > 0.8f)SSpeed = 0.8f;
                    }
                    if (speed == 1) {
                        // Above 0.2 the bot decelerates; at or below it, it accelerates, and
                        // either way it settles at 0.2.
                        if (SSpeed > 0.2f) {
                            SSpeed -= 0.2f * Time.deltaTime;
                        } else {
                            if (SSpeed < 0.2f) {
                                SSpeed += 0.2f * Time.deltaTime;
                            }
                            if (SSpeed > 0.2f)SSpeed = 0.2f;
                        }
                    }
                    if (speed == 0){
                       if (SSpeed>0){SSpeed-=0.2f*Time.deltaTime;}                     
                       if (SSpeed<0){SSpeed=0.0f;}
                    }
                    if (state != 0 && isalive) {
                        if (state == 1) {
                            // State 1 turns toward the current waypoint, and MoveToDestination1
                            // switches to state 2 once there.
                            Quaternion newrot = Quaternion.LookRotation (points [point_num].position - transform.position);
                            if (transform.rotation != newrot) {
                                transform.rotation = Quaternion.Slerp (transform.rotation, newrot, Time.deltaTime * damping);
                            }
                            MoveToDestination1 ();
                        }
                        if (state == 2 && !idluje) {
                            StartCoroutine (Idluj1 ());
                        }

                        if (state == 20) {
                            speed = 2;
                        }
                        // Combat mode: target upkeep, chasing, firing, and obstacle maneuvers.
                        if (state == 10) {
                            float actual_distance = Vector3.Distance (transform.position, Main.main_ship.transform.position); 
                            if (atacheditem) {
                                if (life != zallife) {
                                    gui_sn.lives = 1f / maxlife * zallife;
                                }
                                // Health display is turned on the first time the player's main
                                // ship comes within 1500 units, and stays on afterward.
                                if (actual_distance < 1500) {
                                    if (!lview) {
                                        gui_sn.lives_view = true;
                                        lview = true;
                                    }
                                }
                            }

                            if (!manever) {
                                if (!shortmanever) {
                                    newcalc -= Time.deltaTime;
                                    // Targets are re-chosen every 15 s or as soon as none is
                                    // selected. Target is reset to this transform with type 0,
                                    // because DetermineTargets treats that as having no target.
                                    if (newcalc <= 0.0f || !SelectedTarget) {
                                        newcalc = 15.0f;
                                        Target = transform; TargetType = 0;
                                        SelectedTarget = false;
                                        FindTargets ();
                                        DetermineTargets ();
                                        hlada++;
                                    }
                                    // Drops a ship target whose Ship script reports it dead, which
                                    // forces a new search on the next frame.
                                    if (SelectedTarget && TargetType == 1) { 
                                        if (Target.transform.GetComponent<Ship> ()) { //target moze mat jednotlive skripty
                                            if (SelectedTarget && TargetType == 1) {
                                                Ship testscript = Target.transform.GetComponent<Ship> ();
                                                if (!testscript.isalive){
                                                    SelectedTarget = false;
                                                }
                                            }
                                        }
                                    }

                                    subdamping += 0.3f * Time.deltaTime;
                                    Quaternion newrot = Quaternion.LookRotation (Target.position - transform.position);
                                    transform.rotation = Quaternion.Slerp (transform.rotation, newrot, Time.deltaTime * (dampinglong + subdamping)); 
                                    AttackMove (Target.position);
                                    Vector3 direction = Target.position - transform.position;

                                    // Fires only when the target is a ship, the line of fire is
                                    // clear, it is within 1500 units and alive, and it lies within
                                    // half the field of view. Vector3.Angle ignores length, so
                                    // scaling forward does not change the angle.
                                    if (TargetType == 1 && !noshot && direction.magnitude <= 1500) {
                                        Ship testscript = Target.transform.GetComponent<Ship> ();
                                        if (testscript.isalive) {
                                            float angle = Vector3.Angle (direction, transform.forward * 1000000);
                                            if (angle < fieldOfViewAngle * 0.5f && Aiming) {
                                                EnemyFireStart ();
                                            }
                                        }
                                    }
                                } else {
                                    // While a short maneuver runs, the bot only turns toward
                                    // new_point2.
                                    NewPointShortMove ();    
                                }
                            } else {
                                // During a long maneuver the bot steers to new_point, unless a
                                // short avoidance maneuver takes priority.
                                if (!shortmanever){
                                    NewPointMove ();
                                }else{
                                    NewPointShortMove ();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public bool useEyes = false;
    public int numEyes = 0;
    /// <summary>
    /// Fixed at 10 slots, which caps numEyes.
    /// </summary>
    private GameObject[] eyes = new GameObject[10];
    private BotEye[] Eyepos = new BotEye[10];
    int SelectedEye = 0;
    /// <summary>
    /// Waits 0.1 s, then picks the nearest BotEye position that has a clear raycast from the bot,
    /// and starts a long maneuver toward it. Entries equal to Vector3.zero are skipped.
    /// </summary>
    IEnumerator searchEye(){
        yield return new WaitForSeconds(0.1f);
        
        int pozicia = 0;
        // A far-off sentinel. If new_point still equals it after the loop, no eye was usable and
        // no maneuver starts.
        Vector3 prec = new Vector3(10000f,10000f,10000f);
        new_point=prec;
     
        for (int i = 1; i < numEyes + 1; i++) {
            if (Eyepos[i-1].PossiblePosition!= Vector3.zero){
                Quaternion rotat = Quaternion.LookRotation (Eyepos[i-1].PossiblePosition - transform.position);
                Vector3 direct = rotat * Vector3.forward;
                float aktualdist = Vector3.Distance(Eyepos[i-1].PossiblePosition,transform.position);
                if (Physics.Raycast (transform.position, direct, out hit, aktualdist, _blokmask)) {         
                    continue;
                }else{
                    if (Vector3.Distance(new_point,transform.position)>aktualdist){
                        new_point = Eyepos[i-1].PossiblePosition;
                        pozicia = i;
                    }
                    // Makes the first unblocked eye replace the sentinel even when the sentinel
                    // happens to be closer.
                    if (new_point == prec){
                        new_point = Eyepos[i-1].PossiblePosition;
                        pozicia = i;
                    }
                   
                }
            }
        }  
        if (new_point != Vector3.zero && new_point!=prec){
            speed = 1; 
            manever = true;
            SelectedEye = pozicia;
        }
        // Clears the shared static flag so that another bot can request a search.
        Main_menu.NeedEye = false;
    }
    /// <summary>
    /// Works out what to do near the destination, checks the line to it for obstacles, and sets the
    /// gear. Its results are noshot, speed and any maneuver, which Update then acts on.
    /// </summary>
    private void AttackMove(Vector3 destination){
        Vector3 toDestination = destination - transform.position;

        // A type-2 target within 30 units asks the master to run destroyit on it and clears the
        // selection.
        if (TargetType==2 && toDestination.magnitude< 30){
            Debug.Log("Bot bere bonus");
            SelectedTarget = false;
            Target.gameObject.GetComponent<PhotonView>().RPC("destroyit", PhotonTargets.MasterClient);
        }

        // Within 40.5 units of a ship target, the bot picks a random point up to 300 units away
        // (1.5 * 200) and breaks off for 5 s.
        if (TargetType==1 && toDestination.magnitude< 40.5){    
            Vector3 AvoidedTarget = Random.insideUnitSphere * 1.5f*200f;
            new_point = new Vector3 (transform.position.x + AvoidedTarget.x, transform.position.y + AvoidedTarget.y, transform.position.z + AvoidedTarget.z);
            manever = true;
            StartCoroutine ("StopManever");
        }
      
        // A temporary object is used only to get the facing toward the destination, and it is
        // destroyed at the end of this call.
        GameObject checkF = new GameObject();
        checkF.transform.position = transform.position;
        checkF.transform.LookAt(destination);
        noshot = false;

        // Any _blokmask hit between the bot and the destination blocks firing. A hit on layer 22
        // does not trigger avoidance.
        if (Physics.Raycast (checkF.transform.position, checkF.transform.forward, out hit,Vector3.Distance(destination,transform.position), _blokmask)) {
            noshot = true;
            if (hit.collider.gameObject.layer != 22){
                if (useEyes){
                    // Only one eye search runs at a time across all bots, because NeedEye is
                    // static.
                    if (!Main_menu.NeedEye){
                        Debug.Log("prekazka:" + hit.transform.name);
                        Main_menu.NeedEye = true;
                        StartCoroutine(searchEye());
                    }
                }else{
                    bool checkStop = true;
                    // Draws random directions until one is clear for 40 units. A Slerp with t = 1
                    // returns rotat itself, so direct points straight at new_point2.
                    while (checkStop) {
                        Vector3 AvoidedTarget = Random.insideUnitSphere * 1.5f*200f;
                        new_point2 = new Vector3 (transform.position.x + AvoidedTarget.x, transform.position.y + AvoidedTarget.y, transform.position.z + AvoidedTarget.z);
                        Quaternion rotat = Quaternion.LookRotation (new_point2 - transform.position);
                        Quaternion newrot = Quaternion.Slerp (transform.rotation, rotat,1.0f);
                        Vector3 direct = newrot * Vector3.forward;
                        if (Physics.Raycast (transform.position, direct, out hit, 40.0f, _blokmask)) {
                        } else {
                            checkStop = false;
                        }
                    }
                    speed = 1;
                    shortmanever = true;
                    StartCoroutine ("StopShortManever");     
                }
            }  
        }
        Destroy (checkF);
       
        // Top gear beyond 500 units, cruising gear otherwise.
        if (toDestination.magnitude>500){
            speed = 2;         
        }else{
            speed = 1; 
        }
    }
    /// <summary>
    /// Steers toward new_point during a long maneuver.
    /// </summary>
    private void NewPointMove(){
        subdamping = 0.0f;
        Quaternion newrot = Quaternion.LookRotation (new_point - transform.position);
        // The turn rate scales with 3 - speed: 0.6 at gear 2, 1.2 at gear 1 and 1.8 at gear 0, so
        // lower gears turn harder.
        transform.rotation = Quaternion.Slerp (transform.rotation, newrot, Time.deltaTime * dampinglong *(3-speed)); 
        float distance1 = Vector3.Distance(new_point,transform.position);
        // Between 150 and 200 units the previous gear is kept, which stops the bot from switching
        // gear back and forth.
        if (distance1>200){
            speed = 2;         
        }
        if (distance1<150){
            speed = 1;         
        }
      
        if (distance1<20.0f){
            manever = false;
        } 

        if (useEyes){
        }else{
            // Without eyes, an obstacle within 40 units ahead triggers a random clear heading, a
            // stop to gear 0, and a 1.5 s short maneuver.
            if (Physics.Raycast (transform.position, transform.forward, out hit,40.0f, _blokmask)) {
                bool checkStop = true;
                while (checkStop) {
                    Vector3 AvoidedTarget = Random.insideUnitSphere * 1.5f*200f;
                    new_point2 = new Vector3 (transform.position.x + AvoidedTarget.x, transform.position.y + AvoidedTarget.y, transform.position.z + AvoidedTarget.z);
                    Quaternion rotat = Quaternion.LookRotation (new_point2 - transform.position);
                    Quaternion newrot2 = Quaternion.Slerp (transform.rotation, rotat,1.0f);
                    Vector3 direct = newrot2 * Vector3.forward;

                    Debug.Log(direct);
                    if (Physics.Raycast (transform.position, direct, out hit,40.0f, _blokmask)) {
                    } else {
                        checkStop = false;
                    }
                }
                speed = 0;
                shortmanever = true;
                StartCoroutine ("StopShortManever");     
            }
        }
    }
    /// <summary>
    /// Turns toward new_point2 at a rate scaled by 3 - speed, using the gear set on the previous
    /// call, and then holds gear 1.
    /// </summary>
    private void NewPointShortMove(){
        Quaternion newrot = Quaternion.LookRotation (new_point2 - transform.position);
        transform.rotation = Quaternion.Slerp (transform.rotation, newrot, Time.deltaTime * damping *(3-speed)); 
        speed = 1;
    }


    /// <summary>
    /// Started by name through StartCoroutine, so the method name must match the string.
    /// </summary>
    IEnumerator StopManever() {
        yield return new WaitForSeconds(5.0f);
        manever = false;
    }
    IEnumerator StopShortManever() {
        yield return new WaitForSeconds(1.5f);
        shortmanever = false;
    }
    public bool Aiming = false;
    /// <summary>
    /// Holds this bot's own transform when no target is selected.
    /// </summary>
    public Transform Target;
    public Collider[] Targets;
    public LayerMask _layermask;

    private bool lview = false;
    private GUI_ShipNames gui_sn;

    /// <summary>
    /// Current and maximum health. Both are set in Start and visibleEnemy from life and Rank.
    /// </summary>
    private short zallife;
    private short maxlife;

    private float newcalc = 15.0f;
    private byte farba=0;
    public GameObject[] vybuchPrefab;

    float SSpeed = 0;
    public short powershield;
    public LayerMask _blokmask;
    private RaycastHit hit;
    public byte dontshot;
    /// <summary>
    /// 0 means none, 1 means an alive "MainShip" with a Ship script, and 2 means an object on layer
    /// 22.
    /// </summary>
    private int TargetType = 0;
    private bool SelectedTarget = false;
  
    private int hlada = 0;
    private bool noshot = false;
    /// <summary>
    /// Uses horizontal distance only. Within 0.5 units the bot switches to idling; otherwise it
    /// moves at top gear.
    /// </summary>
    private void MoveToDestination1() {
        Vector3 toPoint = points [point_num].position - transform.position;
        toPoint.y = 0;
        if (toPoint.magnitude < 0.5f) {
            state = 2;
            return;
        }
        speed=2; 
    }
    /// <summary>
    /// After idle seconds, if the bot is still in state 2, it advances to the next waypoint, wraps
    /// to the first when Loop_points is set, or otherwise destroys the bot locally.
    /// </summary>
    IEnumerator Idluj1() {
        idluje = true;
        yield return new WaitForSeconds(idle);
        if (state == 2) {
            if (points.Length - 1 > point_num) {
                point_num = point_num + 1;
                state = 1;
            } else if (Loop_points) {
                point_num = 0;
                state = 1;
            } else {
                DestroyObject (gameObject);
            }

        }
        idluje = false;
    }
    /// <summary>
    /// Chooses Target from the latest Targets, but only for ship_type 2. A layer-22 object is
    /// considered only while nothing has been found yet, so it can win only if it comes before
    /// every alive ship, and any later alive ship replaces it.
    /// </summary>
    private void DetermineTargets(){
        Aiming=false;
        int newType = 0;
        if (ship_type == 2 && Targets.Length > 0) {
            for (int i = 0; i < Targets.Length; i++) {
                bool found = false;
                // Matching by name excludes this bot's own collider, and objects without a Ship
                // script count as not alive.
                if (Targets[i].tag == "MainShip" && Targets [i].name != gameObject.name) {
                    bool alive = false;
                    if (Targets [i].transform.GetComponent<Ship> ()) {
                        Ship testscript = Targets [i].transform.GetComponent<Ship> ();
                        alive = testscript.isalive;
                    }

                    if (alive) {
                        found=true;
                        newType = 1;
                    }
                }
                if(Targets[i].gameObject.layer==22 && SelectedTarget==false){
                    newType = 2;
                    found=true;
                }

                if (found){
                    SelectedTarget=true;
                    Aiming = true;
                    if (Target == transform) {
                        Target = Targets [i].transform;
                        TargetType = newType;
                    } else if (Vector3.Distance (Targets [i].transform.position, transform.position) <= Vector3.Distance (Target.position, transform.position) 
                        || (newType == 1 && TargetType == 2) ) {
                        Target = Targets [i].transform;
                        TargetType = newType;
                    }
                }
            }
        }
    }

    void FindTargets() {
        Targets = Physics.OverlapSphere(transform.position, Range, _layermask);
    }
    /// <summary>
    /// In combat, a collision with the current Target sends the bot away along the contact normal
    /// to a point roughly 350 to 600 units out, with each axis varied separately, for a 5 s
    /// maneuver.
    /// </summary>
    void OnCollisionEnter (Collision col) {
        if (state == 10) {
            foreach (ContactPoint contact in col.contacts){
                if (contact.otherCollider.gameObject.transform == Target) { 
                    Vector3 AvoidedTarget = contact.point + contact.normal*Random.Range(250f,350f);
                    AvoidedTarget.x = AvoidedTarget.x + contact.normal.x*Random.Range(100f,250f);
                    AvoidedTarget.y = AvoidedTarget.y + contact.normal.y*Random.Range(100f,250f);
                    AvoidedTarget.z = AvoidedTarget.z + contact.normal.z*Random.Range(100f,250f);
                    new_point = AvoidedTarget;
                    manever = true;
                    StartCoroutine ("StopManever");
                } 
            }
        }
    }




    /// <summary>
    /// Packs four 2-bit fields with b1 highest. Example: (0,0,2,1) gives 8 + 1 = 9. Inputs are not
    /// masked, so a value above 3 spills into the next field up.
    /// </summary>
    private static byte Combine2222(byte b1, byte b2, byte b3,byte b4) {     //najvyssi bit ide hore
        return (byte) ( (b1 << 6) +(b2 << 4)  + (b3 << 2) +  b4) ;
    }
    /// <summary>
    /// ord 3 is the lowest field; any ord other than 1, 2 or 3 returns the top field.
    /// </summary>
    private static byte Decombine2222(byte b, byte ord) {     //najvyssi bit ide hore
        if (ord == 3) return (byte) (b & 3);
        if (ord == 2) return (byte) ((b & 12) >> 2);
        if (ord == 1) return (byte) ((b & 48) >> 4);
        return (byte) (b >> 6);
    }

    /// <summary>
    /// Packs two 2-bit fields above a 4-bit field. Example: (1,1,1) gives 64 + 16 + 1 = 81.
    /// </summary>
    private static byte Combine224(byte b1, byte b2, byte b3) {     //najvyssi bit ide hore
        return (byte) ( (b1 << 6) +(b2 << 4)  + b3) ;
    }
    /// <summary>
    /// ord 2 returns the low 4 bits, ord 1 bits 4 and 5, and any other ord the top 2 bits.
    /// </summary>
    private static byte Decombine224(byte b, byte ord) {     //najvyssi bit ide hore
        if (ord == 2) return (byte) (b & 15);
        if (ord == 1) return (byte) ((b & 48) >> 4);
        return (byte) (b >> 6);
    }
}
