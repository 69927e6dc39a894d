/*
 * Declares a frame-rate property and timing fields but contains no logic.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	public int FramesPerSec { get; protected set; }

	private float timerlow;

    public float frequency = 0.5f;


}
