/*
 * Runs a timed, narrated tutorial whose steps are the shared value Main.Help_status. Every object
 * carrying this script checks that value each frame. The instance with poradie -2 acts as the
 * controller: it plays the narration and sound cues, starts the countdown coroutines and moves
 * Help_status forward when the player meets each step's condition. Every other instance is hidden
 * in Start and shown once Help_status equals its poradie. Step 6 targets destroy themselves when
 * "Cube_kolider" comes near. A bonus in Main_menu.help_money counts down once per second while the
 * step is 1, 4 or 6.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Helps : MonoBehaviour {

    /// <summary>
    /// The value -2 makes this instance the controller. Any other value is the Help_status step at
    /// which this object becomes visible.
    /// </summary>
    public int poradie;
    private int otime = 15;
    private int vstatuse;
    /// <summary>
    /// Holds the last step that this instance has reacted to. It starts at -2, which the shown code
    /// never sets as a step, so the first step that arrives always triggers the narration. Step 6
    /// targets also use it so that they are shown only once.
    /// </summary>
    private int zalstatus = -2;

    private AudioSource audioText;
    private AudioSource audioQuik;
    private AudioSource audioCink;

    public GameObject enemak;
    public bool deffered_visible;
    public GameObject new_visible;
    public bool visibleForTouch;


	void Start () {
	    // The controller takes AudioSource components 1 to 3 by index, so it needs at least four
	    // AudioSources on the same object.
	    if (poradie == -2){
	        AudioSource[] audios = GetComponents<AudioSource>();
	        audioText = audios[1];
			audioQuik = audios[2];
	        audioCink = audios[3];
	        // After a 3 second delay, StartHelp sets step 0 and starts the 15 second countdown.
	        StartCoroutine(StartHelp());
	    } else {
            GetComponent<Renderer>().enabled = false;
            transform.GetComponent<Collider>().enabled = false;
        }
	}
	
	void Update () {
	    if (poradie == -2) {
	        // Main.cinkni is a one-shot flag, set for example by terc_10 when step 6 ends. It is
	        // cleared here so that the chime plays only once.
	        if (Main.cinkni){
	            Main.cinkni = false;
		        audioCink.Play();
	        }
	    }

        if (Main.Help_status == 0 && poradie == -2 && zalstatus != Main.Help_status){
            zalstatus = Main.Help_status;
            audioText.Play();
        }
        
        if (Main.Help_status == 1){
          
            if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }
            

            if (poradie == Main.Help_status){
                // In step 1, objects flagged visibleForTouch appear only under mouse control.
                if (Main_menu.typ_ovladania == (int)Main.Typ.Mys || !visibleForTouch){
                    GetComponent<Renderer>().enabled = true;
                    transform.GetComponent<Collider>().enabled = true;
                }
            }
        }
        if (Main.Help_status == 2){
            if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }

            if (poradie == Main.Help_status){
                    // Step 2 enables only the renderer, so these objects are visible but cannot be
                    // clicked.
                    GetComponent<Renderer>().enabled = true;
            }
                // vstatuse guards against starting a new NextTime every frame. NextTime sets it
                // back to 0 when it moves the tutorial to step 3.
                if (poradie == -2 && vstatuse == 0){
                    vstatuse = 2;
                    StartCoroutine(NextTime());
                }
        }
        if (Main.Help_status == 3){
            if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }

            if (poradie == Main.Help_status){
                    GetComponent<Renderer>().enabled = true;
                    transform.GetComponent<Collider>().enabled = true;
            }
                // Step 3 ends when weapon slots 1 and 3 are both enabled. The bonus left from
                // earlier is saved in zalmoney before help_money is reset to 200 and the countdown
                // restarts.
                if (Main.isWeaponEnabled[1] && Main.isWeaponEnabled[3] && poradie == -2){
                    Main.Help_status = 4;
                    Main_menu.zalmoney = Main_menu.help_money;
                    Main_menu.help_money = 200;
                    StartCoroutine(decreaseMoney());
                }
        }
         if (Main.Help_status == 4){
            if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }

            if (poradie == Main.Help_status){
                    GetComponent<Renderer>().enabled = true;
                    transform.GetComponent<Collider>().enabled = true;
            }
            // Step 4 ends when the tutorial enemy is shot down, paying what is left of the 200.
            if (poradie == -2 && !enemak.activeSelf){
                Main.Help_status = 5;
                Main_menu.zalmoney = Main_menu.help_money;
                Main_menu.help_money = 0;
            }
        }
         if (Main.Help_status == 5){
              if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }

            if (poradie == Main.Help_status){
                    GetComponent<Renderer>().enabled = true;
                    transform.GetComponent<Collider>().enabled = true;
            }
            // Step 5 ends when both slots are disabled again. Step 6 then begins with a fresh 500
            // bonus that counts down.
            if (!Main.isWeaponEnabled[1] && !Main.isWeaponEnabled[3] && poradie == -2){
                Main.Help_status = 6;
                Main_menu.help_money = 500;
                StartCoroutine(decreaseMoney());
            }
        }
        if (Main.Help_status == 6){
          	if (Main.quakni && poradie == -2){
			   audioQuik.Play();
			   Main.quakni = false;
			}
            if (zalstatus != Main.Help_status && poradie == -2){
                zalstatus = Main.Help_status;
                audioText.Play();
            }
            if (poradie == Main.Help_status){
               // Targets with deffered_visible set are skipped here. They appear only when a
               // nearer target enables them as its new_visible. Comparing against zalstatus makes
               // the reveal run once.
               if(!deffered_visible && zalstatus != Main.Help_status){
                    zalstatus = Main.Help_status;
                    if (Main_menu.typ_ovladania == (int)Main.Typ.Mys || !visibleForTouch){
                        GetComponent<Renderer>().enabled = true;
                        transform.GetComponent<Collider>().enabled = true;
                    }
                }
            }
                // Each step 6 target measures its distance to "Cube_kolider" every frame. Within
                // 10 units it reveals its successor and sets quakni, which the controller plays as
                // a sound on the next frame. Then it destroys itself. The target named terc_10
                // also ends the step.
                if (poradie == 6){
                    float fdistance = Vector3.Distance(this.gameObject.transform.position,GameObject.Find("Cube_kolider").transform.position);
                    if (fdistance < 10.0f){
                        if (new_visible != null){
                            new_visible.transform.GetComponent<Renderer>().enabled = true;
                            new_visible.transform.GetComponent<Collider>().enabled = true;
                        }
                        Main.quakni = true;
                        if (gameObject.name == "terc_10"){
                            Main.Help_status = 7;
                            Main_menu.zalmoney = Main_menu.help_money;
                            Main_menu.help_money = 0;
                        	Main.cinkni = true;
                        }
                        DestroyObject(this.gameObject);
                    }
                }
        }
        // Step 7 resets otime to 15 and starts a new countdown. When it reaches 0, StartTime moves
        // to step 8 and stops the camera.
        if (Main.Help_status == 7 && poradie == -2 && zalstatus != Main.Help_status){
            zalstatus = Main.Help_status;
            otime = 15;
            StartCoroutine(StartTime());
            audioText.Play();
        }
    }

    IEnumerator StartHelp() {
        yield return new WaitForSeconds(3);
        Main.Help_status = 0;
        StartCoroutine(StartTime());
    }

    /// <summary>
    /// Counts down one second per call and restarts itself while otime is above 0. Starting from
    /// 15, it reaches 0 after 15 seconds. At that point it acts only if the step is 7 (go to 8) or
    /// 0 (go to 1 with a bonus of 100).
    /// </summary>
    IEnumerator StartTime() {
        yield return new WaitForSeconds(1);
        otime -= 1;
        Debug.Log(otime);
        if (otime > 0){
            StartCoroutine(StartTime());
        }


        if (otime == 0){
            if (Main.Help_status == 7){
                Main.Help_status = 8;
                Camera_move.Speed = 0.0f;
            }
            if (Main.Help_status == 0){
                otime = -1;
                Main.Help_status = 1;
                Main_menu.help_money = 100;
                StartCoroutine(decreaseMoney());
            }
        }
    }
    /// <summary>
    /// Runs 5 seconds after step 2 begins and increments the step to 3. It then arms the ship,
    /// clears the bonus and resets the vstatuse guard.
    /// </summary>
    IEnumerator NextTime(){
        yield return new WaitForSeconds(5);
        Main.Help_status++;
        if (Main.Help_status == 3){
            Main.armed = true;
            Main_menu.help_money = 0;
            vstatuse = 0;
        }
    }
    /// <summary>
    /// Takes 1 from help_money each second and never goes below 0. It keeps rescheduling itself
    /// only during steps 1, 4 and 6. For example, 100 at the start of step 1 becomes 70 after 30
    /// seconds, and the loop stops once the step becomes 2.
    /// </summary>
    IEnumerator decreaseMoney(){
        yield return new WaitForSeconds(1);
        if (Main_menu.help_money > 0){
            Main_menu.help_money--;
        }
        if (Main.Help_status == 1){  
            StartCoroutine(decreaseMoney());
        }else if (Main.Help_status == 4){
            StartCoroutine(decreaseMoney());
        }else if (Main.Help_status == 6){
             StartCoroutine(decreaseMoney());
        }
    }


	
}
