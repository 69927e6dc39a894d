/*
 * Stops and clears the particle system each time the object is enabled. StartParticle plays it
 * only if it is not already running, so repeated calls do not restart it.
 */
using UnityEngine;

public class Jump_particle : MonoBehaviour {

    public ParticleSystem part;
	
	void OnEnable () {
	    part = GetComponent<ParticleSystem>();
        part.Stop();
        part.Clear();
	}
	

	public void StartParticle(){
    if (part.isPlaying == false) {
      part.Play();  
    }
	}
}
