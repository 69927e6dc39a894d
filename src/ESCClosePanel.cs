/*
 * Each frame, a pending CloseWin or CloseAllWin request hides this panel and marks
 * WinOpen[panelnum] false; in joystick mode, a plain CloseWin closes only the panel whose number
 * matches inwin.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ESCClosePanel : MonoBehaviour
{
    public int panelnum;
    public bool unique;

    void Start()
    {
        
    }

    void Update()
    {
        if (Main_menu.CloseWin ||Main_menu.CloseAllWin)
        {
            if (Main_menu.inwin == panelnum || !Main_menu.isJoy|| Main_menu.CloseAllWin)
            {

                if (panelnum == 31) EventSystem.current.SetSelectedGameObject(Main_menu.GO_zalselected);

                Main_menu.WinOpen[panelnum] = false;
                Main_menu.CloseWin = false;
               
                this.gameObject.SetActive(false);
            }
        }
    }

}
