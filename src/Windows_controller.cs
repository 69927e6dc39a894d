/*
 * Each frame works out which window counts as focused and routes keys to it. Enter opens or closes
 * the chat window in game_state 2, Tab moves focus to another open window in game_state 0, and
 * Cancel closes the focused window through its WinManager. Window 25 is never treated as open
 * here.
 */
using UnityEngine;
public class Windows_controller : MonoBehaviour
{
    private int akeokno;
    private void Start()
    {
    }
    private void Update()
    {
        bool anyOpen = false;
        this.akeokno = 0;
        // The focused window Main_menu.inwin wins when it is open. If it is 25, the scan is
        // skipped, so nothing counts as open and Cancel does nothing. Otherwise the highest open
        // index other than 25 is used.
        if (Main_menu.WinOpen[Main_menu.inwin])
        {
            if (Main_menu.inwin != 25)
            {
                anyOpen = true;
                this.akeokno = Main_menu.inwin;
            }
        }
        else
        {
            for (int i = 0; i < 31; i++)
            {
                if (Main_menu.WinOpen[i] && i != 25)
                {
                    anyOpen = true;
                    this.akeokno = i;
                }
            }
        }
        //open chat enter
        if (Main_menu.game_state == 2 && Main_menu.p_levelm >= Main_menu.chat_level_available)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Enter on an empty chat line closes an open chat; while chat is closed, Enter
                // opens it.
                if (Main_menu.chatstring == string.Empty && Main_menu.chatopen == true)
                {
                    GameObject.Find("DownTextWin").GetComponent<DownTextWinScript>().CloseWin();
                }
                else
                {
                    if (Main_menu.chatopen == false)
                    {
                        GameObject.Find("DownTextWin").GetComponent<DownTextWinScript>().OpenWin();
                    }
                }
            }
        }
        //select win in game
        if (Input.GetButtonDown("TabButton") && Main_menu.game_state == 0)
        {
            GameObject manager = null;
            // Picks the lowest open window other than inwin; with 2, 5 and 9 open and 9 focused,
            // successive presses go to 2, 5, 2.
            for (int i = 0; i < 31; i++)
            {
                if (Main_menu.WinOpen[i] && i != Main_menu.inwin)
                {
                    manager = GameObject.Find("WinsManager_" + i).gameObject;
                    if (manager)
                    {
                        manager.GetComponent<WinManager>().ReSelect();
                    }
                    break; // important for only 1 after press
                }
            }
        }
        //CLOSE and OPEN
        if (Input.GetButtonDown("Cancel") && this.akeokno != 25 && anyOpen)
        {
            GameObject.Find("WinsManager_" + this.akeokno).GetComponent<WinManager>().CloseWin();
        }
    }
}
