/*
 * Turns its first Light on only while Main_menu.space_type equals VisibleIn, checking again only
 * when the value changes. zalvisible starts at -10 to force the first check.
 */
using UnityEngine;

public class Suns : MonoBehaviour

{
	Light svetlo;
	public int VisibleIn;
	bool zap;
	int zalvisible = -10;
	
	void Start () 
	{  
		Light[] lights = GetComponents<Light>();
		svetlo = lights[0];
	}
	

	void Update () 
	{  
		if(zalvisible != Main_menu.space_type)
	 { zalvisible = Main_menu.space_type;
        if(Main_menu.space_type == VisibleIn) 
		{ if(!zap)
        {svetlo.enabled = true; zap = true;}}
      else if(zap){svetlo.enabled = false; zap = false;}
	  }
	}
}
