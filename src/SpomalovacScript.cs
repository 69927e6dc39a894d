/*
 * Sets Main.speed_zone to 1 while the main ship is within the collider's x size of this object,
 * but only in its own space type.
 */
using UnityEngine;

public class SpomalovacScript : MonoBehaviour {

	public int space = -1; 
	private Transform cp;
	private float sizex;
	private int zone = -1;

	void Start () {
		cp = Main.main_ship;
		sizex = gameObject.transform.GetComponent<Collider> ().bounds.size.x;
		gameObject.transform.GetComponent<Collider> ().enabled = false;
	
	}
	
	void Update () {
		if (Main_menu.space_type != space)
						return;
		
			float dist = Vector3.Distance (transform.position, cp.position);
			
			if (dist < sizex) {
			Main.speed_zone = 1;
			 zone = 1;
			} else if (zone == 1) {
			Main.speed_zone = 0;
			 zone = 0;
			}

	}
}
