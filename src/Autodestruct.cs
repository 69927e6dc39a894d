/*
 * Destroys its object desctruct_time seconds after Start and, when use_autostart is set, first
 * launches its Rigidbody forward at 20 units per second once autostart_time has passed.
 */
using UnityEngine;
using System.Collections;

public class Autodestruct : MonoBehaviour {
public bool use_autostart;
public float autostart_time;
public float desctruct_time;


	void Start () {
		if(use_autostart){
			StartCoroutine ("autostart");
		}
		Destroy(gameObject, desctruct_time);
	}

	IEnumerator autostart(){
		yield return new WaitForSeconds (autostart_time);
		GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward) * 20;
	}
}
