//aGUI_names is calling by all text interface ;) 
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A Text label whose content is chosen by whichever isit_ flags are set in the Inspector. Start
/// writes the first values, and Update redraws a mode only when its watched value differs from the
/// copy cached in the matching private field. With no flag set, the label shows the localized
/// string at textnum between predznak and znak. Both methods return at once while Main_menu.PD is
/// null.
/// </summary>
public class GUI_names : MonoBehaviour {


	/// <summary>
	/// Index passed to Main_menu.PD.GetText for labels with no isit_ flag; it is read again after a
	/// language change.
	/// </summary>
	public int textnum;

	/// <summary>
	/// Starts at -1 so the speed label's status != 0 test holds on the first Update and draws it
	/// once. It becomes 0 when local_jump_status is 0 and 2 during a jump.
	/// </summary>
	private int status = -1;

/// <summary>
/// Suffix appended after the localized text; predznak is the prefix.
/// </summary>
public string znak = string.Empty;
public string predznak = string.Empty;
/// <summary>
/// Cached copies of the last value written for each mode, compared in Update to decide whether to
/// redraw. Because they default to 0, a watched value that is already 0 is not redrawn by Update
/// until it changes.
/// </summary>
private int zalrp;
	private int zalexpa;
	private int zalvalue;
	private int zalexpmb;
	private byte zaldeaths;
	private byte zalkills;
	private byte zalasist;
	private int zalplayers2;
	private int zalgamestate;
	private int zalweapon3;
	private int zalweapon4;
	private int zalmoneym;
	private int zalplayers;
	private int zalgamers;

	/// <summary>
	/// Seconds accumulated toward the next dot of the waiting animation.
	/// </summary>
	private float bodky;
	private Color col;
	private int zalsize;
	/// <summary>
	/// Fade-out progress of the money-delta label, from 0 to 1; at 1 it is idle. mfade plays the
	/// same role for the money label's bounce.
	/// </summary>
	private float fade = 1f;
	private float mfade = 1f;
	private byte zallanguage;
	/// <summary>
	/// Set on a language change so value labels redraw their localized text. The exit, exp, money
	/// and delta branches clear it; rank and speed only read it.
	/// </summary>
	private bool zmena;
	
	private string sbodky = string.Empty;
	public bool blik;
	private int zalrank;
	/// <summary>
	/// -1 differs from every speed value, so the first pass always redraws.
	/// </summary>
	private int zalspeed = -1;
	/// <summary>
	/// Starts true, so a first offlineMode of false counts as a change and draws "Online". A first
	/// true value draws nothing until the mode flips.
	/// </summary>
	private bool zaloff = true;
private string zalnamem = string.Empty;
	/// <summary>
	/// The webimg label shows Main_menu.loadsave only once it differs from this starting value.
	/// </summary>
	private string zalloadsave = "Load";

	/// <summary>
	/// Base scale captured in Start; the bounce scales relative to it and restores it.
	/// </summary>
	private Vector3 lscale;
	/// <summary>
	/// The first AudioSource on the object, played on each transfer step when sounds are on. It is
	/// set only for isit_moneym.
	/// </summary>
	private AudioSource audioCink;
	/// <summary>
	/// 1 while a pending amount is being moved into moneym; it returns to 0 when the save after the
	/// transfer runs.
	/// </summary>
	private int moneychange;
	
	public int changer_num;
	public bool isit_spacename;
	public bool isit_money;
	public bool isit_moneym;
	public bool isit_zalmoney;
	public bool isit_zalmoneym;
	public bool isit_players;
	public bool isit_gamers;
	public bool isit_expm_buffer;
	public bool isit_deaths;
	public bool isit_kills;
	public bool isit_achievp;
	public bool isit_expa;
	public bool isit_waiting;
	public bool isit_version;
	public bool isit_asist;
	public bool isit_players2;
	public bool isit_exitgame;
	public bool isit_weapon3;
	public bool isit_weapon4;
	public bool isit_webimg;
	public bool isit_speed;
	public bool isit_rank;
	public bool isit_rp;
	public bool isit_map;
	public bool isit_search;
	public bool isit_search2;
	public bool isit_exportinfo;
	public bool isit_offline;

