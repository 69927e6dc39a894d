/*
 * Selects inventory slots through the shared Main_menu.select_item. Clicking a visible slot
 * selects its num, or clears the selection to 0 if the slot was already selected. Update shows the
 * outline and moves the "GUI_okno2_popis" description box to the "Popis" object for that number.
 * The prepinac flag makes each slot react only once per change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inv_select : MonoBehaviour {

    public int group;
    public int num;
    public GameObject outline_item;

    bool prepinac;
	// Use this for initialization
	void Start () {
	
	}


    void SpawnItem(int cislo)
    {   
        // Requires a scene object named "Popis" followed by the slot number.
        Vector3 pos = GameObject.Find("Popis"+cislo).transform.position;
        GameObject.Find("GUI_okno2_popis").transform.GetComponent<Renderer>().enabled = true;
        GameObject.Find("GUI_okno2_popis").transform.position = pos;
        
    }

    void DestroyPopis(int cislo)
    {
        GameObject.Find("GUI_okno2_popis").transform.GetComponent<Renderer>().enabled = false;
    }

	// Update is called once per frame
	void Update () {
        if (Main_menu.select_item != num && prepinac)
        {
            prepinac = false;
            outline_item.GetComponent<Renderer>().enabled = false;
        }
        if (Main_menu.select_item == num && !prepinac)
        {
            prepinac = true;
            SpawnItem(num);
            outline_item.GetComponent<Renderer>().enabled = true;
            Main_menu.oznac_empty = true;
        }
        // Every slot runs this while nothing is selected, so the description box is hidden and
        // oznac_empty is cleared on every frame until a slot is selected.
        if (Main_menu.select_item == 0)
        {
            DestroyPopis(num);
            Main_menu.oznac_empty = false;
        }
	}

    void OnMouseDown() {
        // Slots whose renderer is disabled ignore clicks.
        if (GetComponent<Renderer>().enabled){
            if (Main_menu.select_item == num){
                Main_menu.select_item = 0;
            }else if(Main_menu.select_item != num){
                Main_menu.select_item = num;
            }
        }
    }
}
