/*
 * Orbits this object around stred at Rychlost degrees per second, around world up normally or
 * around Vector3.back when tercrotate is set. In that mode, coming within 2.2 units of terc1 while
 * Help_status is 1 hides both targets, moves help_money into zalmoney and sets Help_status to 2,
 * so it fires once.
 */
using UnityEngine;

public class NewRotateAroundPointScript : MonoBehaviour {
	public Transform stred;
	public float Rychlost = 1f;
	public bool tercrotate;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!tercrotate)
		{
			transform.RotateAround(stred.position, Vector3.up, Rychlost * Time.deltaTime);
		}
		if (tercrotate)
		{
			Vector3 terc1 = GameObject.Find("terc1").transform.position;
			transform.RotateAround(stred.position, Vector3.back, Rychlost * Time.deltaTime);
			float distance = Vector3.Distance(terc1, transform.position); 
			if ((distance < 2.2f)&&(Main.Help_status==1))
			{
				GameObject.Find("terc1").transform.GetComponent<Renderer>().enabled = false;
				GameObject.Find("terc2").transform.GetComponent<Renderer>().enabled = false;
				Main.Help_status = 2; Main_menu.zalmoney = Main_menu.help_money; Main_menu.help_money = 0; Main.cinkni = true;
			}
		}
	}
}
