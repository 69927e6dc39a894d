/*
 * Selects this object's Button at start and on every enable when isSelected is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour {

	public bool isSelected;

	void OnEnable()
	{
		if (isSelected) {
			gameObject.GetComponent<Button>().Select();
		}
	}

		void Start () {
		if (isSelected) {
			gameObject.GetComponent<Button>().Select();
		}
	}
}
