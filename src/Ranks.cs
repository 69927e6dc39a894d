/*
 * Drives the player's rank badge and level-up flow from the static Main_menu fields. Each frame it
 * fades the badge image in and drains the experience buffer into p_expm. When p_expm reaches the
 * next threshold in expm_need, it raises p_levelm, plays fireworks and sound, swaps the sprite
 * after a short delay and shows a reward window that hides itself after five seconds. The emblems
 * button unlocks from level 1 and the loot button from level 6. With rannk_only set, none of this
 * runs and only SetFlag is of use.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ExitGames;
using ExitGames.Client.Photon;

public class Ranks : MonoBehaviour  {
	public Sprite[] rank;
	public GameObject fireworks;
	bool cakat;
	AudioSource fwx;
	/// <summary>
	/// Makes Start and Update do nothing, so the component only shows sprites through SetFlag.
	/// </summary>
	public bool rannk_only;
	public bool itsReward;
	public GameObject rewardwin;
	public GameObject emblems;
	public GameObject loot;
	private Color col;

	void Start () {  
		if (!rannk_only)
		{
			if (Main_menu.p_levelm < 1)
			emblems.GetComponent<Button>().interactable =false;
			else
			emblems.GetComponent<Button>().interactable =true;

			if (Main_menu.p_levelm < 6)
			loot.GetComponent<Button>().interactable =false;
			else
			loot.GetComponent<Button>().interactable =true;


		// The first AudioSource on this object is the fireworks sound played on level-up.
		AudioSource[] as_array = GetComponents<AudioSource>();
		fwx		= as_array[0];
		// Keeps a copy of the image colour so Update can raise its alpha each frame until it
		// reaches 1.
		col = GetComponent<Image>().color;
		GetComponent<Image>().sprite = rank[Main_menu.p_levelm];
		}

		
	}

	/// <summary>
	/// Runs 0.5 s after a level-up, when p_levelm already holds the new level, and builds the
	/// reward text for it. Levels with no branch below leave nexttext empty, so only the heading
	/// shows.
	/// </summary>
	IEnumerator waitforreward()
	{
		yield return new WaitForSeconds(0.5f);
		
		rewardwin.SetActive(true);
		string startext = "<color=#FFFFFFFF>"+Main_menu.PD.GetText(381)+": </color>";
		string nexttext = string.Empty;

		if (Main_menu.p_levelm == 1)
		{nexttext = Main_menu.PD.GetText(383); Main_menu.signnum ++;emblems.SetActive(true);}
		if (Main_menu.p_levelm == 2)
		{nexttext = Main_menu.PD.GetText(391);}
		if (Main_menu.p_levelm == 3)
		{nexttext = Main_menu.PD.GetText(384); }
		if (Main_menu.p_levelm == 4)
		{nexttext = Main_menu.PD.GetText(385);  }
		if (Main_menu.p_levelm == 5)
		{nexttext = Main_menu.PD.GetText(386)+" " +Main_menu.PD.GetText(76)+"."; }
		if (Main_menu.p_levelm == 6)
		{loot.SetActive(true); nexttext = Main_menu.PD.GetText(432);}
		if (Main_menu.p_levelm == 7)
		{nexttext = Main_menu.PD.GetText(387); Main_menu.signnum ++;}
		if (Main_menu.p_levelm == 8)
		{nexttext = Main_menu.PD.GetText(388); }
		if (Main_menu.p_levelm == 9)
		{nexttext = Main_menu.PD.GetText(387); Main_menu.signnum ++;}
		if (Main_menu.p_levelm == 10)
		{nexttext = Main_menu.PD.GetText(387); Main_menu.signnum ++;}
		if (Main_menu.p_levelm == 15)
		{nexttext = Main_menu.PD.GetText(386)+" " +Main_menu.PD.GetText(77)+"."; }
		if (Main_menu.p_levelm == 16)
		{nexttext = Main_menu.PD.GetText(389); }
		if (Main_menu.p_levelm == 21)
		{nexttext = Main_menu.PD.GetText(390); }
		if (Main_menu.p_levelm == 25)
		{nexttext = Main_menu.PD.GetText(386)+" " +Main_menu.PD.GetText(191)+"."; }

		// Repeats the unlock rules from Start, since the level has just changed while this object
		// stays active.
		if (Main_menu.p_levelm < 1)
		emblems.GetComponent<Button>().interactable =false;
		else
		emblems.GetComponent<Button>().interactable =true;

		if (Main_menu.p_levelm < 6)
		loot.GetComponent<Button>().interactable =false;
		else
		loot.GetComponent<Button>().interactable =true;

		rewardwin.transform.Find("Text").GetComponent<Text>().text = startext +nexttext;
		StartCoroutine(endreward());
	}

	IEnumerator endreward()
	{
		yield return new WaitForSeconds(5);
		rewardwin.SetActive(false);
	}

	/// <summary>
	/// Shows any rank sprite by index; flagnum must be a valid index into rank.
	/// </summary>
	public void SetFlag(int flagnum)
	{
		GetComponent<Image>().sprite = rank[flagnum];
	}

	/// <summary>
	/// Clears cakat after 0.5 s, so the experience drain resumes after a level-up pause.
	/// </summary>
	IEnumerator waitforfireworks()
	{
		yield return new WaitForSeconds(0.5f);
		cakat = false;
	}
	IEnumerator waitforfireworks2()
	{
		yield return new WaitForSeconds(0.25f);
		GetComponent<Image>().sprite = rank[Main_menu.p_levelm];
	}
	void Update()
	{
		if (!rannk_only)
		{
		if(col.a < 1)
		{
		col.a += 0.5f * Time.deltaTime;
		if (col.a >= 1)
		{
			col.a = 1;
		}
		GetComponent<Image>().color = col;
		}
		// Moves 10 points per frame while more than 10 are buffered, then 1 at a time. A buffer of
		// 23 goes 13, 3, 2, 1, 0.
		if(Main_menu.p_expm_buffer > 0 && !cakat)
		{
			if(Main_menu.p_expm_buffer > 10)
			{
				Main_menu.p_expm+=10;
				Main_menu.p_expm_buffer-=10;
			}
			else
			{
				Main_menu.p_expm++;
				Main_menu.p_expm_buffer--;
			}
		}
		// expm_need must have an entry at p_levelm+1. cakat only pauses the drain and not this
		// check, so surplus experience can raise several levels on successive frames.
		if (Main_menu.p_expm >= Main_menu.expm_need[Main_menu.p_levelm+1])
		{
			cakat = true;
			StartCoroutine(waitforfireworks());
			StartCoroutine(waitforfireworks2());
			if (Main_menu.Setting_sounds)
			{
				fwx.Play();
			}
			Main_menu.p_levelm ++;
			fireworks.SetActive (true);
			StartCoroutine(waitforreward());
			// p_levelm is already incremented, so this subtracts the same threshold that was just
			// compared. At level 2 with expm_need[3] = 100 and 105 points, the result is level 3
			// with 5 points.
			Main_menu.p_expm -=Main_menu.expm_need[Main_menu.p_levelm];
		}
		}

		


	}
}
