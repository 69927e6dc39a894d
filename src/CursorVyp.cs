/*
 * Public method for a UI event that sets the shared Main.Kurzor_type to 1.
 */
using UnityEngine;

public class CursorVyp : MonoBehaviour {

	public void DisCursor() {
		Main.Kurzor_type = 1;
	}
}
