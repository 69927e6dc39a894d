/*
 * Hides its object at start when BattleOff is set outside team battles.
 */
using UnityEngine;

public class TBOffScript : MonoBehaviour
{
	public bool BattleOff;
	void Start ()
	{if(BattleOff && !Main_menu.TeamBattle){this.gameObject.SetActive(false);} 
	}
}
