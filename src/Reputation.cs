/*
 * Colours this object by the player's standing with one faction. A second after start it reads
 * quest value 990 + fraction_num and picks one of five materials by band.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Reputation : MonoBehaviour {
	public int fraction_num;
	public Material M0;
	public Material M1;
	public Material M2;
	public Material M3;
	public Material M4;


	void Start () 
	{ 
		StartCoroutine(nacitaj());


	}

	IEnumerator nacitaj()
	{
		// The one-second wait gives the player data time to be ready before it is read.
		yield return new WaitForSeconds(1);
		int num = fraction_num;
		// Bands: below 10 uses M0, 10–39 M1, 40–69 M2, 70–89 M3, 90–100 M4. A value above 100
		// matches no band and keeps the current material.
		if (Main_menu.PD.Quest(990+num) < 10)
		{
			GetComponent<Renderer>().material = M0;
		}
		if (Main_menu.PD.Quest(990+num) >= 10 && Main_menu.PD.Quest(990+num) < 40)
		{
			GetComponent<Renderer>().material = M1;
		}
		if (Main_menu.PD.Quest(990+num) >= 40 && Main_menu.PD.Quest(990+num) < 70)
		{
			GetComponent<Renderer>().material = M2;
		}
		if (Main_menu.PD.Quest(990+num) >= 70 && Main_menu.PD.Quest(990+num) < 90)
		{
			GetComponent<Renderer>().material = M3;
		}
		if (Main_menu.PD.Quest(990+num) >= 90 && Main_menu.PD.Quest(990+num) <= 100)
		{
			GetComponent<Renderer>().material = M4;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
