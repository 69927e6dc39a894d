/*
 * Animates a top UI panel: a click slides it down by the height of its child "Image", and the next
 * click slides it back to its starting y. Setting multak disables the sliding. Pointer enter and
 * exit set Main.Kurzor_type to 0 and 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class HornaLista : MonoBehaviour , IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

	float i;
	RectTransform rec;
	float zaly;
	bool vysunute;
	float he;
	public bool multak;
	// Use this for initialization
	void Start () {
		rec = GetComponent<RectTransform>();
		zaly = rec.anchoredPosition.y;

		he = transform.Find("Image").GetComponent<RectTransform>().sizeDelta.y;
	}
	
	/// <summary>
	/// Runs about every 0.01 s and raises i by 0.05, so it takes about 20 steps. Each step lerps
	/// from the current y toward the target with a growing t, which eases the motion and lands
	/// exactly on zaly minus he when i reaches 1.
	/// </summary>
	IEnumerator vysun(){
		yield return new WaitForSeconds(0.01f);
		i+=0.05f;
		Vector3 pos = rec.anchoredPosition;
		pos.y = Mathf.Lerp(pos.y,zaly - he,i);
		rec.anchoredPosition = pos;

		if (i<1.0f){
            StartCoroutine(vysun());
		} else {
			vysunute = true;
		}
	}
	/// <summary>
	/// Works like vysun but steps by 0.1, so returning to zaly takes about half as many steps.
	/// </summary>
	IEnumerator zasun(){
		yield return new WaitForSeconds(0.01f);
		i+=0.1f;
		Vector3 pos = rec.anchoredPosition;
		pos.y = Mathf.Lerp(pos.y,zaly,i);
		rec.anchoredPosition = pos;

		if (i<1.0f){
            StartCoroutine(zasun());
		} else {
			vysunute = false;
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (!multak){
            i = 0.0f;
    		// vysunute changes only when a coroutine finishes, so the second check below does not
    		// also fire on the same click.
    		if (!vysunute){
    		  StartCoroutine(vysun());
    		} 
    		if (vysunute){
    		  StartCoroutine(zasun());
    		}
		}
	}
	public void OnPointerEnter(PointerEventData eventData) {
		Main.Kurzor_type = 0;

	}

	public void OnPointerExit(PointerEventData eventData) {
		Main.Kurzor_type = 1;
	}
}
