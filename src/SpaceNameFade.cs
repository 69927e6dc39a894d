/*
 * Shows the space name, or with zonetype a zone label, fades it out, and then deactivates the
 * object so that enabling it again replays the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Space name fade.
/// </summary>
public class SpaceNameFade:MonoBehaviour
{
    private Text t;
    public bool zonetype;
    private float i = 1f;

    void OnEnable ()
    {
        t = GetComponent<Text> ();
		if (!zonetype)
			t.text = Main.space_name;
        Color col = t.color;
			if (zonetype) {
					// Zones 1, 2 and 3 turn the text green, yellow and red, and zone 2 shows text
					// entry 133.
					t.text = "[" + Main_menu.PD.GetText (131 + Main.zone) + "]";
					if (Main.zone == 1)
							col = Color.green;
					if (Main.zone == 2)
							col = Color.yellow;
					if (Main.zone == 3)
							col = Color.red;
			}
        col.a = 1f;
        t.color =col;
        i = 1f;
        StartCoroutine (FadeOff ());
    }

    IEnumerator FadeOff ()
    {
        // Each step waits 0.05 s and lowers alpha by 0.01, so a full fade takes about 100 steps,
        // roughly five seconds.
        yield return new WaitForSeconds (0.05f);
        i -= 0.01f;
        if (i > 0f) {
            Color col = t.color;
            col.a = i;
            t.color = col;
            StartCoroutine (FadeOff ());
        } else {
            gameObject.SetActive (false);
        }	
    }
}
