/*
 * Sets the particle lifetime of one jet from the ship's speed and the camera speed, so the flame
 * grows with motion up to max.
 */
using UnityEngine;

public class AAAJetController : MonoBehaviour {

	ParticleSystem par;
	float anglespeed = 0f;
	float anglespeed2 = 0f;
	
	
	public bool left_jet = true;
	public float max = 0.8f;
	
	void Start () {
		par = GetComponent<ParticleSystem>();
	}
	
	
	void Update () {
		anglespeed = 0f;
		anglespeed2 = 0f;
		if(left_jet){
			if(Ship.moveSpeedx >= 0f){
				anglespeed = Ship.moveSpeedx / 360f;
			}
		}
		
		if(!left_jet){
			if(Ship.moveSpeedx <= 0f){
				anglespeed = Mathf.Abs(Ship.moveSpeedx) / 360f;
			}	
		}
		
		if(Ship.moveSpeedy != 0f){
			float res = Mathf.Abs(Ship.moveSpeedy);
			if(res > 10){
				anglespeed2 = res / 360f;
			}
		}
		if(anglespeed < anglespeed2){
			anglespeed = anglespeed2;
		}
		// Example: a left jet at moveSpeedx 180 gives 0.5, and with camera speed 0.1 this becomes
		// 0.65, under the default max of 0.8.
		float resanglespeed = anglespeed + Camera_move.Speed * 1.5f;
		if(resanglespeed > max){
			resanglespeed = max;	
		}
		par.startLifetime = resanglespeed;	
	}
}