	private string zalspacename = string.Empty;
	private int zalmoney = -1;
	
	/// <summary>
	/// Room and player totals per room type, rebuilt from zero on every room-list update.
	/// </summary>
	private int battle_game;
	private int team_game;


	private int battle_players;
	private int team_players;

	/// <summary>
	/// Photon room-list callback; only the two search labels react. A room with custom property C0
	/// equal to 0 counts toward the team totals and 1 toward the battle totals; any other value
	/// counts toward neither. The unboxing cast needs C0 to be present and stored as an int. A zero
	/// count is drawn in translucent white, anything else in light green.
	/// </summary>
	public virtual void OnReceivedRoomListUpdate()
	{
		if(isit_search||isit_search2)
		{
			team_players=0;
			battle_players=0;
			team_game=0;
			battle_game=0;
			// Example: rooms with C0 of 0, 0 and 1 holding 3, 2 and 4 players give team_game 2,
			// team_players 5, battle_game 1 and battle_players 4.
			foreach(RoomInfo R in PhotonNetwork.GetRoomList())
			{

				if((int)R.customProperties["C0"]==0)
				{
					team_game+=1;
					team_players+=R.playerCount;
				}
				if((int)R.customProperties["C0"]==1)
				{
					battle_game+=1;
					battle_players+=R.playerCount;
				}
			}
			if(isit_search)
			{
				GetComponent<Text>().text=team_players+" "+Main_menu.PD.GetText(251);
				if(team_players==0)
				{
					GetComponent<Text>().color = new Color(1f, 1f, 1f, .74f);
				}
				else
				{
					GetComponent<Text>().color = new Color(0.46f, 1f, 0.36f);
				}

			}
			if(isit_search2)
			{
				GetComponent<Text>().text=battle_players+" "+Main_menu.PD.GetText(251);
				if(battle_players==0)
				{
					GetComponent<Text>().color = new Color(1f, 1f, 1f, .74f);
				}
				else
				{
					GetComponent<Text>().color = new Color(0.46f, 1f, 0.36f);
				}
			}
		}
	}
	/// <summary>
	/// Draws the initial value for each set flag. Several flags can be set together, and a later
	/// write overwrites an earlier one in this order.
	/// </summary>
	void Start () {
		if (Main_menu.PD == null)
			return;


		if(isit_spacename)
			GetComponent<Text>().text=Main.space_name;
		if(isit_money)
			GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.money);
		// Captures the sound, the base scale and the current moneym, so Update sees no change
		// until moneym moves.
		if (isit_moneym){	
			AudioSource[] audios = GetComponents<AudioSource>();
			audioCink = audios [0];
			lscale = transform.localScale;
			GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.moneym);
			zalmoneym=Main_menu.moneym;
		}
	// Same offline check as in Update, so the label is right before the first frame.
	if(isit_offline)
		if(PhotonNetwork.offlineMode!=zaloff)
			{
				zaloff = PhotonNetwork.offlineMode;
				if (zaloff) {
					GetComponent<Text>().text=("Offline");
					GetComponent<Text>().color = Color.red;
				}
				if (!zaloff) {
					GetComponent<Text>().text=("Online");	
					GetComponent<Text>().color = new Color(0f, 1f, 0f, 1f);
				}
			}
		if(isit_exportinfo)
		{
			zalnamem = Main_menu.p_namem;
			GetComponent<Text>().text="<color=#ffffffff>"+Main_menu.PD.GetText(468)+"</color> " + "\n" + Main_menu.p_namem + " " + "\n"+Main_menu.PD.GetText(240)+" "+Main_menu.p_levelm;
		}
		if(isit_players)
			GetComponent<Text>().text=(PhotonNetwork.countOfPlayers-PhotonNetwork.countOfPlayersInRooms).ToString();
		if(isit_gamers)
			GetComponent<Text>().text=PhotonNetwork.countOfPlayersInRooms.ToString();
		if(isit_expm_buffer)
			GetComponent<Text>().text=Main_menu.p_expm_buffer.ToString();
		if(isit_deaths)
			GetComponent<Text>().text=PhotonNetwork.player.customProperties["Death"].ToString();
		if(isit_kills)
			GetComponent<Text>().text=PhotonNetwork.player.customProperties["Kills"].ToString();
		if(isit_asist)
			GetComponent<Text>().text=PhotonNetwork.player.customProperties["Asist"].ToString();
		if(isit_achievp)
			GetComponent<Text>().text=""+Main_menu.Achiev_points;
		if(isit_expa)
			GetComponent<Text>().text=Main_menu.PD.GetText(43)+": "+Main_menu.p_expm+" / "+Main_menu.expm_need[Main_menu.p_levelm+1];
		if(isit_waiting)
			GetComponent<Text>().text=Main_menu.PD.GetText(237);
		if(isit_version)
			GetComponent<Text>().text="v0.1.253p9";
		if(isit_players2)
			GetComponent<Text>().text=(PhotonNetwork.room.playerCount+Main_menu.botscount).ToString();
		if(isit_rp)
			GetComponent<Text>().text=""+Main_menu.p_lootpoints;
		if(isit_rank)
			GetComponent<Text>().text=Main_menu.PD.GetText(240)+" "+Main_menu.p_levelm;
		if(isit_weapon3)
			if(zalweapon3!=Main_menu.PD.Inventory[2,103])
				if(Main_menu.PD.Inventory[0,103]!=0)
				{
					zalweapon3=Main_menu.PD.Inventory[2,103];
					GetComponent<Text>().text=""+zalweapon3;
				}
		if(isit_weapon4)
			if(zalweapon4!=Main_menu.PD.Inventory[2,104])
				if(Main_menu.PD.Inventory[0,104]!=0)
				{
					zalweapon4=Main_menu.PD.Inventory[2,104];
					GetComponent<Text>().text=""+zalweapon4;
				}
		if(isit_exitgame)
			if(Main_menu.game_state==7||Main_menu.multakfade||Main_menu.game_state==4||Main_menu.game_state==3)
				GetComponent<Text>().text=Main_menu.PD.GetText(249);
			else
				GetComponent<Text>().text=Main_menu.PD.GetText(253);
		if(isit_map)
		{
			// Build indexes 2 and 3 pick texts 435 and 436; in other scenes the label keeps its
			// existing text.
			if(SceneManager.GetActiveScene().buildIndex==2)
				GetComponent<Text>().text=Main_menu.PD.GetText(435);
			if(SceneManager.GetActiveScene().buildIndex==3)
				GetComponent<Text>().text=Main_menu.PD.GetText(436);
		}

		// The fallback runs only when every isit_ flag is false. A new flag must also be added
		// here and in Update's language check, or its label would be overwritten with the fallback
		// text.
		if (!isit_spacename && !isit_money && !isit_zalmoney && !isit_zalmoneym && !isit_moneym && !isit_players && !isit_gamers && !isit_expm_buffer && !isit_deaths && !isit_kills && !isit_achievp && !isit_expa && !isit_waiting && !isit_version && !isit_asist && !isit_players2 && !isit_exitgame && !isit_weapon3 && !isit_weapon4 && !isit_webimg && !isit_speed && !isit_rank && !isit_rp && !isit_map && !isit_search && !isit_search2 && !isit_exportinfo && !isit_offline)
			GetComponent<Text>().text=predznak+Main_menu.PD.GetText(textnum)+znak;
		
	}

	/// <summary>
	/// Polls each set mode every frame. The money modes also animate the label and move amounts
	/// between shared Main_menu fields.
	/// </summary>
	void Update () {
		if(Main_menu.PD == null)
			return;
		if(isit_offline)
		if(PhotonNetwork.offlineMode!=zaloff)
		{
			zaloff = PhotonNetwork.offlineMode;
			if (zaloff) {
				GetComponent<Text>().text=("Offline");
				GetComponent<Text>().color = Color.red;
			}
			if (!zaloff) {
				GetComponent<Text>().text=("Online");	
				GetComponent<Text>().color = new Color(0f, 1f, 0f, 1f);
			}
			}
		

		if(isit_exportinfo&&zalnamem!=Main_menu.p_namem)
		{
			zalnamem = Main_menu.p_namem;
			GetComponent<Text>().text="<color=#ffffffff>"+Main_menu.PD.GetText(468)+"</color> " + "\n" + Main_menu.p_namem + " " + "\n"+Main_menu.PD.GetText(240)+" "+Main_menu.p_levelm;
		}
		if(isit_webimg&&Main_menu.loadsave!=zalloadsave)
		{
			zalloadsave = Main_menu.loadsave;
			GetComponent<Text>().text=zalloadsave;
		}
		// A language change redraws plain labels here and sets zmena so that value labels later in
		// this Update redraw too.
		if(Main_menu.Setting_language!=zallanguage)
		{
			zallanguage=Main_menu.Setting_language;
			zmena=true;
			if (!isit_spacename && !isit_money && !isit_zalmoney && !isit_zalmoneym && !isit_moneym && !isit_players && !isit_gamers && !isit_expm_buffer && !isit_deaths && !isit_kills && !isit_achievp && !isit_expa && !isit_waiting && !isit_version && !isit_asist && !isit_players2 && !isit_exitgame && !isit_weapon3 && !isit_weapon4 && !isit_webimg && !isit_speed && !isit_rank && !isit_rp && !isit_map && !isit_search && !isit_search2 && !isit_exportinfo && !isit_offline)
			GetComponent<Text>().text=predznak+Main_menu.PD.GetText(textnum)+znak;
		}
		if(isit_rp){
			if(zalrp!=Main_menu.p_lootpoints){
				zalrp=Main_menu.p_lootpoints;
				GetComponent<Text>().text=""+Main_menu.p_lootpoints;
			}
		}
		if(isit_rank){
			if(zalrank!=Main_menu.p_levelm||zmena){
				zalrank=Main_menu.p_levelm;
				GetComponent<Text>().text=Main_menu.PD.GetText(240)+" "+Main_menu.p_levelm;
			}
		}
		if(isit_weapon3)
			if(zalweapon3!=Main_menu.PD.Inventory[2,103])
				if(Main_menu.PD.Inventory[0,103]!=0)
			{
				zalweapon3=Main_menu.PD.Inventory[2,103];
				GetComponent<Text>().text=""+zalweapon3;
			}
		if(isit_weapon4)
			if(zalweapon4!=Main_menu.PD.Inventory[2,104])
				if(Main_menu.PD.Inventory[0,104]!=0)
			{
				zalweapon4=Main_menu.PD.Inventory[2,104];
				GetComponent<Text>().text=""+zalweapon4;
			}
		// Rewritten every frame whether or not the state changed, passing false as the second
		// GetText argument; the state comparison only clears zmena.
		if(isit_exitgame){
			if(Main_menu.game_state!=zalgamestate||zmena){
				zmena=false;
			}
			zalgamestate=Main_menu.game_state;
			if(Main_menu.game_state==7||Main_menu.multakfade||Main_menu.game_state==4||Main_menu.game_state==3)
				GetComponent<Text>().text=Main_menu.PD.GetText(249,false);
			else
				GetComponent<Text>().text=Main_menu.PD.GetText(253,false);
		}
		if(isit_players2)
			if(PhotonNetwork.inRoom)
				if(zalplayers2!=PhotonNetwork.room.playerCount+Main_menu.botscount){
					zalplayers2=PhotonNetwork.room.playerCount+Main_menu.botscount;
					GetComponent<Text>().text=""+zalplayers2;
				}
		// Adds one dot per second and clears at four, so the suffix cycles through none, one, two
		// and three dots every four seconds.
		if(isit_waiting){
			bodky +=1f*Time.deltaTime;
			if(bodky>=1f){	
				bodky = 0f;
				sbodky += ".";
				if(sbodky == "....")
					sbodky=string.Empty;
			}
			GetComponent<Text>().text=Main_menu.PD.GetText(237)+sbodky;
		}
		if(isit_expa) {
			if (zalexpa!=Main_menu.p_expm||zmena) {
				zmena=false;
				zalexpa=Main_menu.p_expm;
				GetComponent<Text>().text=Main_menu.PD.GetText(43)+": "+Main_menu.p_expm+" / "+Main_menu.expm_need[Main_menu.p_levelm+1];
			}
		}
		if(isit_asist){
		// The player properties are unboxed as byte, so Asist, Kills and Death must be stored as
		// bytes.
		if(zalasist!=(byte)PhotonNetwork.player.customProperties["Asist"])
		{
			GetComponent<Text>().text=PhotonNetwork.player.customProperties["Asist"].ToString();
			zalasist=(byte)PhotonNetwork.player.customProperties["Asist"];
		}
	}

		if(isit_achievp)
			if(zalvalue != Main_menu.Achiev_points) {
				GetComponent<Text>().text=""+Main_menu.Achiev_points;
				zalvalue=Main_menu.Achiev_points;
			}
		if(isit_kills)
		if(zalkills != (byte)PhotonNetwork.player.customProperties["Kills"])
		{
			GetComponent<Text>().text=PhotonNetwork.player.customProperties["Kills"].ToString();
			zalkills=(byte)PhotonNetwork.player.customProperties["Kills"];
		}
		if(isit_deaths)
		if(zaldeaths != (byte)PhotonNetwork.player.customProperties["Death"])
			{
				GetComponent<Text>().text=PhotonNetwork.player.customProperties["Death"].ToString();
				zaldeaths=(byte)PhotonNetwork.player.customProperties["Death"];
			}
		if(isit_expm_buffer)
		   if(zalexpmb!=Main_menu.p_expm_buffer){
				GetComponent<Text>().text=""+Main_menu.p_expm_buffer;
				zalexpmb=Main_menu.p_expm_buffer;
			}
		if(isit_players){
		  int aps=PhotonNetwork.countOfPlayers-PhotonNetwork.countOfPlayersInRooms;
		  // The idle-player count is never shown below 1.
		  if(aps<1) aps=1;
		   if(zalplayers!=aps){
		  		GetComponent<Text>().text=aps.ToString();
				zalplayers=aps;
			}
		}
		if (isit_gamers)
			if(zalgamers!=PhotonNetwork.countOfPlayersInRooms){
				GetComponent<Text>().text=PhotonNetwork.countOfPlayersInRooms.ToString();
				zalgamers=PhotonNetwork.countOfPlayersInRooms;
			}
		
		if(isit_spacename)
			if(zalspacename!=Main.space_name)
			{
				GetComponent<Text>().text=Main.space_name;
				zalspacename=Main.space_name;
			}
		if(isit_money){
			if(zalmoney!=Main_menu.money||zmena){
				zmena=false;
				GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.money);
				zalmoney=Main_menu.money;
			}
		}
		// Animated counter: each bounce moves one step of the pending Main_menu.zalmoney into
		// moneym, plays the sound and enlarges the text by 30 percent.
		if (isit_moneym)
		{
			// Once moneym is steady and nothing is pending, the local save runs once and the flag
			// resets.
			if(moneychange==1)
				if(zalmoneym==Main_menu.moneym)
					if(Main_menu.zalmoney==0){
						moneychange=0;
						Debug.Log("call save after money change");
						Main_menu.SaveAllLocall();
					}
			if(zalmoneym!=Main_menu.moneym||Main_menu.zalmoney!=0||mfade<1f){
				
				if(Main_menu.zalmoney!=0)
					moneychange=1;
				zmena=false;
				
				GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.moneym);
				zalmoneym=Main_menu.moneym;
				// A new step starts only after the previous bounce has finished, when mfade is
				// back at 1.
				if(Main_menu.zalmoney!=0)
					if(mfade==1f){
					mfade = 0f;
				
					transform.localScale=new Vector3(lscale.x*1.3f,lscale.y*1.3f,lscale.z);
					// Each step takes the largest of 1000, 500, 100, 50, 10 or 5 that the pending
					// amount strictly exceeds, else 1. Example: 1230 moves 1000, 100, 100, 10, 10,
					// 5 and then five steps of 1.
					if(Main_menu.zalmoney>1000) {
						Main_menu.zalmoney-=1000;
						Main_menu.moneym+=1000;
					} else
					if(Main_menu.zalmoney>500) {
						Main_menu.zalmoney-=500;
						Main_menu.moneym+=500;
					} else 
					if(Main_menu.zalmoney>100) {
						Main_menu.zalmoney-=100;
						Main_menu.moneym+=100;
					} else 
					if(Main_menu.zalmoney>50){
						Main_menu.zalmoney-=50;
						Main_menu.moneym+=50;
					}else 
					if(Main_menu.zalmoney>10){
						Main_menu.zalmoney-=10;
						Main_menu.moneym+=10;
					}else 
					if(Main_menu.zalmoney>5){
						Main_menu.zalmoney-=5;
						Main_menu.moneym+=5;
					} else
					if(Main_menu.zalmoney>0){
						Main_menu.zalmoney-=1;
						Main_menu.moneym+=1;
					}
					// Negative amounts drain the same way into a loss. Only one ladder acts per
					// step, because the positive ladder never leaves the amount below 0.
					if(Main_menu.zalmoney<-1000) {
						Main_menu.zalmoney+=1000;
						Main_menu.moneym-=1000;
					} else
					if(Main_menu.zalmoney<-500) {
						Main_menu.zalmoney+=500;
						Main_menu.moneym-=500;
					} else 
					if(Main_menu.zalmoney<-100) {
						Main_menu.zalmoney+=100;
						Main_menu.moneym-=100;
					} else 
					if(Main_menu.zalmoney<-50){
						Main_menu.zalmoney+=50;
						Main_menu.moneym-=50;
					}else 
					if(Main_menu.zalmoney<-10){
						Main_menu.zalmoney+=10;
						Main_menu.moneym-=10;
					}else 
					if(Main_menu.zalmoney<-5){
						Main_menu.zalmoney+=5;
						Main_menu.moneym-=5;
					} else
					if(Main_menu.zalmoney<0){
						Main_menu.zalmoney+=1;
						Main_menu.moneym-=1;
					}
					if(Main_menu.Setting_sounds)
						audioCink.Play();
				}

				// mfade climbs 30 per second, so the bounce lasts about 1/30 s while scaler runs
				// from 1.3 at mfade 0 to 1.0 at mfade 1.
				if(mfade<1f){
					mfade+=30f*Time.deltaTime;
					if(mfade>=1f){
						mfade=1f;
						transform.localScale=lscale;
					}
				else{
					float scaler=1f+(0.3f-0.3f*mfade);
					transform.localScale=new Vector3(lscale.x*scaler,lscale.y*scaler,lscale.z);
				}
			}
		}
		}
		if(isit_zalmoneym){
			if(zalmoney!=Main_menu.zalmoney||zmena){
				zmena=false;
				
				GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.zalmoney);
				zalmoneym=Main_menu.zalmoney;
			}
		}
		// Delta label: a new pending amount is added to Main_menu.money all at once and shown in
		// green or red at 1.3 times the font size. It sets Main.zal_money, clears the pending
		// amount, then fades out over one second.
		if(isit_zalmoney){
			if(zalmoney!=Main_menu.zalmoney||zmena){
				zmena=false;
				Main_menu.money+=Main_menu.zalmoney;
				fade=0f;
				if(Main_menu.zalmoney>0)
					GetComponent<Text>().color=Color.green;
				if(Main_menu.zalmoney<0)
					GetComponent<Text>().color=Color.red;
				col=GetComponent<Text>().color;		
				// The base size is read only while the font is not enlarged by an earlier delta.
				if(fade>0.2f)
					zalsize=GetComponent<Text>().fontSize;
				GetComponent<Text>().fontSize=(int)(zalsize*1.3f);
				if(Main_menu.zalmoney!=0){
					Main.zal_money=true;
					GetComponent<Text>().text=Main_menu.PD.Currency(Main_menu.zalmoney);
				}
				Main_menu.zalmoney=0;
				zalmoney=Main_menu.zalmoney;
			}

			// The font returns to zalsize once fade passes 0.2, and the text is cleared when the
			// fade is complete.
			if(fade<1f){
				fade+=1f*Time.deltaTime;
				if(fade>=1f){
					fade=1f;
					GetComponent<Text>().text=string.Empty;
				}
				GetComponent<Text>().color=Color.Lerp(col,new Color(col.r, col.g, col.b, 0f),fade);
				if(fade>0.2f)
					GetComponent<Text>().fontSize=zalsize;
			}
	}
		// Speeds 0, 1 and 2 enable none, SP1 only, or both of the SP1 and SP2 images. A jump
		// enables both, shows text 129 and sets status 2, so the speed label redraws again after
		// the jump ends.
		if(isit_speed){
		if(Camera_move.setSpeed!=zalspeed||Main.local_jump_status==1||zmena||status != 0){

				zalspeed=Camera_move.setSpeed;
				if(Main.local_jump_status==0)
					if(status != 0){
						status = 0;
					}
				if(zalspeed==0){
						// Each redraw calls GameObject.Find, which needs active objects named SP1
						// and SP2 in the scene.
						GameObject.Find("SP1").GetComponent<Image>().enabled = false;
						GameObject.Find("SP2").GetComponent<Image>().enabled = false;
						GetComponent<Text>().text=Main_menu.PD.GetText(407);
						GetComponent<Text>().color = new Color(1f,0.6f,0f, 1f);
				}
				if(zalspeed==1){
						GameObject.Find("SP1").GetComponent<Image>().enabled = true;
						GameObject.Find("SP2").GetComponent<Image>().enabled = false;
						GetComponent<Text>().text=Main_menu.PD.GetText(135);
						GetComponent<Text>().color = new Color(0.33f, 0.77f, 0.16f, 1f);
				}
				if(zalspeed==2){
						GameObject.Find("SP1").GetComponent<Image>().enabled = true;
						GameObject.Find("SP2").GetComponent<Image>().enabled = true;
						GetComponent<Text>().text=Main_menu.PD.GetText(131);
						GetComponent<Text>().color = new Color(0.33f, 0.97f, 0.16f, 1f);
				}
				if(Main.local_jump_status==1)
					{
						GameObject.Find("SP1").GetComponent<Image>().enabled = true;
						GameObject.Find("SP2").GetComponent<Image>().enabled = true;
						GetComponent<Text>().text=Main_menu.PD.GetText(129);
						GetComponent<Text>().color = new Color(1f,0.74f,0.2f, 1f);
						status=2;
					}
			}
		}
	}
}
