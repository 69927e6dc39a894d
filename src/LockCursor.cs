/*
 * Keeps a lock-on marker over Target on screen. When the target is gone or Main.destroylock is
 * set, it clears the shared lock state and destroys itself. While the lock lasts it records that
 * the lock is active and its typ_lock. The marker plays its sound at start when sounds are
 * enabled, and is destroyed when Main.local_jump_status is 1.
 */
using UnityEngine;

public class LockCursor : MonoBehaviour {

	public GameObject Target;
	public int typ_lock;
    private Camera cam;
	// Use this for initialization
	void Start () {
        if (Main_menu.Setting_sounds == true)
        {
            GetComponent<AudioSource>().Play();
        }
        cam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {

        if (Main.local_jump_status == 1){
            DestroyObject(gameObject);
        }
		if ( !Target || Main.destroylock== true ){
            Debug.Log ("destroy lock");
	        Main.destroylock = false;
	        Main.jelocknuty = false;
		    Main.zamerany_obj = null;
		    DestroyObject(gameObject);
		} else {
            Vector3 screenPoint = cam.WorldToScreenPoint(Target.transform.position);

            // z above 0 means the target is in front of the camera. Targets behind the camera or
            // off screen fail this test.
            if (screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < Screen.width && screenPoint.y > 0 && screenPoint.y < Screen.height) {

                gameObject.GetComponent<RectTransform>().position = new Vector2(screenPoint.x, screenPoint.y);

            } else {

                // Places the marker 64 px past the right edge, keeping y, so it is out of view
                // without being destroyed.
                gameObject.GetComponent<RectTransform>().position = new Vector2(Screen.width + 64, screenPoint.y);
            }

            // Only the first frame of a lock sets jelocknuty and typlock, and not while a jump is
            // in progress.
            if (Main.jelocknuty == false && Main.local_jump_status == 0){
		  	    Main.jelocknuty = true;
			    Main.typlock = (byte)typ_lock;
		    }
		}
	}
}
