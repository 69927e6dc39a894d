/*
 * In team battles, sets Main_menu.minning_point while the player's ship is within range of the
 * position this point had at Start. On leaving that range, it clears the flag and resets
 * minning_counter to minning_static.
 */
using UnityEngine;

public class MinningPointScript : MonoBehaviour {
    
	private Vector3 pos;

	public float range = 20f;
	

	void Start ()
	{
		pos = this.transform.position;
	}

	void Update ()
	{
		if (Main.main_ship != null && Main_menu.TeamBattle) {
			float dist = Vector3.Distance(Main.main_ship.position,pos);
			if(dist <= range){
				Main_menu.minning_point = true;
			} else if(Main_menu.minning_point) {
				Main_menu.minning_counter = Main_menu.minning_static;
				Main_menu.minning_point = false;
			}

		}
	}
}
