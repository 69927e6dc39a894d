/*
 * Creates a name marker on the UI Canvas for this object while it is enabled and destroys it when
 * the object is disabled. For ship_type 4 both steps happen only when ast_junk_detected is set, so
 * creation and removal follow the same condition.
 */
using UnityEngine;

public class AddMarker : MonoBehaviour {

	public GameObject marker;
	public int ship_type;

	GameObject atacheditem;
	public bool ast_junk_detected;

	public int bonustyp;
	public int bonusnum;

	void OnEnable()
	{
		if(ship_type == 4)
		{
			if(ast_junk_detected)
			{
				CreateMarker();
			}
		}
		else
		{
			CreateMarker();
		}
	}

	void OnDisable()
	{
		if(ship_type == 4)
		{
			if(ast_junk_detected)
			{
				Object.DestroyObject(atacheditem);
			}
		}
		else
		{
			Object.DestroyObject(atacheditem);
		}
	}

	public void SetDesc(string desc1, string desc2)
	{
		// Requires a marker to exist, i.e. OnEnable has created one, or atacheditem is null here.
		atacheditem.GetComponent<GUI_ShipNames>().desc1 = desc1;
		atacheditem.GetComponent<GUI_ShipNames>().desc2 = desc2;
	}

	void CreateMarker()
	{
		atacheditem=null;

		atacheditem = (GameObject) Instantiate(marker, new Vector3(0,0,0), Quaternion.identity);

		if(atacheditem)
		{
			// Passing false keeps the prefab's local layout under the Canvas; as first sibling it
			// is drawn beneath the other Canvas children.
			atacheditem.transform.SetParent(GameObject.Find("Canvas").transform, false);
			atacheditem.transform.SetAsFirstSibling();

			if(ship_type == 6)
			{
				// ship_type 6 gets the fixed label "PowerUp" with the name hidden; every other
				// type shows this object's name.
				atacheditem.GetComponent<GUI_ShipNames>().namex = "PowerUp";
				atacheditem.GetComponent<GUI_ShipNames>().name_view = false;
			}
			else
			{
				atacheditem.GetComponent<GUI_ShipNames>().namex = transform.name;
			}

			atacheditem.GetComponent<GUI_ShipNames>().shiptype = ship_type;
			atacheditem.GetComponent<GUI_ShipNames>().go = gameObject;
			atacheditem.GetComponent<GUI_ShipNames>().lives_view = false;
		}
	}
}
