using UnityEngine;

public class PlayOnEnable : MonoBehaviour {
	AudioSource audioshot;

	void OnEnable()
	{
		// Plays the first AudioSource each time the object is enabled; one must exist.
		Component[] clips = gameObject.GetComponents<AudioSource>();
		audioshot = (AudioSource)clips[0];
		audioshot.Play();
	}
}
