/*
 * Opens, closes and animates one UI panel whose open state lives at index panelNum of the shared
 * Main_menu.WinOpen array, scanned as 31 entries. Other managers are reached with
 * GameObject.Find("WinsManager_" + index), so those objects must carry that name for unique
 * opening, closing and refocusing to reach them. OpenWin toggles the panel. CloseWin either calls
 * Clous at once or, with scroll_open, starts a slide off to the left that Update finishes before
 * calling Clous. Update also handles the Cancel key, tab switching, remembering the focused child
 * for joystick use, and the global close flags in Main_menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class WinManager : MonoBehaviour
{
    public GameObject panelWin;
    public int panelNum;
    private GameObject last_selected;
    public GameObject first_selected;
    public GameObject select_after_close;
    public GameObject button_container;
    private GameObject zalgo_selected;
    public bool scroll_open;
    public GameObject move_scroll;
    public bool unique;
    public int no_close_unique;
    /// <summary>
    /// Tab buttons stepped with the ToRight and ToLeft buttons while this panel has focus;
    /// selected_tb stays within 0 to Length - 1.
    /// </summary>
    public GameObject[] Tbuttony;
    public bool UseWinScale = true;
    public float WinHeight = 0f;
    public bool RightMagnet;
    public bool CenterMagnet;
    private int selected_tb;
    private int zalselected_tb;
    private float f1 = 2f;
    private Vector2 zalpos;
    private Vector2 zalpos2;
    private RectTransform rec;
    private float e = 0f;
    /// <summary>
    /// Slide state: 1 means sliding in, 0 sliding out and 2 idle.
    /// </summary>
    private byte disab = 2;
    public bool stayopen;
    public bool EscOpen;
    public bool CursorOff;
    public bool PlayAudioOpen;
    public bool PlayAudioClose;
    private AudioSource audioSlide;
    private int shopbutton = -1;
    //with me
    public bool OpenWithMe;
    public GameObject OpenWM;
    private void Awake()
    {
        if (this.PlayAudioClose || this.PlayAudioOpen)
        {
            AudioSource[] audioSources = GetComponents<AudioSource>();
            // The first AudioSource on the object plays both the open and the close sound, so one
            // must exist when either flag is set.
            this.audioSlide = audioSources[0];
        }
        if (Main_menu.WinScale != 0f && this.UseWinScale && Main_menu.typ_ovladania != (int)Main.Typ.Dotyk)
        {
            Vector2 sizeDelta = this.panelWin.GetComponent<RectTransform>().sizeDelta;
            this.panelWin.transform.localScale = new Vector3(Main_menu.WinScale, Main_menu.WinScale, 1f);
            if (this.RightMagnet)
            {
                Vector3 localPosition = this.panelWin.transform.localPosition;
                // Shifts x right by (1 - WinScale) times the panel width: WinScale 0.8 and width
                // 400 give +80.
                localPosition.x += (1f - Main_menu.WinScale) * sizeDelta.x;
                this.panelWin.transform.localPosition = localPosition;
            }
            if (this.CenterMagnet)
            {
                Vector3 localPosition = this.panelWin.transform.localPosition;
                // Shifts x by half the lost width and y down by half the lost height: with
                // WinScale 0.8 and size 400 by 300, x moves +40 and y -30. A WinHeight of 200
                // moves y a further -(300 - 200) / 2 = -50.
                localPosition.x += (1f - Main_menu.WinScale) * sizeDelta.x / 2f;
                localPosition.y -= (1f - Main_menu.WinScale) * sizeDelta.y / 2f;
                if (this.WinHeight != 0f)
                {
                    localPosition.y -= (sizeDelta.y - this.WinHeight) / 2f;
                }
                this.panelWin.transform.localPosition = localPosition;
            }
            if (this.WinHeight != 0f)
            {
                sizeDelta.y = this.WinHeight;
                this.panelWin.GetComponent<RectTransform>().sizeDelta = sizeDelta;
            }
        }
        if (this.scroll_open)
        {
            this.rec = this.panelWin.GetComponent<RectTransform>();
            this.zalpos = this.rec.anchoredPosition;
            // zalpos is the open position. zalpos2 moves it left by the screen width plus the
            // panel width so the panel starts fully off screen; e.g. x 100, screen 1920 and panel
            // 400 give -2220.
            this.zalpos2 = new Vector2(this.zalpos.x - (Screen.width + this.rec.sizeDelta.x), this.zalpos.y);
        }
    }
    /// <summary>
    /// Gives the panel focus again: it selects the remembered child, falling back to
    /// first_selected, draws the panel on top and makes it Main_menu.inwin.
    /// </summary>
    public void ReSelect()
    {
        if (this.last_selected == null)
        {
            this.last_selected = this.first_selected;
        }
        if (this.last_selected != null)
        {
            EventSystem.current.SetSelectedGameObject(this.last_selected);
        }
        this.panelWin.transform.SetAsLastSibling();
        Main_menu.inwin = this.panelNum;
    }
    public void OpenWin()
    {
        // The companion object and the open sound act before the toggle check below, so they also
        // fire when this call ends up closing an already active panel.
        if (this.OpenWithMe == true) { OpenWM.SetActive(true); OpenWM.transform.SetAsLastSibling(); }
        if (this.PlayAudioOpen && Main_menu.Setting_sounds)
        {
            this.audioSlide.Play();
        }
        if (this.panelWin.activeSelf)
        {
            this.CloseWin();
            return;
        }
        Main_menu.WinOpen[this.panelNum] = true;
        Main_menu.inwin = this.panelNum;
        // A unique panel closes every other open panel except no_close_unique; managers that
        // GameObject.Find cannot locate are skipped.
        if (this.unique)
        {
            for (int i = 0; i < 31; i++)
            {
                if (Main_menu.WinOpen[i])
                {
                    if (i != this.panelNum && i != this.no_close_unique)
                    {
                        Debug.Log(" i:" + i + " panel:" + this.panelNum);
                        {
                            if (GameObject.Find("WinsManager_" + i)) GameObject.Find("WinsManager_" + i).GetComponent<WinManager>().CloseWin();
                        }
                    }
                }
            }
        }
        if (this.scroll_open)
        {
            this.e = 0f;
            this.disab = 1;
            this.rec.anchoredPosition = new Vector2(this.zalpos.x - (Screen.width + this.rec.sizeDelta.x), this.zalpos.y);
        }
        this.panelWin.SetActive(true);
        this.panelWin.transform.SetAsLastSibling();
        if (this.first_selected != null)
        {
            // last_selected survives closing, so reopening restores the child that had focus last
            // time; first_selected is only the first-time default.
            if (this.last_selected == null)
            {
                this.last_selected = this.first_selected;
            }
            EventSystem.current.SetSelectedGameObject(this.last_selected);
        }
        if (this.panelNum == 6)
        {
            //paper
            win6();
        }
        if (this.panelNum == 21)
        {
            //shop
            win21();
        }
        if (this.panelNum == 4)
        {
            //Game_menu
            win4();
        }
    }
    /// <summary>
    /// Does the actual closing. It runs per-panel saving or the shop reset, deactivates the panel
    /// and clears its WinOpen flag. Then, unless CursorOff is set, it hands joystick focus to the
    /// highest-numbered window still open other than no_close_unique, or to select_after_close when
    /// no such window is found by name.
    /// </summary>
    private void Clous()
    {
        if (this.OpenWithMe == true) { OpenWM.SetActive(false); }
        if (this.PlayAudioClose && Main_menu.Setting_sounds == true && !Main_menu.CloseAllWin)
        {
            this.audioSlide.Play();
        }
        if (this.panelNum == 28)
        {
            Main_menu.SaveOptions2();
        }
        if (this.panelNum == 22)
        {
            //shop
            Main_menu.set_shoptype = 0;
            Main_menu.set_shoptype2 = 0;
            if(Main_menu.set_shoptype3 == 0){
                //update description
                GameObject.Find("GameController").GetComponent<AddContent>().ClearTooltip(1);
            }
        }
        if (this.panelNum == 24)
        {
            Main_menu.SaveOptions();
        }
        this.panelWin.SetActive(false);
        Debug.Log("close win:" + this.panelNum);
        Main_menu.WinOpen[this.panelNum] = false;
        if (this.CursorOff == false)
        {
            GameObject topWin = null;
            for (int i = 0; i < 31; i++)
            {
                if (Main_menu.WinOpen[i] == true && i != this.no_close_unique)
                {
                    Debug.Log("nasiel som otvoreny win:" + i);
                    topWin = GameObject.Find("WinsManager_" + i);
                }
            }
            if (topWin != null)
            {
                if (Main_menu.isJoy)
                {
                    topWin.GetComponent<WinManager>().ReSelect();
                }
            }
            else
            {
                if (Main_menu.isJoy)
                {
                    EventSystem.current.SetSelectedGameObject(this.select_after_close);
                }
            }
        }
    }
    public void CloseWin()
    {
        // stayopen panels ignore CloseWin; only the Main_menu.CloseWin path in Update, which calls
        // Clous directly, can still close them.
        if (!this.stayopen)
        {
            if (this.scroll_open)
            {
                // The flag is cleared before the slide, so scans by other scripts already treat
                // the panel as closed while it animates out.
                Main_menu.WinOpen[this.panelNum] = false;
                this.f1 = 0f;
                this.disab = 0;
            }
            else
            {
                this.Clous();
            }
        }
    }
    private void Start()
    {
    }
    private void Update()
    {
        if (this.EscOpen && Input.GetButtonDown("Cancel"))
        {
            int topOpen = 0;
            for (int i = 0; i < 31; i++)
            {
                if (Main_menu.WinOpen[i] == true)
                {
                    topOpen = i;
                }
            }
            // topOpen ends as the highest open index and stays 0 when none are open. Cancel
            // therefore toggles this panel only when nothing is open or this panel is the
            // highest-numbered open one; an open panel 0 alone counts the same as nothing open.
            if (topOpen == 0 || topOpen == this.panelNum)
            {
                this.OpenWin();
            }
            else
            {
                Debug.Log("Nemozem otvorit lebo je otvorene okno cislo:" + topOpen);
            }
        }
        if (this.Tbuttony.Length > 1 && this.panelNum == Main_menu.inwin)
        {
            if (Input.GetButtonDown("ToRight") && this.selected_tb + 1 < this.Tbuttony.Length)
            {
                this.selected_tb++;
            }
            if (Input.GetButtonDown("ToLeft") && this.selected_tb - 1 >= 0)
            {
                this.selected_tb--;
            }
            // selected_tb and zalselected_tb both start at 0, so the first tab is only switched on
            // here after the selection has moved away and back.
            if (this.selected_tb != this.zalselected_tb)
            {
                this.zalselected_tb = this.selected_tb;
                this.Tbuttony[this.selected_tb].GetComponent<ToggleButton>().isOn = true;
            }
        }
        if (this.scroll_open)
        {
            if (this.disab == 1)
            {
                // e grows by 2 per second, so the Lerp from zalpos2 to zalpos covers the slide in
                // about 0.5 s; Lerp clamps e above 1, and disab drops to 2 once e passes 1. The
                // slide-out below works the same way and calls Clous only when it ends.
                this.e += 2f * Time.deltaTime;
                if (this.e < 2f)
                {
                    this.rec.anchoredPosition = Vector2.Lerp(this.zalpos2, this.zalpos, this.e);
                }
                if (this.e > 1f)
                {
                    this.disab = 2;
                }
            }
            if (this.disab == 0)
            {
                this.f1 += 2f * Time.deltaTime;
                if (this.f1 <= 2f)
                {
                    this.rec.anchoredPosition = Vector2.Lerp(this.zalpos, this.zalpos2, this.f1);
                }
                if (this.f1 > 1f)
                {
                    this.disab = 2;
                    this.Clous();
                }
            }
        }
        if (this.button_container != null)
        {
            if (EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject != this.zalgo_selected)
            {
                this.zalgo_selected = EventSystem.current.currentSelectedGameObject;
                // Only direct children of button_container are remembered, so focus on other
                // objects does not replace last_selected.
                if (this.zalgo_selected.transform.parent == this.button_container.transform)
                {
                    this.last_selected = this.zalgo_selected;
                    if (this.move_scroll != null && Main_menu.isJoy)
                    {
                        this.move_scroll.GetComponent<MoveScrollRect>().UpdateScrollToSelected(this.last_selected);
                    }
                }
            }
        }
        // Main_menu.CloseWin closes only the focused panel and is reset by the manager that
        // handles it. Main_menu.CloseAllWin closes every panel without stayopen and is not reset
        // here. Both paths call Clous directly and skip the slide.
        if (Main_menu.CloseWin || (Main_menu.CloseAllWin && !this.stayopen))
        {
            if (Main_menu.inwin == this.panelNum || Main_menu.CloseAllWin)
            {
                Main_menu.CloseWin = false;
                if (Main_menu.WinOpen[this.panelNum])
                {
                    this.Clous();
                }
            }
        }
    }
    private void win6()
    {

    }
    private void win21()
    {
        // Runs only while Main_menu.shopbutton is 0. It shows Toggle1 to Toggle7 of shop 21 as
        // shop_buttons allows and switches on the first enabled one; after that the local and
        // shared shopbutton match, so later toggles stay off. E.g. with only 2 and 5 enabled,
        // Toggle2 turns on and shopbutton becomes 2.
        if (Main_menu.shopbutton == 0)
        {
            Main_menu.cisloshopu = 21;
            panelWin.transform.Find("DragZone").transform.Find("Text").GetComponent<Text>().text = Main_menu.shop_name[Main_menu.cisloshopu];
            for (int index = 1; index < 8; index++) {
                panelWin.transform.Find("SelectZone").transform.Find("Toggle" + index).gameObject.SetActive(Main_menu.shop_buttons[Main_menu.cisloshopu,index]);
                if(Main_menu.shop_buttons[Main_menu.cisloshopu, index] && shopbutton != Main_menu.shopbutton){
                    shopbutton = index;
                    Main_menu.shopbutton = (byte)index;
                    panelWin.transform.Find("SelectZone").transform.Find("Toggle" + index).GetComponent<ToggleButton>().isOn = true;
                }
            }
        }
        if (Main_menu.FirstHangar && Main_menu.FirstState == 0 && Main_menu.WinOpen[22])
        {
            Main_menu.FirstState = 1;
        }
    }
    private void win4()
    {
        if (Main.aibutton == 0)
        {
            Main.aibutton = 1;
            panelWin.transform.Find("SelectZone").transform.Find("Toggle1").GetComponent<ToggleButton>().isOn = true;
        }
        else
        {
            // Setting isOn false then true makes the stored tab go through both states instead of
            // being assigned a value it may already hold.
            panelWin.transform.Find("SelectZone").transform.Find("Toggle" + Main.aibutton).GetComponent<ToggleButton>().isOn = false;
            panelWin.transform.Find("SelectZone").transform.Find("Toggle" + Main.aibutton).GetComponent<ToggleButton>().isOn = true;
        }
    }
}
