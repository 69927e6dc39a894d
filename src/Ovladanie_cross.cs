/*
 * An on-screen touch control, switched off in mouse mode. Start anchors it near a screen edge of
 * the camera tagged "3DG". With button_num 1 it is a joystick: Dotyk.B1 starts and ends a drag
 * through Main.drag, the knob follows Dotyk.Tpos clamped around pos2, and Touchposition publishes
 * the offset. With button_num 2, holding sets Main.vystrel when Main.armed.
 */
using UnityEngine;

public class Ovladanie_cross : MonoBehaviour {

	private bool isclick=false;
	public bool Move=false;
	public int button_num = 1;
	public Camera cam;
	private Vector3 pos;
	private Vector3 pos2;
	private Vector3 joystickAxis;
	private float Distance = 1.0f;
	public bool Right=true;
	private float ftime;
	public static Vector3 Touchposition;
	private Vector3 xpos;
	private Vector3 xpos2;
	private bool speedTouch=false;
	private int b1;
	private int b2;
	// Use this for initialization
	void Start () {
		// Mouse mode hides and disables this control, and Update returns early in that mode.
		if(Main_menu.typ_ovladania==(int)Main.Typ.Mys) { transform.GetComponent<Renderer>().enabled =false; transform.GetComponent<Collider>().enabled =false; }
	
		if(Move==true){

			if(Right){
				Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
				// At depth 10, screen x 0 maps to a world x, and Right places the control 2 units
				// inside it; only x changes. Otherwise it goes 2 units inside the screen-width
				// edge.
				Vector3 myPosition = new Vector3 (0.0f, 0.0f, 10.0f);
				Vector3 worldPos = cam.ScreenToWorldPoint (myPosition);
				Vector3 newPos = transform.position;
				newPos.x=worldPos.x+2.0f;
				transform.position = newPos;
			
			} else {
				Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
				Vector3 myPosition = new Vector3 (Screen.width, 0.0f, 10.0f);
				Vector3 worldPos = cam.ScreenToWorldPoint (myPosition);
				Vector3 newPos = transform.position;
				newPos.x=worldPos.x-2.0f;
				transform.position = newPos;
			}

			// pos2 is the rest centre that the knob is clamped around and eases back to.
			pos2 = transform.position;
		}


		if(Move==false){

			if(Right){
				Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
				Vector3 myPosition = new Vector3 (0.0f, 0.0f, 11.0f);
				Vector3 worldPos = cam.ScreenToWorldPoint (myPosition);
				Vector3 newPos = transform.position;
				newPos.x=worldPos.x+2.0f;
				transform.position = newPos;
			} else {
				Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
				Vector3 myPosition = new Vector3 (Screen.width, 0.0f, 11.0f);
				Vector3 worldPos = cam.ScreenToWorldPoint (myPosition);
				Vector3 newPos = transform.position;
				newPos.x=worldPos.x-2.0f;
				transform.position = newPos;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(Main_menu.typ_ovladania==(int)Main.Typ.Mys) return;
		// Edge-triggered: TDown runs once when touch 2 appears and TUp once when it is gone, with
		// speedTouch as the held flag.
		if(button_num == 2 && Dotyk.B2!=-1 && speedTouch==false){
			TDown(Dotyk.Tpos);
		}

		if(button_num == 2 && Dotyk.B2==-1 && speedTouch==true){
			TUp();
		}

		if(button_num == 2){
			
			if(speedTouch){
				if(Main.armed) Main.vystrel=true;
			} else Main.vystrel=false;
		}

		if(button_num == 1 && Dotyk.B1!=-1 && Main.drag==false){
			TDown(Dotyk.Tpos);
		}
		
		if(button_num == 1 && Dotyk.B1==-1 && Main.drag==true){
			TUp();
		}
	
		if(Move==true)
		{
			if(Main.drag)
			{
				// Update and TDown use the cam field, not the camera found in Start, so it must be
				// assigned.
				pos=cam.ScreenToWorldPoint(new Vector3(Dotyk.Tpos.x, Dotyk.Tpos.y, 10.0f));
				// Subtracting xpos, the first touch's offset from the centre, keeps the knob from
				// jumping to the finger.
				pos=pos-xpos;

				float dist = Vector2.Distance(new Vector2(pos.x, pos.y), new Vector2(pos2.x, pos2.y));
				Vector3 direction = pos-pos2;

				// Example: pos2 at (0,0) and the touch at (3,4) give dist 5, above 1, so the knob
				// is set to (0.6,0.8) on the radius.
				if(dist>Distance) {
					Vector3 ret = pos2 + ((direction / dist) * Distance);
					pos.x = ret.x;
					pos.y = ret.y;
					
				}

				Touchposition=pos-pos2;
				transform.position=pos;
			} else {
				if(isclick)
				{
					// The knob eases from the last dragged pos back to pos2 over 0.2 s; 0.1 s
					// after release it is halfway.
					float fracComplete=(Time.time-ftime)/0.2f;
					if(fracComplete>1.0f){ fracComplete=1.0f; isclick=false; }
					Vector3 newPos=Vector3.Lerp(pos, pos2, fracComplete);
					transform.position=newPos;
					Touchposition=newPos-pos2;
				}
			}
		} 

	
	
	}

	void TUp () {
		if(button_num == 1 && Main.drag==true){
			
			ftime=Time.time;
			Main.drag=false;
			
		}
		
		if(button_num == 2){ speedTouch=false; }  

	}
	
	void TDown(Vector3 t) {
		if(button_num == 1){
			
			// While isclick is still true from an unfinished ease back, new touches are ignored.
			if(isclick==false){
			xpos=cam.ScreenToWorldPoint(new Vector3(t.x, t.y, 10.0f));
			xpos=xpos-pos2;
			isclick=true;
			Main.drag=true;
			
			}
			
		} 
		if(button_num == 2){
			speedTouch=true;
		}

	}
}
