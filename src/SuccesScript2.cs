/*
 * Pooled floating damage text. Each activation places it at the screen point of position and
 * styles it by strelec, critical and miss. Update then runs the swell, shrink, rise and fade, and
 * deactivates the object instead of destroying it. strelec 100 and 101 instead fade in from
 * ten-fold scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccesScript2 : MonoBehaviour 
{
	 Text t;
	 int faza;
	 Vector3 zalscale;
	 float i;
	 public Vector3 position;
	 Color col;
	 int sizefont;
	 public string txt;
	 public int strelec;
	 public bool critical;
	 public bool miss;
	 RectTransform rct;
	 Camera cam;
	 
	 bool firstrun = true;
	 
	 Vector3 ppos;
	 
	 void OnEnable() 
	{  
	// The components and the original font size, colour and scale are cached once, so each reuse
	// restyles from the first values.
	if(firstrun)   	{
		firstrun = false;
		
		transform.SetParent(GameObject.Find("Canvas").transform ,false);
		
		t = GetComponent<Text>();
		zalscale = t.transform.localScale;
		col = t.color;
		sizefont = t.fontSize;
		rct = gameObject.GetComponent<RectTransform>();
		
		cam = Camera.main;
		}	
			
		rct.position = cam.WorldToScreenPoint(position);
		if(strelec == 1 || strelec==3)
		{
		 // A critical doubles the base font size (sizefont); a normal hit shows it as it is.
		 if(critical){t.fontSize = sizefont*2;t.color = Color.yellow;} else {t.fontSize = sizefont;t.color = col;}
		}
		if(strelec == 2)
		{
		 if(critical){t.fontSize = sizefont*2;t.color = Color.red;} else {t.fontSize = sizefont;t.color = Color.red;}
		}
		
		if(miss){t.color = Color.white;}
		
		t.text = txt;
		faza = 0;
		i=0;
		
		// These override the colour chosen above with alpha 0, which phase 10 then raises.
		if(strelec==100){faza = 10;t.fontSize = (int) (sizefont*1.5F); t.color = new Color(0f,1f,1f,0f);}
		if(strelec==101){faza = 10;t.fontSize = (int) (sizefont*1.5F); t.color = new Color(1f,0.32f,0.01f,0f);}
		
	}

	void Update ()
	 {
	 	if (strelec == 1 || strelec==100)
			{
			// Texts for strelec 1 and 100 follow their world position every frame, while others
			// stay where they spawned.
			rct.position = cam.WorldToScreenPoint(position);
			}
		 // Changing txt while the text is shown restarts the swell.
		 if(t.text!=txt){
		t.text = txt;
		faza = 0;
		i=0;
		}
		if(faza == 0)
		{
		Vector3 pom = zalscale;	
		i+=Time.deltaTime * 6;
		pom.x +=i; pom.y+=i;
		t.transform.localScale = pom;
		 if(i > 1){faza = 1;}
		}
		
		if(faza == 1)
		{
		Vector3 pom = zalscale;	
		i-=Time.deltaTime * 7;
		pom.x +=i; pom.y+=i;
		t.transform.localScale = pom;
		 if(i < 0){faza = 2;i=0;ppos = Vector3.zero;}
		}
		
		if(faza == 2)
		{
		
		if(strelec == 2){	
		ppos = t.transform.localPosition;
		i+=Time.deltaTime * 0.5f;
		ppos.y +=i * 4;
		t.transform.localPosition = ppos;
		}
		else 
		{
		// For strelec 2 each frame moves the text up by i*4. Here ppos sums those steps and the
		// whole sum is added each frame; for strelec 1, whose position is reset every frame, ppos
		// is the total offset.
		i+=Time.deltaTime * 0.5f;
		ppos.y +=i * 4;
		t.transform.localPosition += ppos;	
		}
		
		Color panelColor = t.color;
		panelColor.a = 1.4f-i;
		t.color = panelColor;
		 if(i > 1.4f){gameObject.SetActive(false);}
		}
		
		if(faza == 10)
		{
		Vector3 zal = new Vector3(10,10,10);	
		i+=Time.deltaTime * 6;
		Color panelColor = t.color;
		panelColor.a = i;
		t.color = panelColor;
		// Scale shrinks from 10 to the cached scale while alpha climbs with i over about a sixth
		// of a second.
		t.transform.localScale = Vector3.Lerp(zal,zalscale,i);
		 if(i > 1){faza = 11;i=0;}
		}
		if(faza == 11)
		{	
		i+=Time.deltaTime * 0.5f;
		Color panelColor = t.color;
		panelColor.a = 1.4f-i;
		t.color = panelColor;
		 if(i > 1.4f){gameObject.SetActive(false);}
		}
		
		
	}
}
