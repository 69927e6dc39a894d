/*
 * Turns a 1-based button number into the 0-based dialog choice.
 */
using UnityEngine;

public class SelectDialog : MonoBehaviour {

	public void ChangeDialog(int num) //1-left
	{
		Main_menu.PD.Choose(num-1);
	}
}
