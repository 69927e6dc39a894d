/*
 * Shows one HUD number picked by co: speed in km/h, hull as current / max, or energy and shield as
 * percentages. It reads the static values GUI_progress and Main_menu keep and rewrites the Text
 * only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_text : MonoBehaviour {

    public int co;
    private Text te;
    /// <summary>
    /// -1 sentinels force the first text write.
    /// </summary>
    private int changevalue=-1;
    private int changemax=-1;

    // Use this for initialization
    void Start () {

        te = GetComponent<Text>();	
	}

    void Update()
    {
        if (co == 1)
        {
            if (Main.gui_kmh != changevalue)
            {
                changevalue = Main.gui_kmh;
                te.text = Main.gui_kmh.ToString() + " km/h";
            }
        }
        if (co == 2)
        {
            // Hull text is redrawn when either the current or the maximum value changes.
            if (Main_menu.p_hull_min != changevalue || Main_menu.p_hull_max != changemax)
            {
                changevalue = Main_menu.p_hull_min;
                changemax = Main_menu.p_hull_max;
                te.text = Main_menu.p_hull_min.ToString() + " / " + Main_menu.p_hull_max.ToString();
            }
        }
        if (co == 3)
        {
            if (Main.gui_energy != changevalue)
            {
                changevalue = Main.gui_energy;
                te.text = Main.gui_energy.ToString()+"%";
            }
        }
        if (co == 4)
        {
            if (Main.gui_shield != changevalue)
            {
                changevalue = Main.gui_shield;
                te.text = Main.gui_shield.ToString() + "%";
            }
        }
    }

}
