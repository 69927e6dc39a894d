/*
 * Animates an achievement popup: the FlashAch overlay fades out during the first second, and after
 * two seconds the popup rises and then destroys itself above y 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievScript : MonoBehaviour {
	
	RectTransform rt;
	Image img;
	
	Vector3 pos;
	
	float f;
	
	// Use this for initialization
	void Start () {
		rt = GetComponent<RectTransform>();
		img = transform.Find("FlashAch").GetComponent<Image>();
		pos = rt.position;
		f = 0;
	}
	
	// Update is called once per frame
	void Update () {
		f+= 1f*Time.deltaTime;
		
		if(f < 1){
			Color col = img.color;
			col.a = 1 - f;
			img.color = col;
		}
		else
		{
			img.enabled = false;
		}
		
		if(f > 2){
			// Adding f each frame makes the climb speed up the longer it runs.
			pos.y += f;
			rt.position = pos;
			if(pos.y > 1000){
				DestroyObject(gameObject);
			}
		}
		
	}
}
