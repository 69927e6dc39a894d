/*
 * About once per second while Main.main_ship exists, it measures the ship's distance. It activates
 * go_detail within Orbit_detail and deactivates it beyond that; detail remembers the state, so
 * SetActive runs only on changes.
 */
using UnityEngine;

public class Orbit : MonoBehaviour {

	public float Orbit_value = 200.0f;
	public float Orbit_detail = 1000.0f;
	float refreshtime = 1.0f;
	float newcas=0;
	bool detail=true;
	public GameObject go_detail;
	public int orbit_num_debug;

	
	// Update is called once per frame
	void Update () {
		newcas+=Time.deltaTime;
		if(newcas>refreshtime && Main.main_ship!=null ){
		
			newcas=0;
			float Orbit_dist = Vector3.Distance (transform.position, Main.main_ship.position);
			if(Orbit_dist>Orbit_detail && detail==true){ detail=false; go_detail.SetActive(false); }
			if(Orbit_dist<=Orbit_detail && detail==false){ detail=true; go_detail.SetActive(true); }
		}


	}
}
