/*
 * Slides a UI panel between a hidden offset (pos2) and its designed position (pos). typ_bool picks
 * both the offset and which game condition keeps it open. Each slide restarts timerpos when the
 * open state changes and takes 1/speed seconds. An optional start delay holds the first opening,
 * and a closed panel can deactivate itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollScript : MonoBehaviour {
	public int typ_bool; // 1-spawn immunity / 2- quest / 3- friends / 4equip / 5prestrelka / 6perenesti shop 7spoluhraci  / 8stream /8souboj /10 shop.esc/ 11/12 + 256(vystrel) / 13 double_kill / 14 getting point / 15 + 512(Spell) / res menu 16 / perso 17
	float timerpos;
	public float speed2;
	public float startAtSec;
	public float startAt2;
	float atsectimer;
	bool setopen;
	bool zalsetopen;
	RectTransform rec;
	Vector2 pos;
	Vector2 pos2;
	bool scro;
	private bool fs;
	public float speed = 1;
	bool start_on = true;
	public bool disaktive = true;
	public bool dontuseOnMobile;

	void Awake() 
	{
	fs = Main_menu.firststart;
	}
	
	void Start () 
	{
		// On touch control with dontuseOnMobile set, the script does nothing and the panel stays
		// where it was placed.
		if (dontuseOnMobile && Main_menu.typ_ovladania == (int)Main.Typ.Dotyk)
		{
			return;
		}

		rec = GetComponent<RectTransform>();
		pos = rec.anchoredPosition;
		if (typ_bool == 1 || typ_bool == 2 || typ_bool == 13 || typ_bool == 14)
		{
			// Hides the panel to the left by its width plus 100. A 300-wide panel at x = 50 gets
			// pos2.x = -350.
			pos2 = new Vector2(pos.x - (rec.sizeDelta.x+100),pos.y);
		}
		if (typ_bool == 3)
		{
			pos2 = new Vector2(pos.x + (rec.sizeDelta.x+200),pos.y);
		}
		if (typ_bool == 4)
		{
			// pos.y - (pos.y - Screen.height) reduces to Screen.height, so the hidden position
			// sits at the screen's height.
			pos2 = new Vector2(pos.x ,pos.y - (pos.y-Screen.height));
		}
		if (typ_bool == 5)
		{
			pos2 = new Vector2(pos.x,pos.y-200);
		}
		if (typ_bool == 6)
		{
			pos2 = new Vector2(pos.x,pos.y + 150);
		}
		if (typ_bool == 7)
		{
			pos2 = new Vector2(pos.x,pos.y-200);
		}
		if (typ_bool == 8)
		{
			pos2 = new Vector2(pos.x,pos.y+200);
		}
		if (typ_bool == 9)
		{
			pos2 = new Vector2(pos.x + (rec.sizeDelta.x+10),pos.y);
		}
		if (typ_bool == 10)
		{
			pos2 = new Vector2(pos.x,pos.y + rec.sizeDelta.y);
		}
		if (typ_bool == 11)
		{
			pos2 = new Vector2(pos.x,pos.y-256);
		}
		if (typ_bool == 12)
		{
			pos2 = new Vector2(pos.x,pos.y+256);
		}
		if (typ_bool == 16)
		{
			pos2 = new Vector2(pos.x,pos.y+512);
		}
		if (typ_bool == 17)
		{
			pos2 = new Vector2(pos.x+2096,pos.y);
		}
		if (typ_bool == 15)
		{
			pos2 = new Vector2(pos.x,pos.y+512);
		}
		// Type 16 is assigned twice; this later assignment, a shift left by width plus 10, is the
		// one kept.
		if (typ_bool == 16)
		{
			pos2 = new Vector2(pos.x - (rec.sizeDelta.x+10),pos.y);
		}
		scro = true;
		// Every panel starts in its hidden position.
		rec.anchoredPosition = pos2;
		// fs is read in Awake. On later starts, startAt2 and speed2 replace the delay and speed
		// when non-zero.
		if (!fs)
		{
			if (startAt2 != 0)
				startAtSec = startAt2;
			if (speed2 != 0)
				speed = speed2;
		}
		// A non-zero delay blocks opening until atsectimer passes startAtSec; skip_intro ends the
		// delay at once.
		if (startAtSec != 0)
		{start_on = false;}
	}

	void OnEnable()
	{
		scro = true;
	}

	void Update () 
	{
		if (dontuseOnMobile && Main_menu.typ_ovladania == (int)Main.Typ.Dotyk)
		{
			return;
		}
		//start
		if (atsectimer <= startAtSec)
		{
			atsectimer += 1 * Time.deltaTime;
			if (Main_menu.skip_intro)
			{atsectimer = startAtSec;}
		if (atsectimer >= startAtSec)
		{start_on = true;}
		}

		// timerpos always advances. With speed 2, a slide finishes after 0.5 s, and Lerp clamps
		// any value past 1.
		timerpos += speed * Time.deltaTime; 
		// Panels follow one of three conditions: in game (state 2), out of game (state 0), both
		// only while WinOpen[25] is false, or state 5.
		bool itsgame = Main_menu.game_state == 2 && !Main_menu.WinOpen[25]; 
		bool nogame = Main_menu.game_state == 0 && !Main_menu.WinOpen[25];
		bool neklik = Main_menu.game_state == 5;

		//spawn immunity
		if (typ_bool == 1)
		{
		setopen = Main_menu.spawn_immnunity; 
		scro = setopen; 
		}

		//double_kill
		if (typ_bool == 13)
		{
		setopen = Main_menu.double_kill; 
		scro = setopen; 
		}

		//minning
		if (typ_bool == 14)
		{
		setopen = Main_menu.minning_point; 
		scro = setopen; 
		}

		//stats
		if (typ_bool == 2)
		{
			setopen = itsgame;
			scro = setopen;
		}

		if (typ_bool == 3)
		{
			setopen = itsgame;
			scro = setopen;
		}

		if (typ_bool == 4)
		{
			setopen = itsgame;
			scro = setopen;
		}

		if (typ_bool == 5)
		{
			setopen = itsgame;
			scro = setopen;
		}

		if (typ_bool == 6)
		{
			setopen = itsgame;
			scro = setopen;
		}
		if (typ_bool == 7)
		{
			setopen = nogame;
			scro = setopen;
		}
		if (typ_bool == 8)
		{
			setopen = nogame;
			scro = setopen;
		}
		
		if (typ_bool == 9)
		{
			setopen = nogame;
			scro = setopen;
		}

		if (typ_bool == 10)
		{
			setopen = neklik;
			scro = setopen;
		}
		if (typ_bool == 11)
		{
			setopen = neklik;
			scro = setopen;
		}
		
		if (typ_bool == 12)
		{
			setopen = neklik;
			scro = setopen;
		}

		if (typ_bool == 16)
		{
			setopen = neklik;
			scro = setopen;
		}

		if (typ_bool == 17)
		{
			setopen = neklik;
			scro = setopen;
		}


		if (typ_bool == 15)
		{
			setopen = neklik;
			scro = setopen;
		}


		// Type 16 is also checked earlier; this later check wins, so it follows the out-of-game
		// condition.
		if (typ_bool == 16)
		{
			setopen = nogame;
			scro = setopen;
		}
		
		//otvaranie
		if (setopen && scro && start_on)
		{
			// timerpos restarts only when setopen changes, so each toggle slides from its start.
			if (setopen != zalsetopen)
			{
				zalsetopen = setopen;
				timerpos = 0; 
			}
			
			// Once fully open, scro is cleared, which is the state the closing branch needs.
			if (timerpos >= 1)
			{scro = false;}  
			rec.anchoredPosition = Vector2.Lerp(pos2, pos, timerpos);
		}

		//zatvaranie
		if (!setopen && !scro)
		{
			if (setopen != zalsetopen)
			{
				zalsetopen = setopen;
				timerpos = 0; 
			}
			
			// When closing ends, scro is set again so the next opening can run; OnEnable sets it
			// too after reactivation.
			if (timerpos >= 1)
			{
				scro = true;
				if (disaktive)
				{gameObject.SetActive(false);}
			}
			rec.anchoredPosition = Vector2.Lerp(pos, pos2,timerpos);
		}

	}

	}
