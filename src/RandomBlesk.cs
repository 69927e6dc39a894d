/*
 * Shows the attached renderer at random. Each physics step has a 1-in-499 chance to show it for
 * 0.01 to 0.3 seconds, after which it is hidden again.
 */
using UnityEngine;

public class RandomBlesk : MonoBehaviour 
{	
	Renderer ren;
	float i;
	public Transform cam;
	 
	void Start()
	{ 
		ren = GetComponent<Renderer>();
		ren.enabled = false;
	} 

	void FixedUpdate()
	{
		int r = 	Random.Range(1,500);
		if(r == 1)  
		{ 
			ren.enabled = true;
			i = Random.Range(0.01f,0.3f);
		} 
	
		if(i >= 0)
		{ 
			i -= 1 * Time.deltaTime;
			if(i<0) 

 {	
				ren.enabled = false; 

 } 

 }


 } 
} 
