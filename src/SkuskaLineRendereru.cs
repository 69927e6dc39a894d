/*
 * Draws a short shot beam along the main ship's forward direction and destroys the object after
 * duration seconds. Start places the LineRenderer and starts Znic_strelu, which waits and then
 * destroys the object. CreateBlast hides the shot's renderers and colliders, then spawns
 * vybuchPrefab at the given position after a short random delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


/// <summary>
/// Skuska line rendereru.
/// </summary>
public class SkuskaLineRendereru:MonoBehaviour
{
	public GameObject xtarget;
	public Vector3 hitpoint;
	public GameObject vybuchPrefab;
	private GameObject atachedvybuch;
	private Vector3 nvec;
	
	private float duration = 1.0f;
	private float speed = 3.0f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		transform.LookAt (hitpoint);		
		// TransformDirection turns the ship's local forward into a world-space direction.
		nvec = Main.main_ship.TransformDirection (Vector3.forward);

		StartCoroutine (Znic_strelu ());
		LineRenderer lr = GetComponent<LineRenderer> ();
		// The beam begins speed (3) units ahead of the spawn point along nvec and runs 3 units
		// further.
		transform.position = transform.position + nvec * speed;
		lr.SetPosition (0, transform.position);
		lr.SetPosition (1, transform.position + nvec * 3);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
	}

	/// <summary>
	/// Znic_strelu this instance.
	/// </summary>
	/// <returns>The Znic_strelu.</returns>
	IEnumerator Znic_strelu ()
	{
		yield return new WaitForSeconds (duration);
		DestroyObject (this.gameObject);
	}	
	
	
	/// <summary>
	/// Creates the blast.
	/// </summary>
	/// <returns>The blast.</returns>
	/// <param name="position">Position.</param>
	IEnumerator CreateBlast(Vector3 position)
	{
		GetComponent<Renderer>().enabled = false; // skry strelu
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rs)
			r.enabled = false;
		Collider[] cs = GetComponentsInChildren<Collider>();
		foreach (Collider c in cs)
			c.enabled = false;
		// Random.Range(1, 30) / 100 gives a pause between 0.01 and 0.30 seconds.
		float pause = UnityEngine.Random.Range (1f, 30f) / 100f;
		yield return new WaitForSeconds(pause);
		atachedvybuch = null;
		atachedvybuch = (GameObject)Instantiate(vybuchPrefab, position, Quaternion.identity);
		if (atachedvybuch != null) {
		}
	}
	
}
