/*
 * Runs a Photon multiplayer match scene. After each level load, every client reloads spawn points
 * from the scene's Spawns component. Half a second later, spawnmaster creates the client's ship at
 * the slot stored in its SpawnNum player property. The master client owns the shared room state:
 * it publishes Main_menu.game_state as the GState property, assigns and frees spawn slots in
 * Group1, balances teams, spawns flags, bonuses and the training bot, and moves game_state between
 * 4 and 3 as players come and go. waittoload stays true until spawnmaster runs, and until then it
 * holds back the GState copy and the player-count state changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class NetworkManagerScript2 : Photon.MonoBehaviour
{
	void Start()
	{
		waittoload = true;
		Main_menu.minning_counter = Main_menu.minning_static; Main_menu.minning_point = false;
		// In team battle the two score labels are cached for the refresh in Update, and flag bases
		// are read only on flag maps; outside team battle the team-only panels are hidden.
		if (Main_menu.TeamBattle)
		{
			Debug.Log("start teambattle on");
			sb = score_table.transform.Find("ScoreB").GetComponent<Text>();
			sr = score_table.transform.Find("ScoreR").GetComponent<Text>();
			if (Main_menu.FlagsMap)
			{
				spawnFlags = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnFlags;
			}
		}
		if (!Main_menu.TeamBattle)
		{
			Debug.Log("start teambattle off");
			players_table.SetActive(false);
			score_table.SetActive(false); tbc.SetActive(false); tbc2.SetActive(false);
		}
	}

	public void Awake()
	{
		// onLevelChanged then runs on every later scene load, and OnLeftRoom and OnDestroy remove
		// it again. automaticallySyncScene makes the other clients load whatever level the master
		// client loads.
		SceneManager.sceneLoaded += onLevelChanged;
		PhotonNetwork.automaticallySyncScene = true;
		Main_menu.poradie++;
		Main_menu.game_state = 6;
		// Connects only from the freshly created peer state, so coming back to this scene while
		// already connected does not start a second connection.
		if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
		{
			PhotonNetwork.ConnectUsingSettings(VERSION);//Connect to the photon master-server. We use the settings saved in PhotonServerSettings (a .asset file in project folder)
		}
	}
	private const string VERSION = "v0.0.9";
    public string roomName = "SMDOG";
    public string playerPrefabName = "Main_Ship0";
    /// <summary>
    /// Filled from the LocalSpawns object in onLevelChanged; spawnpos indexes spawnPoint and the
    /// team arrays, and the bonus spawner indexes spawnBonus with 0–7.
    /// </summary>
    private Transform[] spawnPoint, Team1spawnPoint, Team2spawnPoint, spawnBonus;
    private GameObject[] spawnTurrets;
    private Transform[] spawnFlags;
    private int zalcount;
    public GameObject[] fadewin;
	
    private float timebonus;
    private bool addbonus;
    public GameObject exitpanel;
	/// <summary>
	/// Slot index of this client's ship, read from SpawnNum in spawnmaster; the training-bot spawn
	/// overwrites it, and RealExitMultak frees this slot in Group1.
	/// </summary>
	private byte spawnpos;

    void Update()
    {
		// GState is sent only when game_state changes and never for state 0, so
		// SetCustomProperties is not called every frame.
		if (zalgamestate2 != Main_menu.game_state && PhotonNetwork.isMasterClient && Main_menu.game_state != 0)//state
		{
			zalgamestate2 = Main_menu.game_state;
            var CustomRoomProperties = PhotonNetwork.room.customProperties;
			CustomRoomProperties["GState"] = zalgamestate2;
			PhotonNetwork.room.SetCustomProperties(CustomRoomProperties);
        }
        // Non-master clients copy GState into game_state only after spawnmaster has run, and
        // zalgamestate2 remembers the last value so the copy happens once per change. The byte
        // cast matches the master, which writes the byte zalgamestate2.
        if (!PhotonNetwork.isMasterClient && !waittoload && Main_menu.game_state != 0)//state update
		{
			if ((byte)PhotonNetwork.room.customProperties["GState"] != zalgamestate2)
			{
				Main_menu.game_state = (byte)PhotonNetwork.room.customProperties["GState"];
				zalgamestate2 = Main_menu.game_state;
			}
			if (PhotonNetwork.room.playerCount >= 2 && Main_menu.game_state == 2 && Main_menu.multakfade)
			{
				Main_menu.multakfade = false;
			}
		}
		if (PhotonNetwork.inRoom)
		{
			// Master only: a flag whose room property FlagB or FlagR is 0 and whose drop flag is
			// set is spawned as a scene object. It goes to FlagPos if a drop position was
			// recorded, else to its base (spawnFlags[0] blue, [1] red). Both flags share FlagPos,
			// which is zeroed after use.
			if (Main_menu.game_state == 2 && Main_menu.TeamBattle && PhotonNetwork.isMasterClient && Main_menu.FlagsMap)
			{
				if ((int)PhotonNetwork.room.customProperties["FlagB"] == 0 && Main_menu.FlagBlueDrop)
				{
					if (Main_menu.FlagPos != Vector3.zero)
					{
						PhotonNetwork.InstantiateSceneObject("Flag1_1", Main_menu.FlagPos, Quaternion.identity, 0, null);
						Main_menu.FlagPos = Vector3.zero;
					}
					else
					{
						PhotonNetwork.InstantiateSceneObject("Flag1_1", spawnFlags[0].position, Quaternion.identity, 0, null);
						Debug.Log("SPAWN blue flag to base");
					}
					Main_menu.FlagBlueDrop = false;
				}
				if ((int)PhotonNetwork.room.customProperties["FlagR"] == 0 && Main_menu.FlagRedDrop)
				{
					if (Main_menu.FlagPos != Vector3.zero)
					{
						PhotonNetwork.InstantiateSceneObject("Flag2_1", Main_menu.FlagPos, Quaternion.identity, 0, null); Main_menu.FlagPos = Vector3.zero;
					}
					else
					{
						PhotonNetwork.InstantiateSceneObject("Flag2_1", spawnFlags[1].position, Quaternion.identity, 0, null);
						Debug.Log("SPAWN red flag to base");
					}
					Main_menu.FlagRedDrop = false;
				}
			}
			if (Main_menu.game_state == 2 && Main_menu.TeamBattle)
			{
				// teamtime rises by 2 per second, so the scores are re-read from ScoreB and ScoreR
				// every half second instead of each frame.
				teamtime += 2 * Time.deltaTime;
				if (teamtime >= 1)
				{
					teamtime = 0;
					sb.text = PhotonNetwork.room.customProperties["ScoreB"].ToString();
					sr.text = PhotonNetwork.room.customProperties["ScoreR"].ToString();
				}
			}
			// A change in waittoload, or in game_state outside training, resets zalcount to 0 so
			// the block below runs again even when the player count is the same.
			if (zalwait != waittoload || (zalgamestate != Main_menu.game_state && !Main_menu.training))
			{ 
				zalgamestate = Main_menu.game_state; 
				zalwait = waittoload;
				zalcount = 0;
			}
			if (zalcount != PhotonNetwork.room.playerCount && PhotonNetwork.isMasterClient && !Main_menu.training)
			{
				zalcount = PhotonNetwork.room.playerCount;
				if (Main_menu.TeamBattle && players_table.activeSelf && Main_menu.game_state == 2){players_table.SetActive(false);}
                if (Main_menu.TeamBattle && players_table.activeSelf && Main_menu.game_state > 2){GameObject.Find("GameController").GetComponent<AddContent>().TableContentTB();}
				// The first pass counts teams 1 and 2; the second gives each team-0 player the
				// smaller team, with ties going to team 1. With 2–2 and two unassigned players,
				// the first joins team 1 (3–2) and the second team 2 (3–3). Every player's
				// properties are written back, changed or not, and a Team value that is not a byte
				// fails the cast.
				if (PhotonNetwork.isMasterClient && Main_menu.TeamBattle)
				{
					pocetB = 0;
					pocetR = 0;
					for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
					{
						byte team = (byte)PhotonNetwork.playerList[i].customProperties["Team"];
						if (team == 1) { pocetB++; }
						if (team == 2) { pocetR++; }
					}
					for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
					{
                        var playerSelfTypeProp = PhotonNetwork.playerList[i].customProperties;
						byte team = (byte)playerSelfTypeProp["Team"];

						if (team == 0 && pocetB <= pocetR)
						{
							playerSelfTypeProp["Team"] = (byte)1; team = 1; pocetB++;
						}
						if (team == 0 && pocetB > pocetR)
						{
							playerSelfTypeProp["Team"] = (byte)2; team = 2; pocetR++;
						}						
						PhotonNetwork.playerList[i].SetCustomProperties(playerSelfTypeProp);
					}
					if (Main_menu.game_state == 4 || (Main_menu.game_state == 3 && Main_menu.secStart > 3 || Main_menu.game_state == 7 && Main_menu.sec > 3))
					{						
						// rozdiel holds the size gap, and the gap minus one players are moved. For
						// example, B=5, R=2 gives rozdiel 3, so two passes each switch a team-1
						// player to team 2, leaving counts of 3–4. The team-2 check below works on
						// these updated counts.
						if (pocetB > pocetR){ rozdiel = pocetB - pocetR; }
						if (rozdiel >= 2)
						{
							rozdiel--;
							while (rozdiel > 0)
							{
								rozdiel--;
								for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
								{
                                    var playerSelfTypeProp = PhotonNetwork.playerList[i].customProperties;
									byte team = (byte)playerSelfTypeProp["Team"];
									if (team == 1)
									{
										playerSelfTypeProp["Team"] = (byte)2; team = 2; pocetB--; pocetR++;
										PhotonNetwork.playerList[i].SetCustomProperties(playerSelfTypeProp);
										break;
									}
									PhotonNetwork.playerList[i].SetCustomProperties(playerSelfTypeProp);
								}
							}
						}
						if (pocetB < pocetR) { rozdiel = pocetR - pocetB; }
						if (rozdiel >= 2)
						{
							rozdiel--;
							while (rozdiel > 0)
							{
								rozdiel--;
								for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
								{
                                    var playerSelfTypeProp = PhotonNetwork.playerList[i].customProperties;
									byte team = (byte)playerSelfTypeProp["Team"];
									if (team == 2)
									{
										playerSelfTypeProp["Team"] = (byte)1; team = 1; pocetB++; pocetR--;
										PhotonNetwork.playerList[i].SetCustomProperties(playerSelfTypeProp);
										break;
									}
									PhotonNetwork.playerList[i].SetCustomProperties(playerSelfTypeProp);
								}
							}
						}
					}
				}
				// Once at least two players are present, and in team battle this master has a
				// team, a loaded master in state 4 moves to state 3 with secStart reset to
				// staticsecStart and multakfade cleared.
				if ((zalcount >= 2 && !Main_menu.TeamBattle) || (zalcount >= 2 && Main_menu.TeamBattle && (byte)PhotonNetwork.player.customProperties["Team"] != 0))
				{
					if (!waittoload && Main_menu.game_state == 4)
					{
						Main_menu.secStart = Main_menu.staticsecStart; Main_menu.game_state = 3; Main_menu.multakfade = false;
					}
				}
				// Below two players, game_state falls to 4, multakfade is set and the fadewin
				// panel for the room's SpaceType is shown. In team battle the player table is
				// reopened, and on a flag map that reopening also marks both flags to respawn at
				// their bases and resets the timers.
				if ((zalcount < 2 && !Main_menu.TeamBattle) || (zalcount < 2 && Main_menu.TeamBattle))
				{
					if (Main_menu.TeamBattle && !players_table.activeSelf)
					{
						Debug.Log("tb on update");
						players_table.SetActive(true);
						if (Main_menu.TeamBattle && Main_menu.FlagsMap)
						{
							Main_menu.FlagRedDrop = true; Main_menu.FlagBlueDrop = true; Main_menu.FlagPos = Vector3.zero;
							Main_menu.min = Main_menu.staticmin; Main_menu.sec = 0; Main_menu.nsec = Main_menu.staticNsec; Main_menu.secStart = Main_menu.staticsecStart;
						}
					}
					Main_menu.game_state = 4; fadewin[(byte)PhotonNetwork.room.customProperties["SpaceType"]].SetActive(true); Main_menu.multakfade = true;
					
				}
			}
			// Once per instance in training, the master takes the first slot 0–7 not set in
			// Group1, marks it in Group1 and Group2, and spawns Bot_Ship0 within 15 units of that
			// spawn point. With all eight slots taken, spawnpos keeps its previous value.
			if (PhotonNetwork.isMasterClient && Main_menu.training && !jebot)
			{
                var CustomRoomProperties = PhotonNetwork.room.customProperties;
				int zalg1 = (int)PhotonNetwork.room.customProperties["Group1"];
				int zalg2 = (int)PhotonNetwork.room.customProperties["Group2"];

				for (byte i = 0; i < 8; i++)
				{
					if (!Main_menu.Get32Bool(zalg1, i))
					{
						spawnpos = i; Debug.Log("Najdeny spawn pre bota:" + i);
						zalg1 = Main_menu.Set32Bool(zalg1, true, spawnpos);
						zalg2 = Main_menu.Set32Bool(zalg2, true, spawnpos);
						CustomRoomProperties["Group1"] = zalg1;
						CustomRoomProperties["Group2"] = zalg2;
						PhotonNetwork.room.SetCustomProperties(CustomRoomProperties);
						break;
					}
				}
				var spawnObject = PhotonNetwork.Instantiate("Bot_Ship0", spawnPoint[spawnpos].position + Random.insideUnitSphere * 15, spawnPoint[spawnpos].rotation, 0);
				spawnObject.GetComponent<PhotonView>().name = spawnObject.GetComponent<AickaNet>().NetName;
				spawnObject.GetComponent<AickaNet>().spawnnum = spawnpos;
				spawnObject.GetComponent<AickaNet>().spawn_position = spawnPoint[spawnpos].position;
				spawnObject.GetComponent<AickaNet>().spawn_rotation = spawnPoint[spawnpos].rotation;
				jebot = true;
			}
			// In training, a loaded master whose room drops to exactly one player returns to state
			// 3 with secStart reset.
			if (zalcount != PhotonNetwork.room.playerCount && PhotonNetwork.isMasterClient && Main_menu.training && !waittoload)
			{
				zalcount = PhotonNetwork.room.playerCount;
				if (zalcount == 1)
				{
					Main_menu.secStart = Main_menu.staticsecStart;
					Main_menu.game_state = 3; Main_menu.multakfade = false;
				}
			}
			if ((zalcount >= 2) && (Main_menu.game_state == 2) && (Main_menu.multakfade))
			{
				Main_menu.multakfade = false; Debug.Log("MULAKFADE:" + Main_menu.multakfade);
			}
		}
		// timebonus counts seconds, and once it passes 10 while multakfade is off it grants one
		// chance to spawn. Integer Random.Range excludes its upper bound, so Bonus1 to Bonus4
		// appear at spawnBonus 0–7, rerolled until the index differs from the last one. addbonus
		// is cleared every frame, so a chance missed with three bonuses out waits another 10 s.
		if (PhotonNetwork.isMasterClient)
		{
			timebonus += 1 * Time.deltaTime;
			if (!Main_menu.multakfade)
			{
				if (timebonus > 10)
				{
					timebonus = 0; 
                    addbonus = true;
				}
				if (Main_menu.numofbonus < 3 && addbonus)
				{
					Main_menu.numofbonus += 1;
					int i = Random.Range(1, 5);
					int spawnpos2 = Random.Range(0, 8);
					while (spawnpos2 == lastspawn) { spawnpos2 = Random.Range(0, 8); }
					lastspawn = spawnpos2;
					PhotonNetwork.Instantiate("Bonus" + i, spawnBonus[spawnpos2].position + Random.insideUnitSphere * 15, Quaternion.identity, 0);
				}
			}
			addbonus = false;
		}
	}
	private float teamtime;
    private byte pocetB, pocetR;
    private int rozdiel, lastspawn;
    private Text sb, sr;
    void OnDisconnectedFromPhoton()
    {
        Debug.Log("Disconnect from photon");
    }

    /// <summary>
    /// Copies columns 101–110 of the first four PD.Inventory rows into MultakInv for index p_shipm
    /// + 1, resets match globals and, if leaving during state 2, discards zalmoney and
    /// p_expm_buffer. The scene handler is removed before loading scene 5 when CrossThis is 1, else
    /// scene 1.
    /// </summary>
    void OnLeftRoom()
    {
		Debug.Log("left from actual game");
        Main_menu.newplayer = 0;
        Main_menu.shopbutton = 0;
        Main_menu.multakfade = false;
        for (int i = 1; i < 11; i++)
        {
            Main_menu.MultakInv[Main_menu.p_shipm + 1, 0, i] = Main_menu.PD.Inventory[0, 100 + i];
            Main_menu.MultakInv[Main_menu.p_shipm + 1, 1, i] = Main_menu.PD.Inventory[1, 100 + i];
            Main_menu.MultakInv[Main_menu.p_shipm + 1, 2, i] = Main_menu.PD.Inventory[2, 100 + i];
            Main_menu.MultakInv[Main_menu.p_shipm + 1, 3, i] = Main_menu.PD.Inventory[3, 100 + i];
		}
		if (Main_menu.game_state == 2) { Main_menu.zalmoney = 0; Main_menu.p_expm_buffer = 0; }
		Main_menu.training = false;
		Main_menu.game_state = 0; SceneManager.sceneLoaded -= onLevelChanged;
		if (Main_menu.CrossThis == 1) { SceneManager.LoadScene(5); } else { SceneManager.LoadScene(1); }

	}
	void OnDestroy()
	{
		SceneManager.sceneLoaded -= onLevelChanged;
	}
	/// <summary>
	/// Only build indices 2–4 are handled, and FlagsMap is set only for index 4 in team battle. The
	/// master resets flag drops, timers and FlagPos, and every client reloads its spawn arrays,
	/// clears the bonus count and schedules spawnmaster.
	/// </summary>
	private void onLevelChanged(Scene scene, LoadSceneMode m)
    {		
		if (scene.buildIndex > 1 && scene.buildIndex < 5)//1 connect 2 main 3 loading  4...N LEVElS
        {
            if (scene.buildIndex == 4 && Main_menu.TeamBattle) { Main_menu.FlagsMap = true; } else { Main_menu.FlagsMap = false; }
            Main_menu.double_active = false; Main_menu.double_kill = false; Main_menu.double_counter = Main_menu.double_static;
            Main_menu.CloseAllWin = false;
            Camera_move.insphere = false;
            Camera_move.SetInOut = false;
            Main_menu.minning_counter = Main_menu.minning_static;
            Main_menu.minning_point = false;
			Debug.Log("level wasloaded " + scene.buildIndex);
            if (PhotonNetwork.isMasterClient)
            {
                Main_menu.FlagRedDrop = true; Main_menu.FlagBlueDrop = true; spawnpos = 0;
                Main_menu.min = Main_menu.staticmin; Main_menu.sec = 0; Main_menu.nsec = Main_menu.staticNsec; Main_menu.secStart = Main_menu.staticsecStart; Main_menu.FlagPos = Vector3.zero;
            }
            spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnPoint;
            Team1spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team1spawnPoint;
            Team2spawnPoint = GameObject.Find("LocalSpawns").GetComponent<Spawns>().Team2spawnPoint;
            spawnBonus = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnBonus;
            if (Main_menu.FlagsMap) {
                spawnFlags = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnFlags;
            }
            // Invoke finds spawnmaster by name, so renaming it stops ships from spawning without a
            // compile error.
            Invoke("spawnmaster", 0.5f);
            Main_menu.newplayer = 0;
            Main_menu.numofbonus = 0;
        }
	}
	public void ExitMultak()
    {
        if (!Main_menu.WinOpen[25])//exit multak
        {
            Main_menu.WinOpen[25] = true;
            exitpanel.SetActive(true);
        }
        else
        {
            Main_menu.WinOpen[25] = false;
            exitpanel.SetActive(false);
        }
    }
    public void ResumeExitMultak()
    {
        Main_menu.WinOpen[25] = false;
        exitpanel.SetActive(false);
    }
    /// <summary>
    /// Clears WinOpen 0–30, frees this client's spawnpos in Group1 and leaves the room; the rest of
    /// the cleanup and the scene change happen in OnLeftRoom.
    /// </summary>
    public void RealExitMultak()
    {
        for (int i = 0; i < 31; i++) { Main_menu.WinOpen[i] = false; }
        Main_menu.WinOpen[25] = false;
        exitpanel.SetActive(false);
        Main_menu.stop_rotation = false;
		   var CustomRoomProperties = PhotonNetwork.room.customProperties;
		int zalg1 = (int)PhotonNetwork.room.customProperties["Group1"];
		zalg1 = Main_menu.Set32Bool(zalg1, false, spawnpos);
		CustomRoomProperties["Group1"] = zalg1;
		PhotonNetwork.room.SetCustomProperties(CustomRoomProperties);
		PhotonNetwork.LeaveRoom();
    }
    /// <summary>
    /// Clearing waittoload releases the loaded-only logic in Update. In team battle the ship uses
    /// the exact team spawn point for SpawnNum, with team 0 using the team-2 array; otherwise it
    /// lands within 15 units of spawnPoint. The room's SpaceType is then copied to the player's Map
    /// property.
    /// </summary>
    private void spawnmaster()
    {
        waittoload = false;//moze da load novho levelu
		byte teamID = (byte)PhotonNetwork.player.customProperties["Team"];
		spawnpos = (byte)PhotonNetwork.player.customProperties["SpawnNum"];
		Debug.Log("My ship spawned in team:" + teamID);
		if (Main_menu.TeamBattle)
		{
			if (teamID == 1) { PhotonNetwork.Instantiate("Main_Ship" + Main_menu.p_shipm, Team1spawnPoint[spawnpos].position, Team1spawnPoint[spawnpos].rotation, 0); }
			if (teamID == 2) { PhotonNetwork.Instantiate("Main_Ship" + Main_menu.p_shipm, Team2spawnPoint[spawnpos].position, Team2spawnPoint[spawnpos].rotation, 0); }
			if (teamID == 0) { PhotonNetwork.Instantiate("Main_Ship" + Main_menu.p_shipm, Team2spawnPoint[spawnpos].position, Team2spawnPoint[spawnpos].rotation, 0); }
			
		}
		else
		{
			PhotonNetwork.Instantiate("Main_Ship" + Main_menu.p_shipm, spawnPoint[spawnpos].position + Random.insideUnitSphere * 15, spawnPoint[spawnpos].rotation, 0);
		}
		byte map = (byte)PhotonNetwork.room.customProperties["SpaceType"];
		var playerSelfTypeProp = PhotonNetwork.player.customProperties;
		playerSelfTypeProp["Map"] =  map;
		PhotonNetwork.player.SetCustomProperties(playerSelfTypeProp);
		Debug.Log("existuje master? :" + PhotonNetwork.isNonMasterClientInRoom + " master id:" + PhotonNetwork.room.masterClientId);
		vyhodit = false;
		if (vyhodit)
		{
			vyhoditid = PhotonNetwork.room.masterClientId;
			PhotonNetwork.SetMasterClient(PhotonPlayer.Find(PhotonNetwork.player.ID));
		}
    }
    public GameObject players_table;
	public GameObject score_table;
    public GameObject tbc, tbc2;
	byte zalgamestate ,zalgamestate2; 
	private bool vyhodit;
	private int vyhoditid;
	private bool jebot;
	private bool waittoload = true;
	private bool zalwait = true;
	void OnMasterClientSwitched()
	{
		Debug.Log("OnMasterClientSwitched()");
		if (vyhodit) { PhotonNetwork.CloseConnection(PhotonPlayer.Find(vyhoditid)); }
	}
	/// <summary>
	/// The master gives the newcomer the first slot 0–7 not set in Group1 and writes it to that
	/// player's SpawnNum; with all eight taken, none is assigned. Every client then adds a join
	/// line to Main.addtext, using '|' to separate it from earlier text.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer other)
    {
        Main_menu.newplayer = other.ID; Debug.Log("new player ");
        if (PhotonNetwork.isMasterClient)
        {
			int zalg1 = (int)PhotonNetwork.room.customProperties["Group1"];

			for (byte i = 0; i < 8; i++)
			{
				if (!Main_menu.Get32Bool(zalg1, i))
				{
					byte spawnpos = i; Debug.Log("Najdeny spawn:" + i);
					zalg1 = Main_menu.Set32Bool(zalg1, true, spawnpos);
                    var CustomRoomProperties = PhotonNetwork.room.customProperties;
                    CustomRoomProperties["Group1"] = zalg1;
					PhotonNetwork.room.SetCustomProperties(CustomRoomProperties);
					Debug.Log("spawny:" + zalg1);
					for (int i2 = 0; i2 < PhotonNetwork.playerList.Length; i2++)
					{
						if (PhotonNetwork.playerList[i2].ID == other.ID)
						{
							Debug.Log("Priradeny spawn:" + i);
                            var playerSelfTypeProp = PhotonNetwork.playerList[i2].customProperties;
                            playerSelfTypeProp["SpawnNum"] = spawnpos;
							PhotonNetwork.playerList[i2].SetCustomProperties(playerSelfTypeProp);
							break;
						}
					}
					break;
				}
			}			
		}
        if (Main.addtext != string.Empty) { Main.addtext += "|"; }
        Main.addtext += "<color=#A7FFAAFF>" + other.name + " " + Main_menu.PD.GetText(449) + ".</color>";
    }
    /// <summary>
    /// The master frees the leaver's Group1 slot. On flag maps it also resets any flag whose FlagB
    /// or FlagR holds the leaver's ID to 0, marks it for respawn and calls dropsetflag (1 blue, 2
    /// red) on Main.main_ship. All changes go out in one SetCustomProperties call.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer other)
    {
        Debug.Log("OnPhotonPlayerDisconnected() " + other.name);
        Main_menu.disconnectedplayer = other.ID;
		if (PhotonNetwork.isMasterClient)
		{
            var CustomRoomProperties = PhotonNetwork.room.customProperties;
			int zalg1 = (int)PhotonNetwork.room.customProperties["Group1"];
			byte spawnpos = (byte)other.customProperties["SpawnNum"];
			zalg1 = Main_menu.Set32Bool(zalg1, false, spawnpos);
			CustomRoomProperties["Group1"] = zalg1;
            if (Main_menu.TeamBattle && Main_menu.FlagsMap)
            {
                if ((int)CustomRoomProperties["FlagB"] == other.ID)
                {
                    CustomRoomProperties["FlagB"] = 0; Main_menu.FlagBlueDrop = true;
                    Main.main_ship.GetComponent<Ship>().dropsetflag(1);
                }
                if ((int)CustomRoomProperties["FlagR"] == other.ID)
                {
                    CustomRoomProperties["FlagR"] = 0; Main_menu.FlagRedDrop = true;
                    Main.main_ship.GetComponent<Ship>().dropsetflag(2);
                }
            }
			PhotonNetwork.room.SetCustomProperties(CustomRoomProperties);
        }
        if (Main.addtext != string.Empty) { Main.addtext += "|"; }
        Main.addtext += "<color=#FFAAAAFF>" + other.name + " " + Main_menu.PD.GetText(450) + ".</color>";
    }
}
