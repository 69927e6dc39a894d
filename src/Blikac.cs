/*
 * Makes the object blink: after Start_time seconds it pops to (Size, Sizey, Size), hides by
 * scaling to zero, then waits Blik_pause before the next blink. stopblik holds it fully visible,
 * and Bill_board turns it along the camera during a blink.
 */
using UnityEngine;

public class Blikac : MonoBehaviour {

public float Start_time;
public bool Bill_board;
float i;
bool nextblik;
public bool stopblik;
Transform cam_trans;
public float Blik_speed = 1, Blik_pause = 1;
public float Size = 2;
public float Sizey;
Vector3 from = new Vector3(0,0,0);
Vector3 to = new Vector3(2,2,1);

	void Start () {
	transform.localScale = new Vector3(0,0,0);
	cam_trans = Camera.main.transform;
	// A Start_time of 0 blinks on the first frame.
	if(Start_time==0){
		nextblik = true;
	}
	// Sizey of 0 means the same height as Size.
	if(Sizey == 0){
		Sizey = Size;
	}
	to = new Vector3(Size,Sizey,Size);
	}
	
	void zhasnix(){
	i = 0;
	Start_time = Blik_pause;
	}
	
	void Update () {
		if(Start_time > 0){
		Start_time -= Time.deltaTime;
			if(Start_time <= 0){
			nextblik = true;
			}
		}
		
		if(!stopblik){
		if(nextblik){
			
			if(i == 0){
				transform.localScale = to;
				}
			
			// i rises by 10 / Blik_speed per second, so Blik_speed 1 keeps it visible for 0.1
			// seconds.
			i += (10/Blik_speed)*Time.deltaTime;
			if(i >= 1){
			i = 0;
			nextblik = false;
			transform.localScale = from;
			zhasnix();
				}
			}
		}else{
		transform.localScale = to;
		}
		
		if(Bill_board && nextblik){
		transform.rotation = Quaternion.LookRotation(cam_trans.forward, Vector3.up);
		}
		
		
	}
}
