/*
 * Chase camera for the locally owned Photon object; Start and FixedUpdate return at once on other
 * players' copies. In game states 2 and 3, while alive and while Main_menu.multakfade is false,
 * SetMove eases the main camera behind and above the ship. The camera moves farther back as the
 * static Speed grows, blends to and from the child Campos while insphere or SetInOut is set, and
 * adds shake. After death, SetMove2 holds a far view. Speed and setSpeed are also written by
 * Change_space during a jump.
 */
using UnityEngine;

public class Camera_move : Photon.MonoBehaviour {
	
	private Transform target;				//Target to follow
	private float magnitude = 0.1f;			// 0.1 standart
	public static float shake_time;
	
	private float distance = 19f; 			//distance from target
	private float height = 8f; 				//height of camera
	private float damping = 8f;
	private float triggerdamping = 8f;
	private float zaldistance = 22f;
	public static float moveSpeedx;
	public static float moveSpeedy;
	public static float Speed;
	public static int setSpeed;
	public static bool setPosInstant;			//setposition camera insant
	
	private bool smoothRotation = true;		//smooth rotation
	private float rotationDamping = 10.0f;	//speed of camera

	private Transform cam2;
	private Transform cam;
	private GameObject go;

	[SerializeField] private Vector3 bumperRayOffset;		//known form tutoria Presneldy nepoužitý
	public LayerMask _layermask;			//layermash to collision
  	public Collider[] Targets;				//array of objektu to collision
	private float speedDistance;			//distance from speed
	private Transform Campos;
	private bool iscampos;
	public static bool insphere;
	public static bool SetInOut;
	private int zalgamestate = -10;

	public static float shakeInt = 0.05f;
	
	void Start()    {
		
		if (!photonView.isMine) {
			return;
		} 
		insphere = false;
		cam = Camera.main.transform;
		target = transform;
		Campos = transform.Find("Campos").gameObject.transform;

		SetPositionInstant();

		go= GameObject.Find("CameraSky");
		if(go)
			cam2 = go.transform;
		
	}
	private void SetPositionInstant()
	{
		float curSpeed = Speed;
		
		curSpeed = curSpeed + speedDistance;
		
		// The offset grows with speed: at speed 0 the camera sits at local (0, 14.67, -22); at
		// speed 1 distance is 28 and height 18.67, giving (0, 14.67, -18).
		distance = zaldistance + curSpeed * 6;
		height = distance / 1.5f;
		
		Vector3 wantedPosition = target.TransformPoint(0f, height - (curSpeed * 4), -distance + (curSpeed * 10));
		
		cam.position = wantedPosition;
		
		// Aims at a point above the ship that rises with speed, keeping the ship's up as the
		// camera's up.
		var wtw = target.position + target.up * (6.5f + curSpeed)  - cam.position;
		
		Quaternion rotation = Quaternion.LookRotation(wtw, target.up);
		
		cam.rotation = rotation;
	}

