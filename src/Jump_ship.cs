/*
 * Starts a ship's arrival once the player comes close. Every 2 seconds it checks the distance to
 * Main.main_ship. The first time that distance is under TriggerRange, it plays thunder, fires four
 * particle systems 0.1 s apart, and after 0.5 s activates ship at this transform's pose with
 * Aicka.detected set. isIn is never cleared, so the arrival happens once.
 */
using UnityEngine;
using System.Collections;

public class Jump_ship : MonoBehaviour {

    public float TriggerRange = 200.0f;
    public ParticleSystem part1;
    public ParticleSystem part2;
    public ParticleSystem part3;
    public ParticleSystem part4;
    public GameObject ship;
    private AudioSource audioThunder;

    private bool isIn;
    private float newcas;

    // Use this for initialization
    void Start()
    {
        AudioSource[] audios;
        audios = GetComponents<AudioSource>();

        audioThunder = audios[0];

        // Stops and clears all four systems so none of them plays before the trigger.
        part1.Stop();
        part1.Clear();
        part2.Stop();
        part2.Clear();
        part3.Stop();
        part3.Clear();
        part4.Stop();
        part4.Clear();
    }
    
    // Update is called once per frame
    void Update () {
        if (isIn != true && Main.main_ship != null) {
            
            newcas += Time.deltaTime;
            // Checking only every 2 seconds means the arrival can start up to 2 seconds after the
            // player enters range.
            if (newcas > 2) {

                newcas = 0.0f;
                
                float dist = Vector3.Distance(transform.position, Main.main_ship.position);

                if (dist < TriggerRange && isIn != true) {
                    isIn = true;
                    audioThunder.Play();

                    if (part1.isPlaying == false) {
                        part1.Play();
                    }
          
                    StartCoroutine(particle2());
                    StartCoroutine(particle3());
                    StartCoroutine(particle4());
                    StartCoroutine(shipa());
                }
            }
        }
    }
    
    IEnumerator shipa()
    {
        
        yield return new WaitForSeconds(0.5f);
        ship.SetActive(true);
        ship.transform.position = transform.position;
        ship.transform.rotation = transform.rotation;
        
        ship.GetComponent<Aicka>().detected = true;
    }
    IEnumerator particle2()
    {

        yield return new WaitForSeconds(0.1f);
        if (part2.isPlaying == false) {
            part2.Play();
        }
    }
    IEnumerator particle3()
    {
        yield return new WaitForSeconds(0.2f);
        if (part3.isPlaying == false) {
            part3.Play();
        }
    }
    IEnumerator particle4()
    {
        yield return new WaitForSeconds(0.3f);
        if (part4.isPlaying == false) {
            part4.Play();
        }
    }
}
