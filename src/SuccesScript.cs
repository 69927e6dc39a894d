/*
 * Plays a popup text once: it swells, shrinks back, then drifts upward while fading, and finally
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccesScript : MonoBehaviour 
{
	 Text t;
	 int faza;
	 Vector3 zalscale;
	 float i;
	
	void Start () 
	{  
		if (GameObject.Find ("Canvas")) {
			transform.SetParent(GameObject.Find("Canvas").transform ,false);}
		
		// When both canvases exist, the text ends up under Menu_Multak_Canvas because that parent
		// is set last.
		if (GameObject.Find ("Menu_Multak_Canvas")) {
			transform.SetParent(GameObject.Find("Menu_Multak_Canvas").transform ,false);}
				
				transform.localPosition = Main.succes_position;	
		t = GetComponent<Text>();
		zalscale = t.transform.localScale;
	}
	

	void Update ()
	 {
		if(faza == 0)
		{
		Vector3 pom = zalscale;	
		i+=Time.deltaTime * 6;
		pom.x +=i; pom.y+=i;
		t.transform.localScale = pom;
		 // i rises by 6 per second, so the swell takes about a sixth of a second and adds up to 1
		 // to x and y scale.
		 if(i > 1){faza = 1;}
		}
		
		if(faza == 1)
		{
		Vector3 pom = zalscale;	
		i-=Time.deltaTime * 7;
		pom.x +=i; pom.y+=i;
		t.transform.localScale = pom;
		 if(i < 0){faza = 2;i=0;}
		}
		
		if(faza == 2)
		{
		Vector3 pom = t.transform.localPosition;	
		i+=Time.deltaTime * 0.5f;
		pom.y +=i * 4;
		t.transform.localPosition = pom;
		Color panelColor = t.color;
		// Alpha reaches 0 when i is 1.4, about 2.8 seconds into this phase, and the upward step
		// grows with i.
		panelColor.a = 1.4f-i;
		t.color = panelColor;
		 if(i > 1.4f){DestroyObject(gameObject);}
		}
		
	}
}
