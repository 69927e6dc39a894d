/*
 * Builds the AI module list in the AIContainer panel from Main_menu.aicka. ReadAIinv rebuilds only
 * when window 4 is open and the chosen AI type differs from the one last built, or when
 * Main.change_ai is set. It then destroys the old panels, creates one panel for each active entry
 * of that type, and selects the first panel. SetTooltip fills a tooltip with one entry's name and
 * description.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AddAIInv : MonoBehaviour {
     GameObject atacheditem;
    public Sprite[] skillobjekt;

    /// <summary>
    /// AI type of the last build; comparing it with Main.aibutton avoids rebuilding on every call.
    /// </summary>
    private int aibutton = 0;
	GameObject go;
	
	public GameObject TooltipAI;
	
	public void SetTooltip(int AIID){

		TooltipAI.transform.Find("Basic1").GetComponent<Text>().text = Main_menu.PD.GetTextName(Main_menu.aicka[AIID].name);
		TooltipAI.transform.Find("Basic3").GetComponent<Text>().text = Main_menu.PD.GetTextDesc(Main_menu.aicka[AIID].name);

	}
	
    public void ReadAIinv(GameObject PanelPrefab)
    {
		if ((Main_menu.WinOpen[4] && Main.aibutton != aibutton) || Main.change_ai){
		
				aibutton = Main.aibutton;
				Main.change_ai = false;
		
				go = GameObject.Find("AIContainer");
				for(int i = go.transform.childCount - 1; i >= 0; i--){
					DestroyObject(go.transform.GetChild(i).gameObject);
				}
				
				GameObject gofirst = null;
				int panels = 0;
				// aicka is read from 1 to aicka_size, and entry h takes icon h-1, so skillobjekt
				// needs at least aicka_size sprites.
				for (int h = 1; h < Main_menu.aicka_size+1; h++)
				{
					if (Main_menu.aicka[h].active && Main.aibutton == Main_menu.aicka[h].ai_type)
					{
						
						atacheditem = null;
						
						
						atacheditem = (GameObject)Instantiate(PanelPrefab, new Vector3(0, 0, 0), Quaternion.identity);
						
						
						if (atacheditem)
						{
							panels++;
							if (panels == 1) { gofirst = atacheditem; }
							atacheditem.GetComponent<AllFunctionButton>().ainum = h;
							// The upgrade button is hidden when no AI level points are left.
							if(Main.AILevelPoint == 0){atacheditem.transform.Find("UpgradeButton").gameObject.SetActive(false);}
							atacheditem.transform.Find("Name").GetComponent<Text>().text = Main_menu.PD.GetTextName(Main_menu.aicka[h].name);
							atacheditem.transform.Find("Level").GetComponent<Text>().text = "" + Main_menu.aicka[h].level;
							atacheditem.transform.Find("lvlname1").GetComponent<Text>().text = Main_menu.PD.GetText(41);
							// The value is basic_value + level * add_value_per_level. Example:
							// basic 1, add 0.5 and level 2 give 2 now and 2.5 at the next level,
							// before formatting.
							atacheditem.transform.Find("AktualValue").GetComponent<Text>().text = "+" + Main_menu.FormatPDFloat(Main_menu.aicka[h].basic_value + Main_menu.aicka[h].level * Main_menu.aicka[h].add_value_per_level, 2, true);
							atacheditem.transform.Find("lvlname2").GetComponent<Text>().text = Main_menu.PD.GetText(143);
							atacheditem.transform.Find("NextValue").GetComponent<Text>().text = "+" + Main_menu.FormatPDFloat(Main_menu.aicka[h].basic_value + (Main_menu.aicka[h].level + 1) * Main_menu.aicka[h].add_value_per_level, 2, true);
							// Fill is exp / need_exp_to_next_level, so 30 of 120 gives 0.25.
							float fill = Main_menu.aicka[h].exp * (1.0f / Main_menu.aicka[h].need_exp_to_next_level);
							atacheditem.transform.Find("lvlname3").GetComponent<Text>().text = Main_menu.aicka[h].exp + "/" + Main_menu.aicka[h].need_exp_to_next_level;
							atacheditem.transform.Find("Progress").GetComponent<Image>().fillAmount = fill;
							atacheditem.transform.Find("Ikonka").GetComponent<Image>().sprite = skillobjekt[h-1];
							
						}
	
					}
				}
				
				if(gofirst)
				{
					// The first panel becomes both the current selection and the window manager's
					// first_selected.
					EventSystem.current.SetSelectedGameObject(gofirst);
					GameObject.Find("WinsManager_4").GetComponent<WinManager>().first_selected = gofirst;
				}
		
		}
    }
}
