/*
 * Orbits this object around stred's forward axis at Rychlost degrees per second. About once a
 * second, or whenever Main_menu.Startblik is raised, it sets aktivate to 1 on the configured
 * AnimShield components and clears Startblik.
 */
using UnityEngine;

public class NewRotateAroundPointScript1 : MonoBehaviour
{
    public Transform stred;
    public float Rychlost = 1f;
    public bool isshield;
    public GameObject shield;
    public bool isshield2;
    public AnimShield shield2;
    private float timeshield;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
		timeshield += Time.deltaTime;
		if (Main_menu.Startblik || timeshield >= 1)
		{
			Main_menu.Startblik = false;
			if (isshield2) { shield2.aktivate = 1; }
			if (isshield) { shield.GetComponent<AnimShield>().aktivate = 1; }
			timeshield = 0;
		}		
		transform.RotateAround(stred.position, stred.forward, Time.deltaTime * Rychlost);
    }
}
