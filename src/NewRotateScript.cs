/*
 * Spins the object about each selected local axis at RotateSpeed degrees per second while aktive
 * is set, and can pulse its material color.
 */
using UnityEngine;

public class NewRotateScript : MonoBehaviour {
	public bool aktive = true;
	public float RotateSpeed = 30f;
	public bool rotatex = false;
	public bool rotatey = true;
	public bool rotatez = false;
	public bool pulze;
	Renderer ren;
	private float pulzetime;
	private Color zcolor;
	private bool stav = true;
	private Renderer rem;
	// Use this for initialization
	void Start () {
		if (pulze)
		{
			ren = GetComponent<Renderer>();
			zcolor = ren.material.color;
		}
	}
	
	// Update is called once per frame
	void Update () {
	if (pulze)
		{
			// pulzetime rises 4 per second and wraps at 1, flipping stav every quarter second, so
			// the color ramps from its start value to white and back in a half-second cycle.
			pulzetime += 4 * Time.deltaTime;
			if (pulzetime >= 1)
			{
				pulzetime = 0; stav = !stav;
			}
			if (stav) { ren.material.color = Color.Lerp(zcolor, Color.white, pulzetime); }
			if (!stav) { ren.material.color = Color.Lerp(Color.white, zcolor, pulzetime); }
		}

		if (aktive)
		{
			float RotationThisFrame = Time.deltaTime * RotateSpeed;
			if (rotatex)
			{
				transform.Rotate(RotationThisFrame, 0, 0);
			}
			if (rotatey)
			{
				transform.Rotate(0, RotationThisFrame, 0);
			}
			if (rotatez)
			{
				transform.Rotate(0, 0, RotationThisFrame);
			}
		}
	}
}
