/*
 * Plays the first AudioSource on this object every time it is enabled.
 */
using UnityEngine;

public class PlayOnEnable : MonoBehaviour {
	AudioSource audioshot;

	void OnEnable()
	{
		AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
		audioshot = audioSources[0];
		audioshot.Play();
	}
}
