/*
 * Keeps exactly one Scrlview and HeadImage pair active, at the same index, and reopens the last
 * chosen index on each enable.
 */
using UnityEngine;

public class OptionsPanelSwitcher : MonoBehaviour {
	
	public GameObject[] Scrlview;
	public GameObject[] HeadImage;
	int defaultwin =2;
	
	void OnEnable() {

		ChangePanel(defaultwin);
	}	
	
	public void ChangePanel(int num) {
	
		defaultwin=num;
		for (int i=0;i<Scrlview.Length;i++)
		{
			Scrlview[i].SetActive(false);
			// HeadImage needs at least as many entries as Scrlview.
			HeadImage[i].SetActive(false);
		}
		
		Scrlview[num].SetActive(true);
		HeadImage[num].SetActive(true);
	}
	
}
