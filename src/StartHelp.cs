/*
 * Steps through the first-run help. For each Main_menu.FirstState below 4 it shows the matching
 * okno window and sipka arrow, and it saves the highest state reached under "eft". States 1 and 2
 * follow Main_menu.WinOpen[22]: while that window is closed, step 0's pair is shown instead. okno
 * needs at least as many entries as sipka.
 */
using UnityEngine;

/// <summary>
/// Start help.
/// </summary>
public class StartHelp : MonoBehaviour
{
    public GameObject[] sipka;
    public GameObject[] okno;
    int savedState;
    /// <summary>
    /// Starting at 100 makes the first Update treat any FirstState as a change.
    /// </summary>
    int zalFirstState = 100;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
    {
        for (int i = 0; i < sipka.Length; i++) {
            sipka [i].SetActive (false);
            okno [i].SetActive (false);       
        }

    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update ()
    {
        if (Main_menu.FirstState != zalFirstState) {
            zalFirstState = Main_menu.FirstState;
            for (int i = 0; i < sipka.Length; i++) {
                sipka [i].SetActive (false);
                okno [i].SetActive (false);       
            }
            // savedState starts at 0, so only a state above the highest one this component has
            // saved gets written.
            if (Main_menu.FirstState != savedState && Main_menu.FirstState > savedState ) {
                savedState = Main_menu.FirstState;
                Main_menu.SaveInt ("eft", savedState, true);
            }
            if (Main_menu.FirstState < 4) {
                okno [zalFirstState].SetActive (true);
                // SetAsLastSibling draws the pair above its siblings.
                okno [zalFirstState].transform.SetAsLastSibling ();
				sipka [zalFirstState].SetActive (true);
				sipka [zalFirstState].transform.SetAsLastSibling ();
            }
        }

        if ((Main_menu.FirstState == 1 || Main_menu.FirstState == 2) && !Main_menu.WinOpen [22]) {
			okno [0].SetActive (true);
			okno [0].transform.SetAsLastSibling ();
			sipka [0].SetActive (true);
			sipka [0].transform.SetAsLastSibling ();
			okno [Main_menu.FirstState].SetActive (false);
			sipka [Main_menu.FirstState].SetActive (false);
		}

		if ((Main_menu.FirstState == 1 || Main_menu.FirstState == 2) && Main_menu.WinOpen [22]) {
			okno [0].SetActive (false);
			sipka [0].SetActive (false);
			okno [Main_menu.FirstState].SetActive (true);
			okno [Main_menu.FirstState].transform.SetAsLastSibling ();
			sipka [Main_menu.FirstState].SetActive (true);
			sipka [Main_menu.FirstState].transform.SetAsLastSibling ();
		}

    }

}
