using UnityEngine;

/// <summary>
/// Hangar doors: once Open_Doors turns true, the door children slide apart sideways, away from the
/// middle, and are open within cas seconds (MenuScript waits two seconds before it connects).
/// </summary>
public class OpenDoors : MonoBehaviour {

	public bool Open_Doors = false;
	public float sirka = 10f;
	public float cas = 1.5f;
	private float posun = 0f;

	void Update () {
		if (Open_Doors && posun < sirka) {
			float krok = Mathf.Min (sirka - posun, sirka * Time.deltaTime / cas);
			posun += krok;
			foreach (Transform dvere in transform) {
				dvere.localPosition += Vector3.right * (dvere.localPosition.x < 0f ? -krok : krok);
			}
		}
	}
}
