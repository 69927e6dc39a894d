using UnityEngine;

public class CenaScript : MonoBehaviour {
	
	public int cena;
	public GameObject nobuy;
	//takovyto hack jelikož za určitých stavov cena nesed
	public bool cenamultak = true;
	private int zalmoneym = -1;
	
	// Use this for initialization;
	void Start () {
		
		nobuy = transform.parent.transform.Find("NoBuy").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Rechecks only when money changes; zalmoneym starts at -1 so the first frame always runs.
		if (zalmoneym != Main_menu.moneym)
		{
			zalmoneym = Main_menu.moneym;
			// A price exactly equal to money counts as affordable.
			if(cena>Main_menu.moneym)
			{
				nobuy.SetActive(true);
				GetComponent<UnityEngine.UI.Text>().color = Color.red;
			}
			else
			{
				GetComponent<UnityEngine.UI.Text>().color = new Color(0.71f, 0.91f, 1f, 1f);
				nobuy.SetActive(false);
			}	
		}
	}
}
