/*
 * Runs an orbit jump as a phase machine in Update, keyed by faza, once Navigation is called with
 * Main.jump_object set. Phase 0 checks engine energy against the jump cost. Phase 1 turns the ship
 * toward the target and commits the energy. Later phases speed up, wait, start effects and
 * teleport, then reset the shared jump flags and fade the fisheye away. Coroutines move faza
 * forward after fixed delays. A separate fadni-driven tween fades a flash overlay and shares the
 * counter i with the phase 1 turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

public class GoToOrbit : MonoBehaviour {

    //******************************
    private float i=0f;
    /// <summary>
    /// -1 means idle. Phases 3 and 5 are waiting states left by coroutines.
    /// </summary>
    private int faza = -1;
    private float start;
    /// <summary>
    /// start and end are the alpha endpoints of the current flash fade.
    /// </summary>
    private float end = 0.8f;
    public GameObject flashobject;
    public GameObject JumpParticle;
    private AudioSource audioTresk;
    private bool fadni;
    /// <summary>
    /// zalRotation is the heading when the jump began, and wantedRotation faces the jump target.
    /// </summary>
    private Quaternion wantedRotation,zalRotation;
    private Vector3 wantedPosition,zalPosition;
    /// <summary>
    /// Engine energy left after paying the jump cost. It is written to the inventory when the turn
    /// finishes.
    /// </summary>
    private int power_aktual;
    /// <summary>
    /// Fisheye strength. eyeback switches it from growing to shrinking.
    /// </summary>
    private float eye = 0f;
    private bool eyeback = false;


    // Use this for initialization
    void Start () {

        AudioSource[] audios = GetComponents<AudioSource>();
        // The first AudioSource on this object is the jump sound.
        audioTresk = audios[0];
    }
    //###############################################################
    public void Navigation()
    {
        // local_jump_status stays 1 for the whole jump and is cleared in phase 6.
        i=0f;
        faza = 0;
        Main.local_jump_status = 1;
        Main.jelocknuty = false;
    }
    //###############################################################

    IEnumerator nextfazesound()
    {
        // The sound starts 1.1 s into phase 4, just before the teleport at 1.5 s.
        yield return new WaitForSeconds(1.1f);
        audioTresk.Play();
    }
    IEnumerator waittonextfaze(int fazenew,float cas)
    {
        yield return new WaitForSeconds(cas);
        // Sets the phase after a delay. Phases 3 and 5 wait for this.
        faza = fazenew;
    }

    IEnumerator nextfaze()
    {
        yield return new WaitForSeconds(1.5f);
        // At 1.5 s the fisheye starts shrinking, the flash fires and the ship is moved.
        eyeback = true;

        StartCoroutine(FlashWhenHit());

        // The ship moves toward the target's centre by the distance minus the orbit radius. For
        // example, 1200 away with Orbit_value 200 moves 1000 and ends 200 from the centre.
        float distance = Vector3.Distance(Main.main_ship.position, Main.jump_object.transform.position);
        //vypočítam rozdiel priesorov od centra na t prachcu odkial pride loď a na koniec kde je porť. zoberiem súradnicu lodi a tam kde je port oddelím a teda : 200

        distance = distance - Main.jump_object.transform.Find("Orbit").GetComponent<Orbit>().Orbit_value;
        //loď dám do stredu portu
        Main.main_ship.position = Vector3.MoveTowards(Main.main_ship.position, Main.jump_object.transform.position, distance);


        // The camera snaps to a point above and behind the ship in ship-local space, so it arrives
        // with the ship.
        Camera.main.transform.position = Main.main_ship.TransformPoint(0f, 14f, -35f);
    }

    IEnumerator FlashWhenHit()
    {

        // The fade toward 0.8 runs for only 0.01 s before it is replaced by a fade from 0.8 to 0,
        // so the result is a quick flash that dies away.
        flashobject.SetActive(true);
        fadni = true;
        start = 0f;
        end = 0.8f;
        i = 0f;

        yield return new WaitForSeconds(0.01f);

        fadni = true;
        start = 0.8f;
        end = 0f;
        i = 0f;
    }

    //###############################################################
    // Update is called once per frame
    void Update () {

        if (fadni)
        {
            // 10 per second makes each fade last about 0.1 s. The final alpha is then set exactly
            // to end.
            i += Time.deltaTime * 10f;
            Color flashAlpha = flashobject.GetComponent<RawImage>().color;
            flashAlpha.a = Mathf.Lerp(start, end, i);
            flashobject.GetComponent<RawImage>().color = flashAlpha;
            if (i >= 1)
            {
                flashAlpha.a = end;
                flashobject.GetComponent<RawImage>().color = flashAlpha;
                fadni = false;
                if (end == 0)
                {
                    flashobject.SetActive(false);
                }
            }
        }


        if (faza == 0)
        {
            // Phase 0 lasts one frame, so this captures the heading at the moment navigation
            // starts.
            zalRotation = Main.main_ship.rotation; //zalujem odkial som sa otočil
            wantedRotation = Quaternion.LookRotation(Main.jump_object.transform.position - Main.main_ship.position, Main.jump_object.transform.up);

            bool jeenergy = false;
            // A jump needs an item in both column 107 and column 108. Row 1 of 108 is the cost,
            // paid from stored energy in row 1 of 107. For example, 80 stored with cost 30 leaves
            // 50. If energy falls short, phase 6 ends the jump at once.
            int enerid = Main_menu.PD.Inventory[0, 108];
            int moterid = Main_menu.PD.Inventory[0, 107];
            if (moterid != 0 && enerid != 0)
            {
                power_aktual = Main_menu.PD.Inventory[1, 107];
                int energynanav = Main_menu.PD.Inventory[1, 108];

                if (power_aktual >= energynanav)
                {
                    power_aktual -= energynanav;
                    jeenergy = true;
                    Main.prepare_energy = true;
                }
            }
            if (jeenergy==false)
            {
                faza = 6;
            }else{
                faza = 1;
            }
        }

        if (faza == 1)
        {
            // 0.4 per second makes the turn take 2.5 s.
            i += Time.deltaTime * 0.4f;

            if (i >= 1f)
            {
                faza = 2;
                i = 1f;
                //odrátam naše motory ak sa to podarí
                Main_menu.PD.Inventory[1, 107] = power_aktual;
            }

            Main.main_ship.rotation = Quaternion.Lerp(zalRotation, wantedRotation, i);
        }

        if (faza == 2)
        {
            // setSpeed 2 also makes GUI_progress drain 4 energy per second. Phase 3 idles until
            // the coroutine sets phase 4 after 3 s.
            Camera_move.setSpeed = 2;
            StartCoroutine(waittonextfaze(4, 3f));
            faza = 3;
        }

        if (faza == 4)
        {
           JumpParticle.SetActive(true);
           JumpParticle.GetComponent<Jump_particle>().StartParticle();
           StartCoroutine(nextfazesound());
           StartCoroutine(nextfaze());
           StartCoroutine(waittonextfaze(6, 2f));
            faza = 5;
            Camera.main.GetComponent<Fisheye>().enabled = true;
            eye = 0;
            eyeback = false;
        }

        if (faza == 5)
        {
            // Example: the fisheye grows to 0.75 by the 1.5 s teleport, shrinks at 2 per second to
            // -0.25 by phase 6 at 2 s, then grows back in phase 7 and switches off at 0.
            if (eyeback == false) eye += Time.deltaTime * 0.5f;
            if (eyeback == true) eye -= Time.deltaTime * 2f;
            Camera.main.GetComponent<Fisheye>().strengthX = eye;
            Camera.main.GetComponent<Fisheye>().strengthY = eye;
        }

        if (faza == 6)
        {
            eyeback = false;
            Camera_move.setSpeed = 0;
            Main.jelocknuty = false;
            Main.local_jump_status = 0;
            // Clearing jump_object means the next jump needs a new target from GoToOrbitSelect.
            Main.jump_object = null;
            faza = 7;
        }

        if (faza == 7)
        {
            if (eyeback == false) eye += Time.deltaTime * 0.5f;
            Camera.main.GetComponent<Fisheye>().strengthX = eye;
            Camera.main.GetComponent<Fisheye>().strengthY = eye;
            if (eye >= 0)
            {
                Camera.main.GetComponent<Fisheye>().enabled = false;
                faza = -1;
            }
        }

    }
}
