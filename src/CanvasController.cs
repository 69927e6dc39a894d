/*
 * Shows this UI image and a line renderer while Main.jelocknuty is set, and hides both when it
 * clears. The jelock field remembers which state was last applied, so the show and hide steps run
 * once per change, while the line ends are refreshed every frame.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour {


	public GameObject linecotroller;
	private bool jelock;
	private Rect re;
	private Vector3 re1;
	// Use this for initialization
	void Start () {
		re1 = Camera.main.ScreenToWorldPoint(transform.position);
		GetComponent<UnityEngine.UI.Image>().enabled = false;
		linecotroller.SetActive(false);
		jelock = false;
	}
	
	public void statechange()
	{
		
	}
	void Update () {
       if (Main.jelocknuty)
		{
			if (!jelock)
			{
				GetComponent<UnityEngine.UI.Image>().enabled =true;
				jelock = true;
				linecotroller.SetActive(true);
				re1 = Camera.main.ScreenToWorldPoint(transform.position);
				linecotroller.GetComponent<LineRenderer>().SetPosition(0,re1);
			}
			//set line position
			
			Vector3 _mainship = Main.zamerany_obj.transform.position;
			// Depth 100 puts this element's screen position and Main_menu.Oznaceny's on one plane
			// in front of the main camera, so the line joins the two.
			re1 = Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x, transform.position.y,100f));
			_mainship = Camera.main.ScreenToWorldPoint(new Vector3(Main_menu.Oznaceny.transform.position.x, 
				        Main_menu.Oznaceny.transform.position.y,100f));
			linecotroller.GetComponent<LineRenderer>().SetPosition(0, re1);
			linecotroller.GetComponent<LineRenderer>().SetPosition(1, _mainship);
		}
		if (!Main.jelocknuty)
			if (jelock)
			{
				GetComponent<UnityEngine.UI.Image>().enabled =false;
				linecotroller.SetActive(false);
				jelock = false;
			}
	}
}
