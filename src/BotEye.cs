/*
 * In training, while Main_menu.NeedEye is set, aims at the main ship each frame and stores its own
 * position in PossiblePosition when nothing on _blokmask blocks the view, or Vector3.zero when
 * something does.
 */
using UnityEngine;

public class BotEye : MonoBehaviour {

public Vector3 PossiblePosition = Vector3.zero;
RaycastHit hit;
public LayerMask _blokmask;

void Start () {
	
}

void Update () {
	if(Main_menu.training && Main_menu.NeedEye && Main.main_ship != null){
		transform.LookAt(Main.main_ship);
		// The ray stops at the ship's distance, so objects behind the ship do not count.
		if(Physics.Raycast(transform.position, transform.forward, out hit, Vector3.Distance(Main.main_ship.position ,transform.position), _blokmask)){
			PossiblePosition = Vector3.zero;
		}else{
			PossiblePosition = transform.position;
		}
	}

}
}
