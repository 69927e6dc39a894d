/*
 * Hides every object in butony at start and shows or hides one by a one-based number, so
 * StartBut(1) shows butony[0].
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour {

public GameObject[] butony;

	void Start () {
	
	for(int i = 0; i < butony.Length; i++){	
	butony[i].SetActive(false);
	}
	}

	public void StartBut(int num){
		butony[num-1].SetActive(true);
	}
	
	public void StopBut(int num){
		butony[num-1].SetActive(false);
	}
	
	
}
