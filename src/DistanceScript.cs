/*
 * Shows whole meters to the targeted object, switching above 1000 to kilometers by integer
 * division: 2500 shows "2 Km".
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceScript : MonoBehaviour {
	
	void Update () {
		int distance = (int)Vector3.Distance(Main.zamerany_obj.transform.position, Main.main_ship.position);

		string jednotka = " m";
		if (distance > 1000) {
			distance = distance / 1000;
			jednotka = " Km";
		}
		GetComponent<Text>().text = string.Empty + distance + jednotka;
	}
}
