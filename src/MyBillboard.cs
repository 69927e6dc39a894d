/*
 * Rotates the object to face along a camera's forward, using Camera.main when cam is unset. At
 * Start it briefly aims the camera at the object, uses that direction and restores the camera's
 * rotation. While useLook is true, it then follows the camera's actual forward every frame.
 */
using UnityEngine;

public class MyBillboard : MonoBehaviour
{
    public GameObject cam;

	public bool useLook = false;
	void Start ()
	{
		if (cam == null) { cam = Camera.main.gameObject;}
		Quaternion oldR = cam.transform.rotation; 
		 
		
		cam.transform.LookAt(transform.position);
		transform.rotation = Quaternion.LookRotation(cam.transform.forward, Vector3.up);  
		cam.transform.rotation = oldR; 

	}
	

	void Update ()
	{
		if (useLook == true) {
			transform.rotation = Quaternion.LookRotation (cam.transform.forward, Vector3.up); 
		}
	}
}
