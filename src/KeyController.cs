/*
 * Implements the on-screen and keyboard controls. button_num picks each instance's role from
 * Main.keync. Buttons write shared flags in Main (vystrel, rocket, speedKeyUp/Down) or call
 * EnergyToShield.GetEnergy on "GameController". The two padle roles act as virtual joysticks:
 * dragging moves the knob within a clamped radius and writes a vector of length at most 1 to
 * Main.Joy, and releasing eases it back to centre. pid ties a drag to the finger that started it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyController : MonoBehaviour ,  IEventSystemHandler , IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public int button_num;
    public bool manager;
    public int max_buttons;
    public Transform padle;

    Vector2 OriginalPosition;
    Vector2 currentposition;
    RectTransform rc;

    bool touchstart;
    int pid;
    Vector2 sdelta;
    Vector3 dp;
    float ep;
    Vector2 ap;
    Vector3 scale;
    float max;
    float fl;
    // Use this for initialization
    void Start()
    {
        if (button_num == (int)Main.keync.insidePadle){
            
            rc = GetComponent<RectTransform>();
            OriginalPosition = rc.transform.position;

            // Scale factors are relative to a 1366 by 768 layout, and only scale.y is used for the
            // radius.
            scale.x = (Screen.width / 1366.0f);
            scale.y = (Screen.height / 768.0f);
            ap = OriginalPosition + new Vector2(166.0f, 0.0f);
            // Simulates a full deflection 166 px to the right, clamped to the radius. For example,
            // at 1366 by 768 that is 98, so max becomes 1/98 and a drag of 49 px to the right
            // gives Joy.x 0.5.
            ap = (Vector3.ClampMagnitude(OriginalPosition - ap, 98f*scale.y));
            currentposition = OriginalPosition - ap;
            
            dp = (currentposition * scale.y - OriginalPosition * scale.y);
            max = 1.0f/(dp.x);
            currentposition = OriginalPosition;
        }

        if (button_num == (int)Main.keync.outsidePadle){
            
            rc = GetComponent<RectTransform>();
            OriginalPosition = rc.transform.position;

            scale.x = (Screen.width / 1366.0f);
            scale.y = (Screen.height / 768.0f);
            ap = OriginalPosition + new Vector2(166.0f, 0.0f);
            ap = (Vector3.ClampMagnitude(OriginalPosition - ap, 88f*scale.y));
            currentposition = OriginalPosition - ap;
            
            dp = (currentposition * scale.y - OriginalPosition * scale.y);
            max = 1.0f/(dp.x);
            currentposition = OriginalPosition;
        }
            
    }
    public void startstrelba(){
       // Firing is allowed only when the ship is armed and alive, rotation is not stopped and
       // game_state is 2.
       if (Main.armed && Main.isAlive && Main_menu.stop_rotation == false && Main_menu.game_state == 2){
            Main.vystrel = true;
       }
    }

    public void stopstrelba(){
        Main.vystrel = false;
    }

    public void startracket(byte num){
        if (Main.armed && Main.isAlive && Main_menu.stop_rotation == false && Main_menu.game_state == 2)
        {
            Main.rocket = num;
        }
    }
    

    public void OnPointerDown(PointerEventData data)
    {
        if (button_num == (int)Main.keync.Lazer){
            startstrelba();
        }
        if (button_num == (int)Main.keync.rocket1){
            startracket(3);
		}
        if (button_num == (int)Main.keync.rocket2){
            startracket(4);
        }
		if (button_num == (int)Main.keync.energy){
		    GameObject.Find("GameController").GetComponent<EnergyToShield>().GetEnergy();    
        }
        if (button_num == (int)Main.keync.speedUp){
			Main.speedKeyUp = true;
        }
        if (button_num == (int)Main.keync.speedDown){
            Main.speedKeyDown = true;
        }
        if (button_num == (int)Main.keync.outsidePadle){
            touchstart = true;
            // Remembers which pointer started the drag, so that other fingers cannot move or
            // release this stick.
            pid = data.pointerId;
        }
        if (button_num == (int)Main.keync.insidePadle){
            touchstart = true;
            pid = data.pointerId;
        }
    }
    public void OnPointerUp(PointerEventData data)
    {
        if (button_num == (int)Main.keync.Lazer){
            stopstrelba();
        }

        if (button_num == (int)Main.keync.speedUp){
            Main.speedKeyUp = false;
        }
        if (button_num == (int)Main.keync.speedDown){
            Main.speedKeyDown = false;
        }
        if (button_num == (int)Main.keync.outsidePadle){
            if (data.pointerId == pid){
                touchstart = false;
                fl = 0.0f;
            }
        }
        if (button_num == (int)Main.keync.insidePadle){
            if (data.pointerId == pid){
                touchstart = false;
                fl = 0.0f;
            }
        }
    }
    public void OnDrag(PointerEventData data)
    {   
        if (button_num == (int)Main.keync.outsidePadle){
            if (touchstart && data.pointerId == pid){
                // Clamping keeps the knob within 88 times scale.y of its original position, so Joy
                // never exceeds length 1.
                dp = Vector3.ClampMagnitude(OriginalPosition - data.position, 88f*scale.y);
                currentposition = OriginalPosition - (Vector2)dp;
                transform.position = currentposition;
                Main.Joy = (currentposition * scale.y - OriginalPosition * scale.y)*max;
            }
        }
        if (button_num == (int)Main.keync.insidePadle){
            if (touchstart && data.pointerId == pid){
                dp = Vector3.ClampMagnitude(OriginalPosition - data.position, 98f*scale.y);
                currentposition = OriginalPosition - (Vector2)dp;
                padle.position = currentposition;
                Main.Joy = (currentposition * scale.y - OriginalPosition * scale.y)*max;
            }
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        // Invokes the button's own onClick so the key triggers the same handler as a tap.
        if (button_num == (int)Main.keync.brzda && UnityEngine.Input.GetButtonDown("SpeedUp")){
            GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
        if (button_num == (int)Main.keync.max_speed && UnityEngine.Input.GetButtonDown("SpeedDown")){
            GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
        if (Main_menu.isJoy)
        {
            if (button_num == (int)Main.keync.joystick){
                Main.Joy.x = UnityEngine.Input.GetAxis("Horizontal");
                Main.Joy.y = UnityEngine.Input.GetAxis("Vertical");
            }
        }
        
        if (button_num == (int)Main.keync.insidePadle){
            if (!touchstart && fl < 1){    
                // fl grows by deltaTime and is the lerp factor from the current position, so the
                // knob reaches centre in about one second. A release resets fl to 0, which
                // restarts the easing.
                fl += 1.0f*Time.deltaTime;
                currentposition = Vector2.Lerp(currentposition, OriginalPosition, fl);
                padle.position = currentposition;
                Main.Joy = (currentposition * scale.y - OriginalPosition * scale.y)*max;
            }
        }

        if (button_num == (int)Main.keync.outsidePadle){
            if (!touchstart && fl < 1){    
                fl += 1.0f*Time.deltaTime;
                currentposition = Vector2.Lerp(currentposition, OriginalPosition, fl);
                transform.position = currentposition;
                Main.Joy = (currentposition * scale.y - OriginalPosition * scale.y)*max;
            }
        }

        if (button_num == (int)Main.keync.energy){
            // Key 5 without left shift triggers the energy button, except while chat is open.
            if (Main_menu.chatopen == false && !UnityEngine.Input.GetKey(KeyCode.LeftShift) && UnityEngine.Input.GetKeyDown (KeyCode.Alpha5) ){
                GameObject.Find("GameController").GetComponent<EnergyToShield>().GetEnergy();
            }
        }
    }
}
