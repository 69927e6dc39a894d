/*
 * Pulses the x and y scale through four steps and repeats: full, then divided by 1.37, 2 and 3. z
 * is kept. Each step lasts 1/Speedtime seconds, 2 s at the default 0.5, and change makes each step
 * set the scale once.
 */
using UnityEngine;

public class Parking_blikac : MonoBehaviour {
	Vector3 sca=Vector3.zero;
	public float Speedtime=0.5f;
	private int faza=0;
	private float i=0.0f;
	private bool change=false;
	// Use this for initialization
	void Start () {
		sca=transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		i+=Time.deltaTime*Speedtime;
		if(i>=1.0 ){ i=0.0f; change=false; faza++; if(faza==4) faza=0;}
		if( faza==0 && change==false ) { change=true;  transform.localScale = new Vector3(sca.x, sca.y, sca.z); }
		if( faza==1 && change==false ) { change=true;  transform.localScale = new Vector3(sca.x/1.37f, sca.y/1.37f, sca.z); }
		if( faza==2 && change==false ) { change=true;  transform.localScale = new Vector3(sca.x/2.0f, sca.y/2.0f, sca.z); }
		if( faza==3 && change==false ) { change=true;  transform.localScale = new Vector3(sca.x/3.0f, sca.y/3.0f, sca.z); }
	}
}