	void SetMove()
	{
		float curSpeed = Speed;
		
		curSpeed = curSpeed + speedDistance;
		
		distance = zaldistance + curSpeed * 6;
		height = distance / 1.5f;
		
		Vector3 wantedPosition = target.TransformPoint(0f, height - (curSpeed * 4), -distance + (curSpeed * 10));
		
		//Camera move by airplane
		cam.position = Vector3.Lerp(cam.position,
		wantedPosition,
		Time.deltaTime * damping);

		// A change in insphere restarts the Campos blend from 0, unless SetInOut is holding the
		// camera there.
		if (iscampos != insphere)
		{
			iscampos = insphere;
			if (!SetInOut)
				triggerdamping = 0; 
		}

		if (smoothRotation)	{
			
			var wtw = target.position + target.up * (6.5f + curSpeed)  - cam.position;
		
			 Quaternion rotation = Quaternion.LookRotation(wtw,target.up);
			 cam.rotation = Quaternion.Slerp(cam.rotation,rotation,Time.deltaTime * rotationDamping);
		}
		else
			cam.LookAt(target,target.up);
		
		// triggerdamping gains 1 per second, so the move onto Campos takes about a second; once it
		// reaches 1, the next block pins the camera to Campos.
		if ( insphere || SetInOut  )
		{
			if (triggerdamping <=1f)
			{
				triggerdamping+= 1f*Time.deltaTime;
				cam.transform.position = Vector3.Lerp(cam.position, Campos.position, triggerdamping);
				cam.transform.rotation = Quaternion.Slerp(cam.rotation, Campos.rotation, triggerdamping);
			}
		} 
		if ( insphere || SetInOut )
		{
			if (triggerdamping >=1)
			{
				cam.transform.position = Campos.position;
				cam.transform.rotation = Campos.rotation;
			}
		}

		// Leaving the sphere blends from Campos back toward the chase position over the same
		// second.
		if (!insphere && triggerdamping <=1f  && !SetInOut) 
		{
			triggerdamping+= 1f*Time.deltaTime;
			cam.transform.position = Vector3.Lerp(Campos.position , cam.position,triggerdamping );
			cam.transform.rotation = Quaternion.Slerp(Campos.rotation, cam.rotation, triggerdamping);
		}
		
		if (shake_time >= 0)
		 {
		 	shake_time -= 1f*Time.deltaTime;
		 	Quaternion camRot = cam.rotation;
            // The default shake nudges the x and y rotation components by up to 0.0025 each way on
            // every fixed step while shake_time stays non-negative.
            camRot.x += Random.Range(-magnitude*(shakeInt/2), magnitude*(shakeInt/2));
            camRot.y += Random.Range(-magnitude*(shakeInt/2), magnitude*(shakeInt/2));
            cam.rotation = camRot;
		 }
         
			 //trepat kamerou pri jump
          	if(Change_space.jump_play || (Main.local_jump_status!=0 && setSpeed!=0))
              {
                  // Jump shake uses the same strength, but it lasts as long as a jump plays rather
                  // than running on a timer.
                  float jumpShakeInt = 0.05f;
              	float jumpMagnitude = 0.1f;
				Quaternion camRot = cam.rotation;
              	camRot.x += Random.Range(-jumpMagnitude*(jumpShakeInt/2), jumpMagnitude*(jumpShakeInt/2));
            	camRot.y += Random.Range(-jumpMagnitude*(jumpShakeInt/2), jumpMagnitude*(jumpShakeInt/2));
            	cam.rotation = camRot;
              }
         if (go)
			cam2.rotation = cam.rotation;

	}
	
	void FixedUpdate()   {
		if (!photonView.isMine) {
			return;
		} 
		if (setPosInstant)
		{
			setPosInstant = false;
			SetPositionInstant();
		}
		
		// Copies the game state once per change; only states 2 and 3 drive the chase camera.
		if (Main_menu.game_state != zalgamestate)
		{
            zalgamestate = Main_menu.game_state;
		}
		if (zalgamestate == 2 || zalgamestate == 3)
		{
            
			if (!Main_menu.multakfade && Main.isAlive)
               		SetMove();
                
		}
		
		if (!Main.isAlive)
			SetMove2();
	}
	private void SetMove2()
	{
		// Dead view: at speed 0 the camera sits 660 back and 440 up, placed without easing, while
		// it still turns smoothly.
		distance = zaldistance * 30f + Speed*6;
		height = distance / 1.5f;
		
		Vector3 wantedPosition = target.TransformPoint(0f, height - (Speed * 4), -distance + (Speed * 10));
		cam.position = wantedPosition;
		
		if (smoothRotation)	{
			
			var dd = target.position + target.up * 6.5f  - cam.position;
			
			Quaternion rotation = Quaternion.LookRotation(dd, target.up);
			cam.rotation = Quaternion.Slerp(cam.rotation,rotation,Time.deltaTime * rotationDamping);
		}
		else
			cam.LookAt(target,target.up);
		
		if (go)
			cam2.rotation = cam.rotation;
	}
}
