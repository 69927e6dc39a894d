using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps this Text enabled in step with the button's enabled state.
/// </summary>
public class DisText : MonoBehaviour {

	public Button btn;
	private bool stav = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only writes when the state changes.
		if (btn.enabled != stav) {
			stav = btn.enabled;
			GetComponent<Text>().enabled = stav;
		}
	}
}
