/*
 * Runs a networked turret over Photon: every two seconds it collects colliders within Range on the
 * layer mask and picks the nearest valid one, turns toward it and, on the master client, fires a
 * projectile once per FireRate seconds and relays the shot to other clients. Health and ownership
 * travel by RPC: take_damage_turet subtracts damage and broadcasts HealthUpdateTuret, which
 * handles death, revival and the on-screen marker, while turrethack and turrethackupdate set the
 * owning player. The master client also resends changed state to newly joined players, restores
 * full health when game_state becomes 7, and drops ownership when the owner's ship is gone or
 * dead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurretAI : Photon.MonoBehaviour {

	public Transform Target;
	public Collider[] Targets;
	public float Range = 5f;
	public bool Aiming;
	public float FireRate = 1f;
	/// <summary>
	/// When true, only objects tagged MainShip are targeted and the turret stays idle while
	/// unowned; when false, colliders whose AddMarker or Aicka ship_type is 2 are targeted.
	/// </summary>
	public bool AtackToPlayer;
	public Transform Guns;
	
	public GameObject Gun;
	public GameObject Body;
	public GameObject strelaPrefab;
	private GameObject atachedstrela;
	/// <summary>
	/// Set by GetFire after FireRate seconds and cleared by Fire, so there is at most one shot per
	/// interval.
	/// </summary>
	private bool freefire;


	public LayerMask _layermask;
	/// <summary>
	/// Seconds left until the next target scan; Update resets it to 2.
	/// </summary>
	private float newcalc;

	public int life = 500;
	/// <summary>
	/// Starting life captured in Start; it is the maximum for the health fraction and the value
	/// restored on reset.
	/// </summary>
	private int zallife;

	public GameObject marker;
	private GameObject atacheditem;
	private bool ismarker;

	private GUI_ShipNames gui_sn;
	private string zalnamex = string.Empty;

	/// <summary>
	/// True while alive, so the death and revival branches of HealthUpdateTuret each run once per
	/// transition.
	/// </summary>
	private bool state = true;
	/// <summary>
	/// Photon player ID of the hacking player, 0 when unowned; viewID holds that player's ship
	/// view, used to skip it as a target and to check that it still exists.
	/// </summary>
	private int ownerID;
	private int viewID;

	public int dmg;
	/// <summary>
	/// Base damage from Start; a hack scales dmg from it and revival or reset copies it back.
	/// </summary>
	private int zaldmg;

	/// <summary>
	/// Team number that player-mode targeting skips in team battles.
	/// </summary>
	private byte dontshot;

	void OnDisable () {
		if (atacheditem) {Destroy(atacheditem);}

	}
	
	/// <summary>
	/// Creates the UI marker once (ismarker guards repeats) under Canvas as first sibling and fills
	/// GUI_ShipNames with bars hidden. It divides by zallife, so Start sets that first; with life
	/// 250 of 500 the fraction is 0.5 and the label reads "name (250/500)".
	/// </summary>
	private void Marker(int shiptype)
	{
		if (ismarker) {return;}
		ismarker = true;

		atacheditem = (GameObject)Instantiate(marker, new Vector3(0, 0, 0), Quaternion.identity);
		if (atacheditem) 
		{
			atacheditem.transform.SetParent(GameObject.Find("Canvas").transform, false);
			atacheditem.transform.SetAsFirstSibling();
			
			gui_sn = atacheditem.GetComponent<GUI_ShipNames>();
			gui_sn.namex = transform.name;
			zalnamex = transform.name;
			gui_sn.shiptype = shiptype;
			gui_sn.go = gameObject;
			gui_sn.lives_view = false;
			gui_sn.shields_view = false;
			gui_sn.name_view = false;
			gui_sn.lives = (1.0f/zallife)*life;
			gui_sn.namex = zalnamex +" ("+life+"/"+zallife+")";
		}
	}

	[PunRPC]
	void HealthUpdateTuret (int newhealth) 
	{
		life = newhealth;

		//KILL
		if (life <= 0) {
			life = 0;
			if (state) { state = false;
				
				if (Main.zamerany_obj != null && Main.zamerany_obj == gameObject) { Main.destroylock = true;}


				//addtext
				if (ownerID != 0) {
					int pid = ownerID;
					string pname = string.Empty;
					for (int i=0; i<PhotonNetwork.playerList.Length; i++) {
						if (PhotonNetwork.playerList[i].ID == pid) {
							pname = PhotonNetwork.playerList[i].name;
							break;
						}
					}
					// Queued messages in Main.addtext are separated by "|".
					if (Main.addtext != string.Empty) {Main.addtext+="|";}
					if (pname == string.Empty) {pname = Main_menu.PD.GetText(325);}
					Main.addtext += pname+"<color=#FFFFFFFF> "+Main_menu.PD.GetText(326)+" </color>";
				
					viewID = 0; ownerID = 0; zalnamex = "Turret";
				}



			Gun.SetActive(false);
			Body.SetActive(false);
			gui_sn.isAlive = false; 
			GameObject go = Main.endBlast.GetPooledObject();
			go.transform.position = transform.position;
			go.SetActive(true);

			if (atacheditem) {
			Debug.Log("destroy turred mark "+state);
			Destroy(atacheditem);
			ismarker = false;
			
				}

			} 
		} else {

			if (state == false) { state = true;  zalnamex = "Turret"; Marker(7);
			Gun.SetActive(true);
			Body.SetActive(true);
			gui_sn.isAlive = true;
			dmg = zaldmg;
			}

			// The health bar is shown only while damaged.
			if (zallife != life) {
				gui_sn.lives_view = true;
			} else {gui_sn.lives_view = false;}
			
			gui_sn.lives = (1.0f/zallife)*life;
			gui_sn.namex = zalnamex +" ("+life+"/"+zallife+")";
		}
	}
	
	[PunRPC]
	public void take_damage_turet(short amount, Vector3 hitpoint, byte hittype) {
		life = life - amount;

		Main.AddAIExp(16, 1);

		if (life <= 0) { Main_menu.STAT_TurretsKilled++; 

			//kill a turret hacked by another player
			if(ownerID != 0 && ownerID != PhotonNetwork.player.ID) {
				Main_menu.STAT_TurretsHackedKilled++;}

			//kill yours turret
			if(ownerID == PhotonNetwork.player.ID) {
					Main_menu.STAT_TurretsYourKilled++;}

			achivcontroll.Achievements();
		}
		
		GetComponent<PhotonView>().RPC("HealthUpdateTuret", PhotonTargets.All, life);
	}

	void Start () {
		StartCoroutine(GetFire());
		// zallife and zaldmg are captured before Marker, which reads zallife.
		zallife = life;
		zaldmg = dmg;
		dontshot = 0;
		Marker(7);
		achivcontroll = GameObject.Find("GameController").GetComponent<AchievementController>();
	}

	/// <summary>
	/// One-shot timer; Fire restarts it after each shot.
	/// </summary>
	IEnumerator GetFire()
	{
		yield return new WaitForSeconds (FireRate);
		freefire = true;
	}
	
	IEnumerator SendInfo(int playerId)
	{
		// Sends only to the new player, after a 3-second delay.
		yield return new WaitForSeconds (3f);

		GetComponent<PhotonView>().RPC("HealthUpdateTuret", PhotonPlayer.Find(playerId), life);
		GetComponent<PhotonView>().RPC("turrethackupdate", PhotonPlayer.Find(playerId), viewID, ownerID, dontshot);
	}
	
	AchievementController achivcontroll;



	int zalnewplayer;
	int zalgamestate;
	void Update () {

		if (PhotonNetwork.isMasterClient) {
			if (Main_menu.newplayer != zalnewplayer) {
				zalnewplayer = Main_menu.newplayer;
				// Sends only when state differs from the start: damaged or owned.
				if ((life != zallife) || (viewID != 0) || (ownerID != 0)) {
				StartCoroutine(SendInfo(zalnewplayer));}
			}
			if (zalgamestate != Main_menu.game_state) {
				zalgamestate = Main_menu.game_state;
				// The broadcast of zallife takes the revival branch of HealthUpdateTuret.
				if ((Main_menu.game_state == 7) && (zallife!=life)) {
				dmg = zaldmg;
				if (PhotonNetwork.player.ID == ownerID) {Main.destroylock = true;}
				GetComponent<PhotonView>().RPC("HealthUpdateTuret", PhotonTargets.All, zallife);
				}
			}
		}



		if (ownerID == 0 && AtackToPlayer) {return;}

		// Target scans run every 2 seconds, while aiming and firing run every frame with the last
		// chosen Target.
		newcalc = newcalc - Time.deltaTime * 1;
		if (newcalc <= 0) {newcalc = 2.0f;

		// The turret's own transform serves as the "no target" value that DetermineTargets
		// compares against.
		Target = transform;

		// Ownership is released when the owner's view is gone, game_state is 7 or the ship is
		// dead; the return skips this scan.
		if (PhotonNetwork.isMasterClient && ownerID != 0) {
		PhotonView ownercheck = PhotonView.Find(viewID);
		if (ownercheck == null || Main_menu.game_state==7) {ownerID=0;viewID=0;GetComponent<PhotonView>().RPC("turrethack", PhotonTargets.All, 0, 0, (byte)0);return;}
		if (ownercheck.gameObject.GetComponent<Ship>().isalive == false) { ownerID=0;viewID=0;GetComponent<PhotonView>().RPC("turrethack", PhotonTargets.All, 0, 0, (byte)0); return;}
		}

		FindTargets();
		DetermineTargets();
		}

		if(Aiming)
		{
			LookAtTarget();
			Fire();
		}


	}


	void Fire()
	{
		// Only the master spawns the authoritative projectile; others get turretshot with its
		// position and rotation.
		if(freefire && PhotonNetwork.isMasterClient)
		{
			freefire = false;
			StartCoroutine(GetFire());

				atachedstrela = null;
				atachedstrela = (GameObject)Instantiate(strelaPrefab, Guns.position, Guns.rotation);
				if (atachedstrela != null) {
				Strela_local atachedstrela_Strela = atachedstrela.GetComponent<Strela_local>();
				atachedstrela_Strela.strelec = 3;
				atachedstrela_Strela.damage = (short)dmg;
				atachedstrela_Strela.speed_metersec = 1200;
				atachedstrela_Strela.idecko = ownerID;
				Vector3 dir = Guns.TransformDirection(Vector3.forward);
				atachedstrela.transform.LookAt(dir*1000000);
				GetComponent<PhotonView>().RPC("turretshot", PhotonTargets.Others, (byte)1, atachedstrela.transform.position, atachedstrela.transform.rotation, ownerID);
				}

		}
	}
	
	[PunRPC]
	public void turrethackupdate(int idecko, int id, byte dshot) {
		viewID = idecko;
		ownerID = id;
		dontshot = dshot;
	}

	[PunRPC]
	public void turrethack(int idecko, int id, byte dshot) {
		dontshot = dshot;
		if (ownerID != 0) {gui_sn.name_view = false;}


		int gid = id;
		if (id == 0) {gid = ownerID;}
		string newplayername = string.Empty; string oldplayername = string.Empty;
		for (int i=0; i<PhotonNetwork.playerList.Length; i++) {
						if (PhotonNetwork.playerList[i].ID == gid) {
							newplayername = PhotonNetwork.playerList[i].name;
			}
						if (PhotonNetwork.playerList[i].ID == ownerID) {oldplayername = PhotonNetwork.playerList[i].name;}
		}
		if (Main.addtext != string.Empty) {Main.addtext+="|";}
		if (newplayername == string.Empty) {newplayername = Main_menu.PD.GetText(325);}
		if (oldplayername == string.Empty) {oldplayername = Main_menu.PD.GetText(325);}

		//remove hack
		if (id == 0) {
			if (PhotonNetwork.player.ID == ownerID) {
				Main.destroylock = true;
				Main.addtext += Main_menu.PD.GetText(327)+" <color=#FFFFFFFF> "+Main_menu.PD.GetText(326)+" </color>";
			} else {
				Main.addtext += newplayername+"<color=#FFFFFFFF> "+Main_menu.PD.GetText(326)+" </color>";
			}
		} 

		//hack from enemy player
		else {
			

			if (ownerID == 0) {
				if (PhotonNetwork.player.ID == id) {
					dmg = (Main_menu.p_levelm+1) * zaldmg;
					if (Main_menu.TeamBattle) {dontshot = Main_menu.myTeam;}
					Main.addtext += Main_menu.PD.GetText(327)+" <color=#FFFFFFFF> "+Main_menu.PD.GetText(328)+" </color>";
				} else {
					Main.addtext += newplayername+"<color=#FFFFFFFF> "+Main_menu.PD.GetText(328)+" </color>";
				}
				

				

			} else {
				
				//double hack your turret
				if (id != ownerID) {
					
					if (PhotonNetwork.player.ID == ownerID) {Main.destroylock = true;}
					if (id == PhotonNetwork.player.ID) { Main_menu.STAT_TurretsReHacked++; achivcontroll.Achievements(); }
					Main.addtext += oldplayername+"<color=#FFFFFFFF> "+Main_menu.PD.GetText(329)+" </color>"+newplayername;

				} else {

					Main.addtext += newplayername+"<color=#FFFFFFFF> "+Main_menu.PD.GetText(328)+" </color>";

				}
			}
		}

		
		viewID = idecko;
		ownerID = id;

		if (ownerID != 0) {zalnamex = newplayername+"'s Turret"; gui_sn.namex = zalnamex +" ("+life+"/"+zallife+")";} else { zalnamex = "Turret"; gui_sn.namex = zalnamex +" ("+life+"/"+zallife+")";}
	}

	[PunRPC]
	public void turretshot(byte colorx, Vector3 position, Quaternion rotation, int idecko) {
				atachedstrela = null;
				atachedstrela = (GameObject)Instantiate(strelaPrefab, position, rotation);
				Strela_local atachedstrela_Strela = atachedstrela.GetComponent<Strela_local>();
				atachedstrela_Strela.strelec = 0;
				atachedstrela_Strela.damage = (short)dmg;
				atachedstrela_Strela.speed_metersec = 1200;
				atachedstrela_Strela.idecko = idecko;
	}
	


	void DetermineTargets()
	{
		Aiming = false;
		
		if (AtackToPlayer) {
						
						//attack player
						for (int i = 0; i < Targets.Length; i++)
						{

							if (Targets[i].tag == "MainShip" && Targets[i].GetComponent<PhotonView>().viewID != viewID && !(Main_menu.TeamBattle && Targets[i].GetComponent<Ship>().team == dontshot)) {Aiming=true;
					
					if(Target == transform){Target = Targets[i].transform;}
					else
					{
						if(Vector3.Distance(Targets[i].transform.position, transform.position) <= Vector3.Distance(Target.transform.position, transform.position))
						{Target = Targets[i].transform; }
					}
					
				}}
						return;
						}


		//atack npc

		if(Targets.Length > 0)
		{
			
			for (int i = 0; i < Targets.Length; i++) 
			{
				
				if(Targets[i].transform.GetComponent<AddMarker>() && Targets[i].transform.GetComponent<AddMarker>().ship_type == 2)
				{
					Aiming=true;
					
					if(Target == transform){Target = Targets[i].transform;}
					else
					{
						if(Vector3.Distance(Targets[i].transform.position, transform.position) <= Vector3.Distance(Target.transform.position, transform.position))
						{Target = Targets[i].transform; }
					}
					
				}
				
				if(Targets[i].transform.GetComponent<Aicka>() && Targets[i].transform.GetComponent<Aicka>().ship_type == 2)
				{
					Aiming=true;
					
					if(Target == transform){Target = Targets[i].transform;}
					else
					{
						if(Vector3.Distance(Targets[i].transform.position, transform.position) <= Vector3.Distance(Target.transform.position, transform.position))
						{Target = Targets[i].transform; }
					}
					
				}
				
				
				
			}
		}

	}

	void FindTargets()
	{
		Targets = Physics.OverlapSphere(transform.position, Range, _layermask);
	}
	
	void LookAtTarget()
	{
			if(Target)
			{
				transform.LookAt(Target.transform.position);
				// Only yaw is kept on the body, while Guns pitches toward the target.
				transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
				Guns.transform.LookAt(Target.transform.position);
			}
	}
}
