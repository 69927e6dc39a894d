/*
 * Shows the state of an export or import on a panel by polling Main_menu.ExportEnd and ImportEnd
 * each frame. A value of 1 shows the in-progress text, 2 shows an error and 3 shows success, plus
 * the PIN for exports. After 2 or 3 the flag goes back to 0, and the panel keeps its message until
 * a new value arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitToExportScript : MonoBehaviour {
    public Text text1;
    public GameObject text2;
    public Text textpin;

    public GameObject button1;

    /// <summary>
    /// Last seen flag values. Starting at 0 means a flag already at 1 is shown by Start and not
    /// again by Update.
    /// </summary>
    int zalexpend;
    int zalimpend;

    // Use this for initialization
    void Start() {
        zalexpend = 0;
        zalimpend = 0;

        textpin.text = string.Empty;
        text2.SetActive(false);
        if (Main_menu.ExportEnd == 1) text1.text = Main_menu.PD.GetText(467);
        if (Main_menu.ImportEnd == 1) text1.text = Main_menu.PD.GetText(470);
        button1.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        // After a reset to 0, the next frame only records 0, since no branch matches, so the error
        // or PIN stays on screen.
        if (Main_menu.ExportEnd != zalexpend) {
            zalexpend = Main_menu.ExportEnd;
            if (Main_menu.ExportEnd == 1) {
                text1.text = Main_menu.PD.GetText(467);
                button1.SetActive(false);
                text2.SetActive(false);
                textpin.text = string.Empty;
            }
            if (Main_menu.ExportEnd == 2) {
                text1.text = "<color=#FF0000FF>Export Error</color>";
                button1.SetActive(true);
                Main_menu.ExportEnd = 0;
            }
            if (Main_menu.ExportEnd == 3) {
                text1.text = Main_menu.PD.GetText(465);
                button1.SetActive(true);
                text2.SetActive(true);
                textpin.text = Main_menu.ExportPIN;
                Main_menu.ExportEnd = 0;
            }
        }

        if (Main_menu.ImportEnd != zalimpend) {
            zalimpend = Main_menu.ImportEnd;
            if (Main_menu.ImportEnd == 1) {
                text1.text = Main_menu.PD.GetText(470);
                button1.SetActive(false);
                text2.SetActive(false);
                textpin.text = string.Empty;
            }
            if (Main_menu.ImportEnd == 2) {
                text1.text = "<color=#FF0000FF>Import Error</color>";
                button1.SetActive(true);
                text2.SetActive(false);
                textpin.text = string.Empty;
                Main_menu.ImportEnd = 0;
            }
            if (Main_menu.ImportEnd == 3) {
                text1.text = Main_menu.PD.GetText(469);
                button1.SetActive(true);
                text2.SetActive(false);
                textpin.text = string.Empty;
                Main_menu.ImportEnd = 0;
            }
        }
    }
}
