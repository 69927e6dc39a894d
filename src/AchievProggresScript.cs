/*
 * Fills an Image from 0 toward max over about five seconds after each enable, pausing while
 * achievements are disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievProggresScript : MonoBehaviour {

	float ef;
	public float max = 0; 
	void OnEnable () {
		ef = 0; 
	}
	
	
	void Update () {
		if(!Main_menu.Achiev_disable){
		ef+= 0.2f*Time.deltaTime;
		}
		if(ef <= 1.2f)
		GetComponent<Image>().fillAmount = Mathf.Lerp(0, max, ef);
	}
}
